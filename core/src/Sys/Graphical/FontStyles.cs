using System;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// The style of a font: weight and decorations; 0 is a regular font.
	/// </summary>
	[Flags]
	public enum FontStyles
	{
		Bold = 1,
		Italic = 2,
		Underline = 4,
		Strikethrough = 8,
		Light = 16,
		ExtraLight = 32
	}
}
