namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a picture box.
	/// </summary>
	public class PictureBoxProxy : ControlProxy
	{
		public PictureBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}
}
