using System.Drawing;

namespace Rational.Test.Ft.Domain.ActiveX
{
	/// <summary>
	/// Proxy of an ActiveX control: the object its domain found, on the channel of its thread.
	/// </summary>
	public class ActiveXObjectProxy : ProxyTestObject
	{
		protected ActiveXTestDomainImplementation domain;
		protected IChannel channel;

		public ActiveXObjectProxy(ActiveXTestDomainImplementation domain, IChannel channel, object theObject) : base(theObject)
		{
			this.domain = domain;
			this.channel = channel;
		}

		/// <summary>
		/// The proxy of what lies at that screen point inside the control; none of its own here.
		/// </summary>
		public virtual object GetChildAtPoint(Point pt)
		{
			return null;
		}

		public virtual Rectangle GetScreenRectangle()
		{
			return Rectangle.Empty;
		}
	}
}
