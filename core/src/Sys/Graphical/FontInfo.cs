namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// A font as a property value: face name, styles and height (in points where known).
	/// </summary>
	public class FontInfo
	{
		private string name;
		private FontStyles styles;
		private int height;

		public FontInfo(string name, FontStyles styles, int height)
		{
			this.name = name;
			this.styles = styles;
			this.height = height;
		}
	}
}
