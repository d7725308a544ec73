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

		// One value of each state, so that states compare as the same object.
		private static readonly State selected = new State(SELECTED);
		private static readonly State notSelected = new State(NOT_SELECTED);
		private static readonly State indeterminate = new State(INDETERMINATE);

		private State(string state)
		{
			this.state = state;
		}

		public static State Selected()
		{
			return selected;
		}

		public static State NotSelected()
		{
			return notSelected;
		}

		public static State Indeterminate()
		{
			return indeterminate;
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
