// Stand-in for SAP GUI Scripting: an input field.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A text field: its text (from GuiVComponent), length limit, caret and flags.
	/// </summary>
	public interface GuiTextField : GuiVComponent
	{
		int MaxLength { get; }

		bool Numerical { get; }

		int CaretPosition { get; set; }

		bool Required { get; }

		bool Highlighted { get; }
	}
}
