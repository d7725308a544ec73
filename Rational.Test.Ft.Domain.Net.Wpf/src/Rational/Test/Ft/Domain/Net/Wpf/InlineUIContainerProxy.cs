/*
 * Exposes a WPF InlineUIContainer to the test object tree, where its single hosted element is the
 * only child.
 */
namespace Rational.Test.Ft.Domain.Net.Wpf
{
    using Rational.Test.Ft.Domain;
    using Rational.Test.Ft.Util;
    using System.Windows;
    using Rational.Test.Ft.Vp;
	using Rational.Test.Ft.Vp.Impl;
	using Vp;
	
	
	[ThreadingModel(Rational.Test.Ft.Domain.ThreadingModel.STA)]
	public class InlineUIContainerProxy:TextElementProxy
	{
		
		public InlineUIContainerProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject):base(domain,channel,theTestObject)
		{
		}
		
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] proxies = null;
			System.Windows.Documents.InlineUIContainer docChild = ((System.Windows.Documents.InlineUIContainer)theTestObject);
			// With no hosted element, proxies stays null, so callers get null rather than an empty
			// array.
			if (docChild.Child != null)
			{
				proxies = new ProxyTestObject[]{domain.GetProxy(docChild.Child,channel)};
			}
			return proxies;
		}
	}
}
