/*
 * Exposes every element in a WPF FixedPage's Children collection, in collection order, as a
 * test-object child.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class FixedPageProxy : FrameworkElementProxy
	{
		public FixedPageProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] children = null;
			UIElementCollection grandChildren = ((FixedPage)theTestObject).Children;
			// A page with no elements returns null rather than an empty array, so callers must
			// check for null.
			if (grandChildren != null && grandChildren.Count > 0)
			{
				children = new ProxyTestObject[grandChildren.Count];
				for (int i = 0; i < grandChildren.Count; i++)
				{
					children[i] = domain.GetProxy(grandChildren[i], channel);
				}
			}
			return children;
		}
	}
}
