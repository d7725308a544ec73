namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a .NET component, such as a tool strip item.
	/// </summary>
	public class ComponentProxy : ObjectProxy
	{
		public ComponentProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "GuiTestObject";
		}
	}
}
