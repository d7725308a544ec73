/*
 * Exposes a WPF Decorator's single Child as its only test-object child, and falls back to the
 * inherited child lookup when there is no Child.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class DecoratorProxy : FrameworkElementProxy
	{
		public DecoratorProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}
		
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] children = null;
			Decorator decorator = (Decorator) theTestObject;
			// When a Child exists, the result is a one-element array holding that child's proxy; a
			// decorator with no Child defers to the FrameworkElementProxy lookup rather than
			// returning null itself.
			if (decorator.Child != null)
			{
				children = new ProxyTestObject[1] ;
				children[0] = domain.GetProxy(decorator.Child, channel);
			}
			else
			{
				children = base.GetChildren();
			}
			return children;
		}
	}
}
