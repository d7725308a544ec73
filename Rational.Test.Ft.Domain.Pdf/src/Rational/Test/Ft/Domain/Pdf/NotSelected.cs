/*
 * Check succeeds once the tree item is no longer selected in the given tree-view window.
 */
using System;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Pdf
{
	internal class NotSelected : ActionCheck
	{
		private IntPtr hwnd;
		private IntPtr hItem;

		public NotSelected(IntPtr hwnd, IntPtr hItem)
		{
			this.hwnd  = hwnd;
			this.hItem = hItem;			
		}

		public override bool Check () 
		{
			return (!TreeViewLayer.IsItemSelected(hwnd, hItem) );
		}
	}
}
