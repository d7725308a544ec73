using System;
using System.Windows.Forms;
using System.Drawing;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys.Graphical;
using Point = System.Drawing.Point;
using System.Collections;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net
{
    /// <summary>
    /// ObjectProxy that handles access into each WebBrowser control during test.
    /// </summary>
    [ThreadingModelAttribute(ThreadingModel.STA)]
    public class WebBrowserProxy : ControlProxy
    {
        private System.Windows.Forms.WebBrowser myTestObject;

        /// <summary>
        /// Constructor for WebBrowserProxy that gets called via
        /// reflection by the test domains
        /// </summary>
        /// <param name="domain">NetDomainImplementation instance</param>
        /// <param name="channel">Channel that requests the creation
        /// of this proxy object</param>
        /// <param name="theTestObject">The Net control that this proxy object delegates to</param>
        public WebBrowserProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {            
            // The cast throws InvalidCastException if theTestObject is not a WebBrowser, so the
            // proxy is never built for other controls.
            myTestObject = (WebBrowser) theTestObject;
        }

        /// <summary>
        /// Construct a partial type identifier that represents the domain
        /// specific type of the test object represented by this class. Used
        /// bt HOME to map a domain into a tool type. By default, this method
        /// returns the toolkit-specific type name for the test object.
        /// </summary>
        /// <returns>The toolkit-specific type for the test object or null if 
        /// not known</returns>
        public override string GetRole()
        {
            return "Browser"; //$NON-NLS-1$
        }
        
        //
        // Returns a described object reference for the object at the
        // given point specified in coordinates relative to the local
        // object. The point is specified in device coordinates of the
        // parent's local object.

        /// <summary>
        /// Provides support for describing the actual testObject in a WebBrowser
        /// control
        /// </summary>
        /// <param name="pt">The point</param>
        /// <returns>The actual testobject for the WebBrowser control.
        /// This testObject will be an HtmlDescribedObject</returns>
        public override object GetChildAtPoint(Point pt)
        {
            if (FtDebug.DEBUG)
                debug.Debug("GetChildAtPoint:called for" + myTestObject.GetType().FullName); //$NON-NLS-1$

             // The point is ignored, so every point inside the control gives the same inner window
             // object.
             return getDescribedObject();
        }

        private DescribedObjectReference getDescribedObject()
        {
            try
            {
                //return the described object for the shell embedding
                ArrayList tmp = Win32Layer.FindDescendentWindowMatchingClass(myTestObject.Handle, "Shell Embedding", true);
                if (tmp != null && tmp.Count > 0)
                {
                    // The first match's handle is read back from its string form. A
                    // FormatException or OverflowException here is caught below, and the method
                    // then returns null.
                    long res = long.Parse(tmp[0].ToString());

                    //create a new HtmlDescribedObject that represents the window for testing
                    DescribedObjectReference doRes = new HtmlDescribedObject(res, IntPtr.Zero);

                    // Only the first match is used. Extra matches are reported but never returned.
                    if (tmp.Count > 1)
                    {
                        debug.Warning("TWO INSTANCES OF SHELL EMBEDDING FOUND INSIDE WEBBROWSER CONTROL");
                    }

                    return doRes;
                }
            }
            catch (Exception e)
            {
                // Every exception is logged and swallowed, so callers see only a null result,
                // never the exception.
                debug.Error(e.Message);
                if (FtDebug.DEBUG)
                {
                    debug.Warning(e.StackTrace);
                }
            }
            debug.Warning("getDescribedObject:returned null");
            // Reached when the search finds nothing or anything above throws. Callers must handle
            // null.
            return null;
        }

        // Returns an array of describable child objects

        /// <summary>
        /// Returns the top level HtmlDocument as a child of this HtmlWebBrowser container
        /// </summary>
        /// <returns>The top level HtmlDocument as the only child underneath the container
        /// </returns> 
        public override ProxyTestObject [] GetChildren()
        {
            if (FtDebug.DEBUG)
                debug.Debug("GetChildren:called for" + myTestObject.GetType().FullName); //$NON-NLS-1$

            // Always exactly one element, even when no inner window is found. In that case the
            // only entry is null.
            ProxyTestObject[] result = new ProxyTestObject[1];
            // Each call runs a new window search and builds a new HtmlDescribedObject, so repeated
            // calls never return the same instance.
            result[0] = getDescribedObject();

            return result;
        }
    }
}
