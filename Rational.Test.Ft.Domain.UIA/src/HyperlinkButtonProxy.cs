/*
 * A button proxy that only adds a debug log of its test object when constructed. All other
 * behaviour comes from ButtonBaseProxy.
 */
using System.Windows.Automation;

using Rational.Test.Ft.Domain.UIA;

namespace Rational.Test.Ft.Domain.UIA
{
	//
	// Summary description for HyperlinkButtonProxy.
	//
    public class HyperlinkButtonProxy : ButtonBaseProxy
	{
        public HyperlinkButtonProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject )
		{
			debug.debug("HyperlinkButton proxy:" + theTestObject);
		}
	}
}
