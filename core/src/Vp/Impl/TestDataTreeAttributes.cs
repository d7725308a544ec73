using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// The data of a tree node: its text and, when it has a check box, its check state; equal
	/// when all are.
	/// </summary>
	public class TestDataTreeAttributes : ITestDataTreeAttributes
	{
		private string text;
		private bool checkbox;
		private State checkState;

		public TestDataTreeAttributes(string text)
		{
			this.text = text;
		}

		public void SetCheckbox(bool checkbox)
		{
			this.checkbox = checkbox;
		}

		public void SetCheckState(State checkState)
		{
			this.checkState = checkState;
		}

		public override bool Equals(object other)
		{
			TestDataTreeAttributes otherAttributes = other as TestDataTreeAttributes;
			return otherAttributes != null && otherAttributes.ToString() == ToString();
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		public override string ToString()
		{
			return checkbox ? text + " " + checkState : text;
		}
	}
}
