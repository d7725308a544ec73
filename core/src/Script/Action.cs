namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A state to set on a test object (setState): check, uncheck, undetermined, select, expand
	/// and the like, a scroll by a line or a page (new Action("ScrollLineUp") ...), or a scroll to
	/// a position.
	/// </summary>
	public class Action
	{
		/// <summary>
		/// Kinds of actions that a proxy can name as supported, and that new Action(kind) makes.
		/// </summary>
		public const string DeselectAll = "DeselectAll";
		public const string CollapseAndExtendSelect = "CollapseAndExtendSelect";

		private const string HSCROLL = "HScroll";
		private const string VSCROLL = "VScroll";
		private const string SCROLL = "Scroll";

		private string action;
		private int position;

		public Action(string action) : this(action, 0)
		{
		}

		private Action(string action, int position)
		{
			this.action = action;
			this.position = position;
		}

		public static Action Check()
		{
			return new Action("Check");
		}

		public static Action Uncheck()
		{
			return new Action("Uncheck");
		}

		public static Action Undetermined()
		{
			return new Action("Undetermined");
		}

		public static Action Select()
		{
			return new Action("Select");
		}

		public static Action Deselect()
		{
			return new Action("Deselect");
		}

		public static Action Expand()
		{
			return new Action("Expand");
		}

		public static Action Collapse()
		{
			return new Action("Collapse");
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
			return action == "Check";
		}

		public bool IsUncheck()
		{
			return action == "Uncheck";
		}

		public bool IsUndetermined()
		{
			return action == "Undetermined";
		}

		public bool IsSelect()
		{
			return action == "Select";
		}

		public bool IsDeselect()
		{
			return action == "Deselect";
		}

		public bool IsExtendSelect()
		{
			return action == "ExtendSelect";
		}

		public bool IsExpand()
		{
			return action == "Expand";
		}

		public bool IsCollapse()
		{
			return action == "Collapse";
		}

		public bool IsExpandAndSelect()
		{
			return action == "ExpandAndSelect";
		}

		public bool IsCollapseAndSelect()
		{
			return action == "CollapseAndSelect";
		}

		public bool IsScrollLineUp()
		{
			return action == "ScrollLineUp";
		}

		public bool IsScrollLineDown()
		{
			return action == "ScrollLineDown";
		}

		public bool IsScrollLineLeft()
		{
			return action == "ScrollLineLeft";
		}

		public bool IsScrollLineRight()
		{
			return action == "ScrollLineRight";
		}

		public bool IsScrollPageUp()
		{
			return action == "ScrollPageUp";
		}

		public bool IsScrollPageDown()
		{
			return action == "ScrollPageDown";
		}

		public bool IsScrollPageLeft()
		{
			return action == "ScrollPageLeft";
		}

		public bool IsScrollPageRight()
		{
			return action == "ScrollPageRight";
		}

		public bool IsDeselectAll()
		{
			return action == "DeselectAll";
		}

		public bool IsHScroll()
		{
			return action == HSCROLL;
		}

		public bool IsVScroll()
		{
			return action == VSCROLL;
		}

		/// <summary>
		/// Whether this is a scroll: by a line, a page, or to a position.
		/// </summary>
		public bool IsScrollAction()
		{
			return action.StartsWith(SCROLL) || IsHScroll() || IsVScroll();
		}

		public int GetHScrollPosition()
		{
			return position;
		}

		public int GetVScrollPosition()
		{
			return position;
		}

		/// <summary>
		/// The action as the script writes it.
		/// </summary>
		public string GetActionImage()
		{
			return ToString();
		}

		public override string ToString()
		{
			return "Action." + action + "(" + (IsHScroll() || IsVScroll() ? position.ToString() : "") + ")";
		}
	}
}
