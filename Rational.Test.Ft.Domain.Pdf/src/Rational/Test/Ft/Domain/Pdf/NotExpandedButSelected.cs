/*
 * Check is true when the tree item is selected but collapsed in its tree-view window.
 */
using System;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Pdf
{
	internal class NotExpandedButSelected : ActionCheck
	{
		private IntPtr hwnd;
		private IntPtr hItem;

		public NotExpandedButSelected(IntPtr hwnd, IntPtr hItem)
		{
			this.hwnd  = hwnd;
			this.hItem = hItem;			
		}

		public override bool Check () 
		{
			// Both states are read on each call, since & does not short-circuit.
			return (!TreeViewLayer.IsItemExpanded(hwnd, hItem) & 
				    TreeViewLayer.IsItemSelected(hwnd, hItem) );
		}
	}
}
