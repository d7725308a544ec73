namespace Rational.Test.Ft.Domain.ActiveX
{
	/// <summary>
	/// Proxy of a page's OBJECT element that hosts an ActiveX control: its object is the
	/// element's IUnknown pointer.
	/// </summary>
	public class IEHtmlObjectElementProxy : ActiveXObjectProxy
	{
		public IEHtmlObjectElementProxy(ActiveXTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject)
		{
		}
	}
}
