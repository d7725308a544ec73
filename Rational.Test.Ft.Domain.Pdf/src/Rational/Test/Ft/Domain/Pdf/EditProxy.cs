using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;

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

		/// <summary>
		/// Whether the user can type in it: enabled and without ES_READONLY.
		/// </summary>
		public bool IsEditable()
		{
			return theTestObject.Enabled && (Win32Layer.GetWindowLongPtr(theTestObject.HWND, GetWindowLong.GWL_STYLE) & 0x0800) == 0;
		}

		public string GetText()
		{
			return theTestObject.Text;
		}

		/// <summary>
		/// The method a data-driven command plays back with the datapool's value.
		/// </summary>
		public void SetText(string text)
		{
			Win32Layer.SetWindowText(theTestObject.HWND, text);
		}
	}
}
