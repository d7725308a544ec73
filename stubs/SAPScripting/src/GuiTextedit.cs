// Stand-in for SAP GUI Scripting: the text edit shell.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A multi-line text editor shell.
	/// </summary>
	public interface GuiTextedit : GuiShell
	{
		int FirstVisibleLine { get; set; }

		int NumberOfUnprotectedTextParts { get; }

		int SelectionIndexStart { get; }

		int SelectionIndexEnd { get; }

		void SetSelectionIndexes(int Start, int End);

		string GetUnprotectedTextPart(int Part);

		bool SetUnprotectedTextPart(int Part, string Text);

		void DoubleClick();

		void SingleFileDropped(string Filename);

		void PressF1();

		void PressF4();
	}
}
