namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A button of a tool bar, named by another subitem (its text or index).
	/// </summary>
	public class Button : Subitem
	{
		private Subitem subitem;

		public Button(Subitem subitem)
		{
			this.subitem = subitem;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}

		/// <summary>
		/// The text of the button, or its subitem's script form when it is named otherwise.
		/// </summary>
		public string GetName()
		{
			return subitem is Text ? ((Text)subitem).GetText() : subitem.ToString();
		}

		public override string ToString()
		{
			return "atButton(" + subitem + ")";
		}
	}
}
