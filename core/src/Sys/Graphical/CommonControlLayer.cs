using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Calls of Windows' comctl32 shared by the common-control layers.
	/// </summary>
	public static class CommonControlLayer
	{
		/// <summary>
		/// The width and height of the images of an image list.
		/// </summary>
		[DllImport("comctl32.dll")]
		public static extern bool ImageList_GetIconSize(IntPtr himl, ref int cx, ref int cy);
	}
}
