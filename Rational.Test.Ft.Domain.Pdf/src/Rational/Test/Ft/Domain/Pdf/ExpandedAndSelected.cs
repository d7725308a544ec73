/*
 * Check reports whether a tree item is both expanded and selected in its tree-view window.
 */
using System;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Pdf
{
	internal class ExpandedAndSelected : ActionCheck
	{
		private IntPtr hwnd;
		private IntPtr hItem;

		public ExpandedAndSelected(IntPtr hwnd, IntPtr hItem)
		{
			this.hwnd  = hwnd;
			this.hItem = hItem;			
		}

		public override bool Check () 
		{
			// Both queries run on each call, because & does not short-circuit.
			return (TreeViewLayer.IsItemExpanded(hwnd, hItem) & 
					TreeViewLayer.IsItemSelected(hwnd, hItem));
		}
	}
}
