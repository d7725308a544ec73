using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Vp
{
	/// <summary>
	/// The data of a tree node that has a check box: its text and check state.
	/// </summary>
	public interface ITestDataTreeAttributes
	{
		void SetCheckbox(bool checkbox);

		void SetCheckState(State checkState);
	}
}
