namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a WinForms scroll bar.
	/// </summary>
	public class ScrollBarProxy : ControlProxy
	{
		public ScrollBarProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "ScrollBar";
		}
	}
}
