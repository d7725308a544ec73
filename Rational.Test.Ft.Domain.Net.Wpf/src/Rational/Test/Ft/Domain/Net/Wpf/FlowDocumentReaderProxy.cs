/*
 * Proxy for a flow document reader that inherits all of its behaviour from ControlProxy unchanged.
 */
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class FlowDocumentReaderProxy : ControlProxy
	{
		public FlowDocumentReaderProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}
	}
}
