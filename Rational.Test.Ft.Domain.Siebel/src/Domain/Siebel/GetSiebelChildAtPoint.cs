/*
 * Builds a Siebel proxy for one page element when the channel runs it. The constructor stores the
 * domain, HTML id, class name, rectangle and channel. Send looks up the element's ODS, wraps the
 * element by application name and HTML id when an ODS exists, or by HTML id and class name when it
 * does not. It then asks the Siebel domain for a proxy on the stored channel.
 */
using System;
using System.Drawing;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain.Siebel;
using Rational.Test.Ft.Util;
namespace Rational.Test.Ft.Domain.Siebel
{
    /// <summary>
    /// Channel runnable that builds a Siebel proxy from an HTML id, class name and rectangle.
    /// </summary>
    public class GetSiebelChildAtPoint : ChannelRunnable
    {

        private string m_htmlID;
        private string m_className;
        /// <summary>
        /// Send casts this to SiebelTestDomainImplementation in both branches, so any other domain
        /// type makes Send throw InvalidCastException.
        /// </summary>
        private TestDomainImplementation m_domain;
        private Rectangle m_rect;
        private IChannel m_channel;
        private static FtDebug debug = new FtDebug("SiebelDomain");

        public GetSiebelChildAtPoint(TestDomainImplementation domain, String htmlid, String className, Rectangle rect, IChannel channel)
        {
            this.m_domain = domain;
            this.m_htmlID = htmlid;
            this.m_className = className;
            this.m_rect = rect;
            this.m_channel = channel;
        }

        public override object Send()
        {
            String casODS = SiebelInfoProviderHelper.GetODS(m_htmlID, true);
            debug.Debug("GetChildAtPoint ODS for element '{0}':{1} on thread '{2}' with id {3}", 
                m_htmlID, casODS, System.Threading.Thread.CurrentThread.Name, AppDomain.GetCurrentThreadId()); 
            // Exactly one of the two branches below assigns this, and it is returned as is.
            ProxyTestObject proxy=null;
            // With no ODS from the provider, lookup goes by HTML id and class name instead, as in
            // SiebelActiveXObjectProxy.GetChildAtPoint.
            if (casODS == null || casODS == string.Empty)
            {
                debug.Debug("CAS ODS is empty for the control:"+m_htmlID+" cls:"+m_className);
                SiebelWrapperObject obj = SiebelWrapperObject.GetFromId (m_htmlID, m_className, m_rect);

                proxy = ((SiebelTestDomainImplementation)m_domain).GetProxy(obj, m_channel);
            }
            else
                proxy = ((SiebelTestDomainImplementation)m_domain).GetProxy(SiebelWrapperObject.Get(SiebelInfoProviderHelper.GetSiebelApplicationName(casODS), m_htmlID, m_rect), m_channel);
            return proxy;
        }
    }
}
