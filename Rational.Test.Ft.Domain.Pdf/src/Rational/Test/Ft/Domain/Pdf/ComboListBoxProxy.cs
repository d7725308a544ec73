namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Proxy of the list that drops down from a combo box, a window of its own at the top level.
	/// </summary>
	public class ComboListBoxProxy : ListBoxProxy
	{
		public ComboListBoxProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}
}
