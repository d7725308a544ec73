/*
 * Ties a browser site to the hidden automation server, whose object element has id S_CAS, in a
 * Siebel page. InfestSiebel subscribes to the browser's DocumentComplete, loads the test domain,
 * publishes this listener through the ref-counted marshal helper and creates the window that turns
 * PELMEVAN messages into provider calls. When a top-level document completes, the frames are
 * searched and the automation object found there is kept in m_pAutomation. Recording starts at
 * once if the recorder is running. SiebelCASInfoProvider reads the server through
 * CASAutomationObject, which repeats the search while none is held. DetachCASObject and Dispose
 * stop recording and drop the server.
 */
using System;
using interopWEBBROWSER = Interop.Shdocvw;
using interopCAS = Interop.cascomLib;
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting;
using System.Threading;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Domain.Siebel.Internal
{
    /// <summary>
    /// Listens to siebel events
    /// 
	///  GUID = F4320422-0D32-45af-9AF6-E73966E92F0F
	/// </summary>
    /// 
    [Guid("F4320422-0D32-45af-9AF6-E73966E92F0F")]
    [ClassInterface(ClassInterfaceType.None)]
	public partial class SiebelCASListener : MarshalByRefObject, ISiebelCASListener, IInfestSiebel, IDisposable
    {
        private static FtDebug debug = new FtDebug("SiebelDomain");
        /// <summary>
        /// Created on first GetCASInfoProvider call; Dispose nulls it, so a later call builds a new
        /// provider.
        /// </summary>
        private SiebelCASInfoProvider m_SblCASInfoPrv;
        /// <summary>
        /// Last non-null site given to InfestSiebel. It is stored as object and cast to
        /// IWebBrowser2 at each use by ConnectedBrowser, TryToFindCAS and IsDocumentComplete.
        /// </summary>
        private object m_lastSite = null;
        private PELMEVANEventListenerTopLevelForm m_listenerForm;
        /// <summary>
        /// Automation server found in the page; null until a search succeeds and again after
        /// DetachCASObject.
        /// </summary>
        private interopCAS.ISSCASAutomation m_pAutomation;
        private IntPtr m_thisComObject = IntPtr.Zero;
        /// <summary>
        /// Constructor
        /// </summary>
        public SiebelCASListener()
        {
        }

        /// <summary>
        /// Destructor 
        /// </summary>
        ~SiebelCASListener()
        {
            Dispose();
        }

        /// <summary>
        /// Installs siebel listener 
        /// </summary>
        /// <param name="site"></param>
        public void InfestSiebel(object site)
        {
            debug.Verbose("Infest Siebel Called");
            // A site that is not an IWebBrowser2 gives null here; Attach then subscribes to
            // nothing, but the domain is still loaded and the listener still published.
            interopWEBBROWSER.IWebBrowser2 browser = site as interopWEBBROWSER.IWebBrowser2;
            if (site != null)
            {
                m_lastSite = site;
                // The event hook is set before the domain loads, so page completions that arrive
                // afterwards are not missed.
                Attach(browser);
                // Service provider is setup - its ok to
                // start the Agent services
                debug.Verbose("SiebelCASListener Starting Domain...");
                SiebelTestDomainLoader.Load();
                debug.Verbose("SiebelCASListener Exporting CAS information provider");
                // The first call stores this listener in AppDomain data; later calls only raise
                // the helper's reference count.
                MarshalSiebelCASInfoProvider();
            }

            // Setup the HWND to receive events from PELMEVAN.
            // Only need do this in once/app domain
            if (m_listenerForm == null)
            {
                // Created once per listener instance; its handle receives the registered
                // IvoryEvent message and forwards it to GetCASInfoProvider.
                debug.Verbose("SiebelCASListener Creating a listener window.");
                m_listenerForm = new PELMEVANEventListenerTopLevelForm(this);
            }
        }

        /// <summary>
        /// Follows the browser's pages: each completed document is searched for the automation
        /// server.
        /// </summary>
        private void Attach(interopWEBBROWSER.IWebBrowser2 browser)
        {
            // Each call adds one more DocumentComplete handler; no earlier subscription is
            // checked.
            if (browser != null)
                ((interopWEBBROWSER.DWebBrowserEvents2_Event)browser).DocumentComplete += WebBrowserDocumentComplete;
        }

        /// <summary>
        /// Disposes the listener and release all resources.
        /// </summary>
        public void Dispose()
        {
            // DetachCASObject runs before the provider field is cleared, because it calls
            // GetCASInfoProvider to stop recording; if the provider was never made, that call
            // creates one.
            m_lastSite = null;
            DetachCASObject();
            m_SblCASInfoPrv = null;
            if (m_listenerForm != null)
            {
                m_listenerForm.Dispose();
                m_listenerForm = null;
            }
        }

        /// <summary>
        /// Return a test enhancement object that implements
        /// <see cref="ISiebelCASInfoProvider"/>
        /// </summary>
        /// <returns></returns>
        public ISiebelCASInfoProvider GetCASInfoProvider()
        {
            if (m_SblCASInfoPrv == null)
            {
                // The provider constructor registers an action recorder event service with the
                // ServiceBroker, so each new provider registers again.
                m_SblCASInfoPrv = new SiebelCASInfoProvider(this);
            }
            return m_SblCASInfoPrv;
        }

        // Siebel 7 event
        private void WebBrowserDocumentComplete(object pDisp, ref object URL)
        {
            // check if this instance is tied to a Siebel UI
            interopWEBBROWSER.IWebBrowser2 browser = pDisp as interopWEBBROWSER.IWebBrowser2;
            // DocumentComplete also fires for frames; only the top-level container's completion
            // starts a search.
            if (browser.TopLevelContainer)
            {
                debug.Verbose("SiebelCASListener WebBrowserDocumentComplete - browser is null {0} CasServer is null {1} IsTopLevel:{2}", browser == null, m_pAutomation == null, browser.TopLevelContainer);
                // The search runs only while no server is held, so later page loads keep the first
                // server until DetachCASObject clears it.
                if (browser != null && m_pAutomation == null)
                {
                    m_pAutomation = GetCASObject(browser) as interopCAS.ISSCASAutomation;
                    debug.Verbose("SiebelCASListener WebBrowserDocumentComplete - Found CAS object? ({0})", m_pAutomation != null);

					if(m_pAutomation != null)
					{
						SiebelWrapperObject.SetObjectDump(null);
						// If the recorder was already running before the server appeared, CAS
						// events are subscribed now; StartRecording adds the handler only once
						// through its recording flag.
						if(TestContext.IsRecorderRunning())
						{
							String errmsg;
							int hr = this.GetCASInfoProvider().StartRecording(out errmsg);
							debug.Verbose("Result from DocumentComplete StartRecording: " + hr + " with error: " + errmsg);
						}
					}
                }
            }
        }

        /// <summary>
        /// Detach the current CAS object.
        /// </summary>
        public void DetachCASObject()
        {
            debug.Verbose("SiebelCASListener Detach CAS server");
            // Repeated calls, or calls before any server was found, return here without touching
            // the provider.
            if (m_pAutomation == null)
            {
                return;
            }

            try
            {
                string errMsg = null;
                // Recording stops first, while CASAvailable is still true, so the provider can
                // remove its CASEvent handler from the server before the reference is released.
                GetCASInfoProvider().StopRecording(out errMsg);
                CASFinder.ReleaseComObject(m_pAutomation);
            }
            finally
            {
                // Cleared even if stopping or releasing throws, so the next CASAutomationObject
                // access searches again.
                m_pAutomation = null;
            }
        }

        internal interopWEBBROWSER.IWebBrowser2 ConnectedBrowser { get { return m_lastSite as interopWEBBROWSER.IWebBrowser2; } }
        internal bool CASAvailable { get { return m_pAutomation != null; } }
        /// <summary>
        /// Each access while no server is held walks the frames again; the result can still be
        /// null.
        /// </summary>
        internal interopCAS.ISSCASAutomation CASAutomationObject
        {
            get
            {
                if (m_pAutomation == null)
                {
                    TryToFindCAS();
                }
                return m_pAutomation;
            }
        }

        private void TryToFindCAS()
        {
            debug.Verbose("SiebelCASListener trying to find CAS element");
            // If the last site is not a browser, GetCASObject returns null and the field stays
            // null.
            object o = GetCASObject(m_lastSite as interopWEBBROWSER.IWebBrowser2);
            if (o != null)
            {
                // An object without the ISSCASAutomation interface leaves the field null.
                m_pAutomation = o as interopCAS.ISSCASAutomation;
            }
        }

        /// <summary>
        /// Returns null when no browser is given.
        /// </summary>
        private object GetCASObject(interopWEBBROWSER.IWebBrowser2 browser)
        {
            if (browser == null)
            {
                return null;
            }
            debug.Verbose("SiebelCASListener GetCASObject - on HWND {0} Thread : {1} ThreadID : {2}",
                                        browser.HWND,
                                        Thread.CurrentThread.Name,
                                        AppDomain.GetCurrentThreadId());

            object retObj = null;
            try
            {

                // Find the document
                mshtml.HTMLDocument doc = browser.Document as mshtml.HTMLDocument;
                if (doc != null)
                {
                    // CASFinder.Find skips frames whose element height is not zero. It recurses
                    // into the child frames of zero-height frames.
                    mshtml.FramesCollection fc = doc.frames;
                    // Find the cas element
                    mshtml.IHTMLElement el = CASFinder.Find(fc);
                    if (el != null)
                    {
                        mshtml.IHTMLObjectElement objElement = el as mshtml.IHTMLObjectElement;
                        if (objElement != null)
                        {
							// at last!
                            retObj = objElement.@object;
                        }
                        // Release the object
                        CASFinder.ReleaseComObject(el);
                    }
					if(fc != null)
					{
						CASFinder.ReleaseComObject(fc);
					}
                    CASFinder.ReleaseComObject(doc);
                }
            }
            catch (Exception ex) // continue if we can't find the automation object
            {
                // Any COM failure during the search is logged, and null is returned; callers try
                // again on the next access or page completion.
                debug.Error("SiebelCASListener Exception finding automation server. " + ex.Message);
            }
            return retObj;

        }

        /// <summary>
        /// Set the initial lease time of the remoted object
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            ILease lease =
                (ILease)base.InitializeLifetimeService();

            // The one-minute initial lease is set only while the lease is still in its initial
            // state, as the remoting lease requires.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromMinutes(1);
            }
            return lease;
        }

        private void MarshalSiebelCASInfoProvider()
        {
            SiebelCASProviderMarshalHelper.MarshallCASInfoProvider(this);
        }

        private void UnMarshalSiebelCASInfoProvider()
        {
            // Lowers the helper's count; at zero it clears the AppDomain entry and forces a
            // garbage collection.
            SiebelCASProviderMarshalHelper.UnmarshallCASInfoProvider();
        }
        #region Document ready state helpers

        /// <summary>
        /// Check if the documnet has completed rendering
        /// </summary>
        /// <returns></returns>
        internal bool IsDocumentComplete()
        {
            try
            {
                // With no site, or when the check throws, the document counts as complete.
                if (m_lastSite != null)
                {
                    interopWEBBROWSER.IWebBrowser2 browser = m_lastSite as interopWEBBROWSER.IWebBrowser2;
                    return this.IsDocumentComplete(browser);
                }
            }
            catch(Exception ex)
            {
                debug.Warning(ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Check if all frames of the document have completed loading
        /// </summary>
        /// <param name="browser"></param>
        /// <returns></returns>
        internal bool IsDocumentComplete(interopWEBBROWSER.IWebBrowser2 browser)
        {
            mshtml.IHTMLDocument2 doc = browser.Document as mshtml.IHTMLDocument2;
            // Starts true and is ANDed with each frame's state, so a page without frames gives
            // true.
            bool bRet = true;
            // Check frames
            mshtml.FramesCollection fc = doc.frames;
            IsDocumentComplete(fc, ref bRet);
            if(fc != null)
            {
                CASFinder.ReleaseComObject(fc);
            }
            CASFinder.ReleaseComObject(doc);
            return bRet;
        }

        /// <summary>
        /// Check if the document has completed loading
        /// </summary>
        /// <param name="fcol"></param>
        /// <param name="bComplete"></param>
        private void IsDocumentComplete(mshtml.FramesCollection fcol, ref bool bComplete)
        {
            mshtml.HTMLWindow2 wfr = null;
            for (int frm = 0; frm < fcol.length; frm++)
            {
                object iFrm = frm;
                wfr = fcol.item(ref iFrm) as mshtml.HTMLWindow2;
                mshtml.IHTMLFrameBase2 frmEle = wfr.frameElement as mshtml.IHTMLFrameBase2;
                if (frmEle != null)
                {
                    mshtml.IHTMLWindow2 window2 = frmEle.contentWindow;
					if(window2 != null)
					{
						mshtml.IHTMLDocument2 doc2 = window2.document;
						if (doc2 != null)
						{
							// For example, frames reporting "complete" and "interactive" give true
							// AND true AND false, which is false.
							bComplete &= (doc2.readyState.ToLower() == "complete");
							CASFinder.ReleaseComObject(doc2);
						}
						CASFinder.ReleaseComObject(window2);
					}
                    CASFinder.ReleaseComObject(frmEle);
                }

                // Nested frames are checked even when the frame element could not be cast.
                mshtml.FramesCollection frames = wfr.frames;
                IsDocumentComplete(frames, ref bComplete);

                if (frames != null)
				{
					CASFinder.ReleaseComObject(frames);
				}
                // Each frame window fetched from the collection is released once it has been
                // checked.
                CASFinder.ReleaseComObject(wfr);
            }
        }
        #endregion
    }
}
