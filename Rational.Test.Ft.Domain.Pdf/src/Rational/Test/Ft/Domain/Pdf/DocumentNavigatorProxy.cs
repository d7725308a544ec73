namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Proxy of a part of the reader's document navigator (beside its page tabs).
	/// </summary>
	public class DocumentNavigatorProxy : GuiProxy
	{
		public DocumentNavigatorProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}
}
