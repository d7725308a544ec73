/*
 * Exposes the FlowDocument shown by a FlowDocumentScrollViewer as the viewer's only child, so the
 * document's proxies sit under the viewer.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class FlowDocumentScrollViewerProxy : ControlProxy
	{
		public FlowDocumentScrollViewerProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] children = null;
			// Unlike the decorator proxy, this does not fall back to the base class's children
			// when no document is set.
			FlowDocument flowDoc=  ((FlowDocumentScrollViewer)theTestObject).Document;
			// The hosted FlowDocument is the only child; with no document this returns null.
			if (flowDoc != null)
			{
				children = new ProxyTestObject[1];
				children[0] = domain.GetProxy(flowDoc, channel);
			}
			return children;		
		}
	}
}
