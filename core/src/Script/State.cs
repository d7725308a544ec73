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

		/// <summary>
		/// The state as a number: 1 selected, 2 not selected, 3 indeterminate.
		/// </summary>
		public int GetState()
		{
			return state == SELECTED ? 1 : state == NOT_SELECTED ? 2 : 3;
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

		public override bool Equals(object other)
		{
			return other is State && ((State)other).state == state;
		}

		public override int GetHashCode()
		{
			return state.GetHashCode();
		}

		public override string ToString()
		{
			return "State." + state + "()";
		}
	}
}
