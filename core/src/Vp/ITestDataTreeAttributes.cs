using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// The data of a tree node: its text, and its check state when it has a check box.
	/// </summary>
	public interface ITestDataTreeAttributes
	{
		void SetText(string text);

		void SetCheckbox(bool checkbox);

		void SetCheckState(State checkState);
	}
}
