using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Proxy of an edit control: a mappable control whose text and selected text are its test
	/// data.
	/// </summary>
	public class EditProxy : GenericProxy
	{
		protected const string TESTDATA_SELECTED = "selected";

		public EditProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}
	}
}
