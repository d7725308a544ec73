using System;
using Interop.Shdocvw;
using mshtml;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Siebel.Internal
{
    /// <summary>
    /// Find the Object Moniker for the invisible element 'CAS' in the given 
    /// browser container (Frame and IFrame).
    /// </summary>
    public class CASFinder : ChannelRunnable
    {
        /// <summary>
        /// Releases an object of the browser or of the automation server when it is a COM object;
        /// a host that is no COM server (a stand-in) has nothing to release.
        /// </summary>
        internal static void ReleaseComObject(object comObject)
        {
            if (System.Runtime.InteropServices.Marshal.IsComObject(comObject))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
        }

        private static FtDebug debug = new FtDebug("SiebelDomain");
        private IWebBrowser2 m_browser;

        /// <summary>
        /// CAS finder constructor takes the browser object as a parameter.
        /// </summary>
        /// <param name="browser">COM object from Siebel browser</param>
        public CASFinder(IWebBrowser2 browser)
        {
            // The field is assigned before the null check, so a throw leaves nothing half-built
            // for callers to see beyond the exception.
            m_browser = browser;
            if (browser == null)
            {
                debug.Error("CASFinder - Browser object empty");
                throw new ArgumentNullException("browser", "Browser object empty");
            }
        }

        /// <summary>
        /// Call back from channel helper. Begin the find process
        /// on the target thread.
        /// </summary>
        /// <returns></returns>
        public override object Send()
        {
            // Called by the channel helper, so the search runs on whichever thread the channel
            // switches to.
            return GetCASObject();
        }

        /// <summary>
        /// Get the CASobject moniker
        /// </summary>
        /// <returns></returns>
        public object GetCASObject()
        {
            // Stays null when the page has no document, no matching element, or the element is not
            // an object element; any COM failure is logged and also yields null.
            object retVal = null;
            try
            {
                // Find the document
                HTMLDocument doc = m_browser.Document as HTMLDocument;
                if (doc != null)
                {
                    try
                    {
                        // Find the cas element
                        IHTMLElement el = Find(doc.frames);
                        if (el != null)
                        {
                            try
                            {
                                IHTMLObjectElement objElement = el as IHTMLObjectElement;
                                if (objElement != null)
                                {
                                    // at last!
                                    retVal = objElement.@object;
                                }
                            }
                            finally
                            {
                                // Release the object
                                ReleaseComObject(el);
                            }
                        }
                    }
                    finally
                    {
                        // Release the document
                        ReleaseComObject(doc);
                    }
                }
            }
            catch (Exception ex) // continue if we can't find the automation object
            {
                debug.Warning("GetCASObject: Exception when looking for CAS object : " + ex.Message);
            }
            return retVal;
        }


        /// <summary>
        /// Search a frame structure
        /// </summary>
        /// <param name="fcol">Frame object</param>
        /// <returns>CAS DOM element</returns>
        internal static IHTMLElement Find(FramesCollection fcol)
        {
            HTMLWindow2 wfr = null;
            // The search is depth-first in frame order, and the first match wins.
            for (int frm = 0; frm < fcol.length; frm++)
            {
                object iFrm = frm;
                wfr = fcol.item(ref iFrm) as HTMLWindow2;
                // Only zero-height frames are searched; any frame with a nonzero height is skipped
                // along with its subframes.
                IHTMLFrameElement2 s = wfr.frameElement as IHTMLFrameElement2;
                // If the height is not a plain number, Convert.ToInt32 throws, and that ends the
                // whole search.
                if (System.Convert.ToInt32(s.height) != 0)
                {
                    ReleaseComObject(wfr);
                    ReleaseComObject(s);
                    continue;
                }
                debug.Debug("Frame name:" + wfr.name);
                // Get references to the frame 'contentWindow'
                IHTMLFrameBase2 f = wfr.frameElement as IHTMLFrameBase2;
                // This can throw when the frame holds a page from another origin.
                IHTMLDocument3 doc = f.contentWindow.document as IHTMLDocument3;
                ReleaseComObject(f);
                // Check if there is an 'CAS' element in the frame
                IHTMLElement el;
                if (doc != null)
                {
                    // The caller takes ownership of the returned element and must release it.
                    el = doc.getElementById("S_CAS");
                    ReleaseComObject(doc);
                    if (el != null)
                    {
                        debug.Debug("Found element in frame:" + wfr.name);
                        ReleaseComObject(wfr);
                        ReleaseComObject(s);
                        return el;
                    }
                }
                // Recure down the tree
                el = Find(wfr.frames);
                if (el != null)
                {
                    ReleaseComObject(wfr);
                    ReleaseComObject(s);
                    return el;
                }
                ReleaseComObject(wfr);
                ReleaseComObject(s);
            }

            return null;
        }
    }
}
