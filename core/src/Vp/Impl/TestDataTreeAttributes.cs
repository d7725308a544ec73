using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// The data of a tree node: its text, its properties when it has any and, when it has a
	/// check box, its check state; equal when all are.
	/// </summary>
	public class TestDataTreeAttributes : ITestDataTreeAttributes
	{
		private string text;
		private bool checkbox;
		private State checkState;
		private MaskedPropertySet properties;

		public TestDataTreeAttributes(string text)
		{
			this.text = text;
		}

		/// <summary>
		/// A node with properties (a column tree's column values) beside its text.
		/// </summary>
		public TestDataTreeAttributes(MaskedPropertySet properties)
		{
			this.properties = properties;
		}

		public void SetText(string text)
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
			string shown = properties == null ? text : text + " " + properties;
			return checkbox ? shown + " " + checkState : shown;
		}
	}
}
