namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Proxy of a part of a window known by its accessible name and role, such as the title bar, whose buttons are its children.
	/// </summary>
	public class WinNamedAALocationProxy : GuiProxy
	{
		public WinNamedAALocationProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}
}
