/*
 * Gives a WPF DocumentPageView the visual of its current document page as its only test-object
 * child.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class DocumentPageViewProxy : FrameworkElementProxy
	{
		public DocumentPageViewProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] children = null;
			DocumentPageView docPageView = (DocumentPageView)theTestObject;
			// Both the page and its Visual must be non-null, or children stays null. Unlike the
			// decorator proxy, there is no fallback to the base lookup, so a view without a
			// rendered page reports no children.
			if (docPageView.DocumentPage != null && docPageView.DocumentPage.Visual != null)
			{
				children = new ProxyTestObject[1];
				children[0] = domain.GetProxy(docPageView.DocumentPage.Visual, channel);
			}
			return children;
		}
	}
}
