namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a control that an application builds of its own (such as a check box or a
	/// radio button drawn by the application's runtime).
	/// </summary>
	public class UserControlProxy : ControlProxy
	{
		public UserControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}
}
