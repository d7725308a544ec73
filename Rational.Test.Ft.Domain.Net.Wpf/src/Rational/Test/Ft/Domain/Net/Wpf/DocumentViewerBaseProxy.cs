/*
 * Proxy for document viewer controls that adds nothing to ControlWithSubobjectsProxy, so all of
 * its behaviour comes from that base class.
 */
using System.Windows.Controls;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class DocumentViewerBaseProxy : ControlWithSubobjectsProxy
	{
		public DocumentViewerBaseProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}
	}
}
