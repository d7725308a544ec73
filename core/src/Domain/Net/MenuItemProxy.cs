namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of an item of a WinForms menu (a component, not a control).
	/// </summary>
	public class MenuItemProxy : ComponentProxy
	{
		public MenuItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}
}
