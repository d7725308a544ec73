/*
 * Check succeeds while the tree item is selected in the given tree-view window, whatever its
 * expansion state.
 */
using System;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Pdf
{
	internal class Selected : ActionCheck
	{
		private IntPtr hwnd;
		private IntPtr hItem;

		public Selected(IntPtr hwnd, IntPtr hItem)
		{
			this.hwnd  = hwnd;
			this.hItem = hItem;			
		}

		public override bool Check () 
		{
			return TreeViewLayer.IsItemSelected(hwnd, hItem);
		}
	}
}
