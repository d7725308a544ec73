namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The subitem whose tool tip shows this text; the index picks among several with the same
	/// tool tip.
	/// </summary>
	public class ToolTipText : Subitem
	{
		private string toolTipText;
		private int index;

		public ToolTipText(string toolTipText) : this(toolTipText, 0)
		{
		}

		public ToolTipText(string toolTipText, int index)
		{
			this.toolTipText = toolTipText;
			this.index = index;
		}

		public string GetToolTipText()
		{
			return toolTipText;
		}

		public int GetIndex()
		{
			return index;
		}

		public override string ToString()
		{
			return index == 0 ? "atToolTipText(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(toolTipText) + ")" : "atToolTipText(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(toolTipText) + ", " + index + ")";
		}
	}
}
