namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A state to set on a test object (setState): check, uncheck, undetermined, or a scroll to a
	/// position.
	/// </summary>
	public class Action
	{
		private const string CHECK = "Check";
		private const string UNCHECK = "Uncheck";
		private const string UNDETERMINED = "Undetermined";
		private const string HSCROLL = "HScroll";
		private const string VSCROLL = "VScroll";

		private string action;
		private int position;

		private Action(string action, int position)
		{
			this.action = action;
			this.position = position;
		}

		public static Action Check()
		{
			return new Action(CHECK, 0);
		}

		public static Action Uncheck()
		{
			return new Action(UNCHECK, 0);
		}

		public static Action Undetermined()
		{
			return new Action(UNDETERMINED, 0);
		}

		public static Action HScroll(int position)
		{
			return new Action(HSCROLL, position);
		}

		public static Action VScroll(int position)
		{
			return new Action(VSCROLL, position);
		}

		public bool IsCheck()
		{
			return action == CHECK;
		}

		public bool IsUncheck()
		{
			return action == UNCHECK;
		}

		public bool IsUndetermined()
		{
			return action == UNDETERMINED;
		}

		public bool IsHScroll()
		{
			return action == HSCROLL;
		}

		public bool IsVScroll()
		{
			return action == VSCROLL;
		}

		public int GetHScrollPosition()
		{
			return position;
		}

		public int GetVScrollPosition()
		{
			return position;
		}

		public override string ToString()
		{
			return "Action." + action + "(" + (IsHScroll() || IsVScroll() ? position.ToString() : "") + ")";
		}
	}
}
