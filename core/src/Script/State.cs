namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The state of a toggle (check box, radio button, tree node check box): selected, not
	/// selected, or indeterminate.
	/// </summary>
	public class State
	{
		private const string SELECTED = "Selected";
		private const string NOT_SELECTED = "NotSelected";
		private const string INDETERMINATE = "Indeterminate";

		private string state;

		private State(string state)
		{
			this.state = state;
		}

		public static State Selected()
		{
			return new State(SELECTED);
		}

		public static State NotSelected()
		{
			return new State(NOT_SELECTED);
		}

		public static State Indeterminate()
		{
			return new State(INDETERMINATE);
		}

		public bool IsSelected()
		{
			return state == SELECTED;
		}

		public bool IsNotSelected()
		{
			return state == NOT_SELECTED;
		}

		public bool IsIndeterminate()
		{
			return state == INDETERMINATE;
		}

		public override string ToString()
		{
			return "State." + state + "()";
		}
	}
}
