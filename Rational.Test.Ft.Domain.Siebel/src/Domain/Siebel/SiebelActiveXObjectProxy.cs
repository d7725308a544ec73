/*
 * Lets an ActiveX control hosted in a Siebel HTML page resolve to a Siebel proxy at a hit point.
 * GetChildAtPoint finds the Siebel domain, reads the control's HTML id from its parent object
 * element, and asks SiebelInfoProviderHelper for the CAS ODS string. It then builds a
 * SiebelWrapperObject from that ODS or, failing that, from the id and class name. The last
 * successful ODS and HTML id are stored on the domain object and reused when the same id later
 * yields no ODS.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain.ActiveX;
// SIEBEL
using Rational.Test.Ft.Domain.Siebel.Internal;
using Rational.Test.Ft.Vp;
using mshtml;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Script;
using System.Runtime.InteropServices;
namespace Rational.Test.Ft.Domain.Siebel
{
    public class SiebelActiveXObjectProxy : ActiveXObjectProxy
    {
        /// <summary>
        /// Debug logger shared by all instances.
        /// </summary>
        private static FtDebug debug = new FtDebug("SiebelDomain");
        /// <summary>
        /// Cached HTML id. Null means not yet found, so a null lookup is repeated on the next call.
        /// </summary>
        private string m_htmlId;

        public SiebelActiveXObjectProxy(Rational.Test.Ft.Domain.ActiveX.ActiveXTestDomainImplementation domain, IChannel channel, object theObject)
            : base(domain, channel, theObject)
        {
            debug.Verbose("Created an SiebelActiveXObjectProxy(" + GetObjectClassName() + ") theObject=" + theObject.ToString());
        }
    
        public override object GetChildAtPoint(Point pt)
        {
            // Returns null when no Siebel domain is registered in the running test context.
            TestDomainImplementation domain = Rational.Test.Ft.Sys.TestContext.GetRunningTestContext().FindDomainImplementation("Siebel");
            if (domain == null)
                return null;
            // Cast with as; the code that follows reads LastODS and GetProxy from this object.
            SiebelTestDomainImplementation siebelDomain = domain as SiebelTestDomainImplementation;
            // Applets with same Class and different ODS names
            // We cannot cache the ODS as it is not unique id - 
            // htmlid is.
            // so get CAS ODS from the HTML id - and add it to the ODS obj Table in HashTable.
            // use the HashTable for GetFromId in subsequent GetChildAtPoint'?.
            string htmlId = GetHtmlId();
            string cls = GetObjectClassName();

            debug.Debug("GetChildAtPoint trying to get ODS for htmlid {0} in Thread '{1}' Thread ID:{2}",htmlId, System.Threading.Thread.CurrentThread.Name, AppDomain.GetCurrentThreadId()); 

            // GetODS returns null when no provider is available or when the lookup throws, so both
            // cases fall into the empty-ODS handling below.
            string casODS = SiebelInfoProviderHelper.GetODS(htmlId, true);
            debug.Debug("GetChildAtPoint ODS for element '{0}':{1}", htmlId, casODS);
            string lastODS = siebelDomain.LastODS;
            string lastHtmlId = siebelDomain.LastHtmlID; 
            // If the provider gives no ODS but the id matches the one stored by the last
            // successful call, the stored ODS is reused. For example, two hits on the same
            // control, the first yielding ODS A and the second yielding nothing, both resolve with
            // A.
            if (casODS == null || casODS == string.Empty)
            {
              if (lastHtmlId == htmlId)
              {
                debug.Verbose("GetChildAtPoint : CAS ODS is empty and hence set to Magic !: {0}", lastODS);
                casODS = lastODS;
              }
            }
            SiebelWrapperObject obj=null;
            ProxyTestObject proxy=null;
            // With still no ODS, the control is resolved by its HTML id and class name instead.
            if (casODS == null || casODS == string.Empty)
            {
              debug.Debug("GetChildAtPoint : CAS ODS is empty for the control:"+htmlId+" cls:"+cls);
              obj = SiebelWrapperObject.GetFromId(htmlId, cls, GetScreenRectangle());
            }
            else
            {
              // Fills in or records the RepositoryName attribute of the ODS XML before the wrapper
              // lookup.
              casODS = SiebelInfoProviderHelper.GetSiebelApplicationName(casODS);
              obj = SiebelWrapperObject.Get(casODS, htmlId, GetScreenRectangle());
            }
            if (obj != null)
                proxy = siebelDomain.GetProxy(obj, channel);
            // The stored pair is updated only when a proxy was produced, so a failed lookup leaves
            // the previous ODS and id in place.
            if (proxy != null)
            {
              siebelDomain.LastODS = obj.ODS;
              siebelDomain.LastHtmlID = htmlId;
              debug.Verbose("GetChildAtPoint : Storing magic value:"+lastODS);
            } 
            debug.Debug("SiebelActiveXObjectProxy GetChildAtPoint returning proxy for: {0} as {1}", lastODS, proxy);
            return proxy;
        }
    
        /// <summary>
        /// Reads the id attribute of the HTML object element hosting this control. The parent must
        /// be an IEHtmlObjectElementProxy whose object is a non-zero IUnknown pointer; if any link
        /// in that chain is missing, the result is null.
        /// </summary>
        protected string GetControlHtmlId()
        {
            ProxyTestObject parent = GetParent();
            if (parent == null)
            {
                return null;
            }
            IEHtmlObjectElementProxy objectProxy = parent as IEHtmlObjectElementProxy;
            if (objectProxy == null)
            {
                return null;
            }
            // Unboxing cast: GetObject must return a boxed IntPtr.
            IntPtr ptr = (IntPtr)objectProxy.GetObject();
            if (ptr == IntPtr.Zero)
            {
                return null;
            }
            IHTMLObjectElement ele = Marshal.GetObjectForIUnknown(ptr) as IHTMLObjectElement;
            string strId = null;
            if (ele != null)
            {
                IHTMLElement iele = ele as IHTMLElement;
                if (iele != null)
                {
                    strId = iele.id;
                }
                // Releases the COM object obtained from the pointer once its id has been read.
                Marshal.ReleaseComObject(ele);
            }
            return strId;
        }

        /// <summary>
        /// Fetches the id through COM at most once per successful lookup and serves later calls
        /// from m_htmlId.
        /// </summary>
        protected string GetHtmlId()
        {
            if (m_htmlId != null)
            {
                return m_htmlId;
            }
            m_htmlId = GetControlHtmlId();
            return m_htmlId;
        }
    
    }
}
