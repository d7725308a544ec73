/*
 * Lets test scripts address the parts of a PowerBuilder tree view by overriding how subitem
 * rectangles are found. GetSubitemRectangle walks a List or Row path from the root, expanding each
 * node by a click on its plus/minus button or a double-click on its label, and scrolls each target
 * into view before reading its rectangle. Location subitems select a scroll-bar part, a plus/minus
 * button or a checkbox. Button rectangles are derived from the item's icon-and-text rectangle, the
 * tree's indent and the state-icon width, using tree-view messages sent to the window handle
 * cached at construction.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Script;

using Rational.Test.Ft.Util;

using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.PBWin32
{
	internal class PBTreeViewProxy : TreeViewProxy
	{
		/// <summary>
		/// Assumed width and height, in pixels, of an item's expand/collapse button;
		/// GetItemButtonRect builds a square of this size.
		/// </summary>
		public const int PLUS_MINUS_BTN_WIDTH = 16;

		/// <summary>
		/// Base of the Win32 tree-view message range; the three messages below are offsets from it.
		/// </summary>
		private const ushort TV_FIRST            = 0x1100;
		private const ushort TVM_GETINDENT       = (TV_FIRST + 6);
		private const ushort TVM_SETINDENT       = (TV_FIRST + 7);
		private const ushort TVM_GETIMAGELIST    = (TV_FIRST + 8);
		private const uint TVSIL_STATE			  = 2; 
		/// <summary>
		/// Bits 12 to 15 of an item's state hold its state-image index, so a nonzero masked value
		/// means the item shows a state icon.
		/// </summary>
		private const int TVIS_STATEIMAGEMASK	  = 0xF000;

		/// <summary>
		/// Set once in the constructor from the test object and used by the helpers that take no
		/// handle argument.
		/// </summary>
		private IntPtr HWND = IntPtr.Zero;

		public PBTreeViewProxy ( PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestControl )
			: base ( domain, channel, theTestControl ) {
			HWND = theTestObject.HWND;
		}

		
		/// <summary>
		/// The descriptive name is the window class name that PBUtils reads from the control's
		/// handle.
		/// </summary>
		public override String GetDescriptiveName() 
		{
			return PBUtils.PBNGetObjectClassName(theTestObject.HWND);
		}

		/// <summary>
		/// For the five listed locations GetNCScrollBar is called with true; any other location
		/// calls it with false.
		/// </summary>
		override protected Rectangle GetScrollBarSubitemRect( Subitem subitem )
		{
			bool bIsHorizontalBar = false;
			string location = ((Location) subitem).GetLocation();

			if (location.Equals("SCROLL_DOWN") || 
				location.Equals("SCROLL_UP") || 
				location.Equals("SCROLL_VERTICAL_ELEVATOR") ||
				location.Equals("SCROLL_DOWNBUTTON") ||
				location.Equals("SCROLL_UPBUTTON"))
			{
				bIsHorizontalBar = true;
			}
			
			NCScrollBar scrollBarElement = GetNCScrollBar(bIsHorizontalBar);
			
			// When that scroll bar is hidden, an empty rectangle is returned instead of asking the
			// base class.
			if( scrollBarElement.Visible == true )
				return base.GetScrollBarSubitemRect( subitem );
			else
				return Rectangle.Empty;
		}
		
		#region TreeView_GetIndent, TreeView_SetIndent, TreeView_GetImageList
		/// <summary>
		/// Returns the indent that the tree view reports; GetItemButtonRect uses it to offset the
		/// button left of the item text.
		/// </summary>
		private int TreeView_GetIndent(IntPtr hWndControl)
		{
			int rslt = Win32Layer.SendMessage(hWndControl, TVM_GETINDENT, 0, 0);
			return rslt;
		}

		private int TreeView_SetIndent(int indent)
		{
			int rslt = Win32Layer.SendMessage(HWND, TVM_SETINDENT, indent, 0);
			return rslt;
		}

		/// <summary>
		/// The message result is cast to a handle; zero means the tree has no image list of the
		/// requested kind.
		/// </summary>
		private static IntPtr TreeView_GetImageList(IntPtr hWndControl, uint flag)
		{
			int result = Win32Layer.SendMessage(hWndControl, TVM_GETIMAGELIST, (int)flag, 0);
			return (IntPtr)result;
		}
		#endregion

		/// <summary>
		/// Location subitems resolve only to scroll-bar parts here; other Location values throw
		/// UnsupportedSubitemException before the List and Row branch runs.
		/// </summary>
		override protected object GetSubitemRectangle( Subitem item )
		{
			object subObjRect = null;
			object btnRect = null;

			// A Row is accepted only when its inner subitem is a List, so both branches end with
			// the same path of subitems.
			if(item is Location)
			{
				if(((Location)item).IsScrollLocation())
					return GetScrollBarSubitemRect(item);
				throw new UnsupportedSubitemException( item );
			}
			else if (item is List || item is Row)
			{
				IntPtr hWnd = theTestObject.HWND;
				Subitem[] lstSubitems = null;
				IntPtr hItem;

				if (item is List) 
				{
					lstSubitems = ((List) item).GetSubitems();
				} 
				else 
				{
					Subitem row_Item = ((Row) item).GetSubitem();
					if (row_Item is List) {
						List rowObjList = (List) row_Item;
						lstSubitems = rowObjList.GetSubitems();
					} 
					else 
					{
						throw new UnsupportedSubitemException(row_Item);
					}
				}

				// Starting from a zero handle lets TreeViewLayer.GetSubitem resolve the first path
				// element among the root items.
				hItem = IntPtr.Zero;

				// Each step either moves hItem one level deeper or acts on the current item; a
				// Location in mid-path expands the item reached so far, and a Location at the end
				// picks its button or checkbox.
				for (int i = 0; i < lstSubitems.Length; i++) 
				{
					string strItemText = TreeViewLayer.GetItemText(hWnd, hItem);
					if (lstSubitems[i] is Location) 
					{
						// A trailing plus/minus or checkbox Location gives no rectangle when the
						// tree lacks buttons or checkboxes, which ends in
						// SubitemNotFoundException.
						if (i < (lstSubitems.Length - 1)) 
						{
							ExpandItem(hWnd, hItem);
						} 
						else 
						{
							MakeItemVisible(hWnd, hItem);
							Location location = (Location) lstSubitems[i];
							if (location.IsPlusMinus()) 
							{
								if (TreeViewLayer.HasButtons(hWnd)) 
								{
									btnRect = GetItemButtonRect(hWnd, hItem);
								}
							} 
							else if (location.IsCheckbox()) 
							{
								if (TreeViewLayer.HasCheckBoxes(hWnd)) 
								{
									btnRect = TreeViewLayer.GetItemStateIconRect(hWnd, hItem);
								}
							} 
							else 
							{
								throw new UnsupportedSubitemException(location);
							}
						}
					} 
					else 
					{
						// Resolves the next element among the children of the current item.
						hItem = TreeViewLayer.GetSubitem(hWnd, hItem, lstSubitems[i]);

						strItemText = TreeViewLayer.GetItemText(hWnd, hItem);

						// An element that cannot be resolved stops the walk with a zero handle, so
						// no rectangle is produced.
						if (hItem == IntPtr.Zero) 
						{
							break;
						}
						// The item is expanded here only when the next element is not a Location,
						// because a following Location does its own expansion through ExpandItem.
						if (i < (lstSubitems.Length - 1)) 
						{
							if (!(lstSubitems[i + 1] is Location)) 
							{
								TreeViewLayer.ExpandItem(hWnd, hItem);
							}
						} 
						else 
						{
							// A List path targets the icon-and-text area, while a Row path targets
							// the item's whole row rectangle.
							MakeItemVisible(hWnd, hItem);
							if (item is List) 
							{
								btnRect = GetItemIconAndTextRect(hWnd, hItem);
							} 
							else 
							{
								btnRect = GetItemRect(hWnd, hItem);
							}
						}
					}
				}
				// Converts edges to a Rectangle; left 10, top 20, right 110, bottom 36 gives a
				// Rectangle at 10,20 sized 100 by 16.
				if (hItem != IntPtr.Zero && btnRect is Rect) 
				{
					Rect rc = (Rect) btnRect;
					subObjRect = new Rectangle(rc.left, rc.top, (rc.right - rc.left), (rc.bottom - rc.top));
				}
			}
			else
			{
				throw new UnsupportedSubitemException( item );
			}			
			// Every branch that reaches here without a rectangle reports the subitem as not found.
			if( subObjRect == null )
				throw new SubitemNotFoundException( item );
			return subObjRect;
		}

		/// <summary>
		/// Non-root items in a tree with buttons get one click at the centre of their plus/minus
		/// button, but only when a hit test there lands on the item button; otherwise the item's
		/// label is double-clicked.
		/// </summary>
		private void ExpandItem(IntPtr hWnd, IntPtr hItem)
		{
			MakeItemVisible(hWnd, hItem);
			bool treeView_HasButtons = TreeViewLayer.HasButtons(hWnd);
			bool treeView_ItemIsRoot = TreeViewLayer.IsItemRoot(hWnd, hItem);

			// For a button rect with left 40, right 56, top 100 and bottom 116, the click point is
			// 48,108.
			if (!(treeView_ItemIsRoot) && treeView_HasButtons) 
			{
				object item_Button_Rect = GetItemButtonRect(hWnd, hItem);
				if (item_Button_Rect is Rect)
				{
					Rect rc = (Rect) item_Button_Rect;
					Point pt = new Point(rc.left + ((rc.right - rc.left) / 2), rc.top + ((rc.bottom - rc.top) / 2));

					TreeViewLayer.TVHITTESTINFO hti = new TreeViewLayer.TVHITTESTINFO();
					hti = (TreeViewLayer.TVHITTESTINFO)TreeViewLayer.HitTest(hWnd, pt);
					// The hit-test check keeps the click from landing elsewhere when the computed
					// button rectangle is off.
					if (hti.flags == (uint)TreeViewLayer.HitTestFlags.TVHT_ONITEMBUTTON) 
					{
						TreeViewChannelActions.ExpandItemClick(hWnd, hItem, 1, MouseModifiers.Left(), GetScreenPoint(pt));
						return;
					}
				}
			}

			// Fallback: a double-click at the centre of the icon-and-text area expands the item.
			object item_IconAndText_Rect = GetItemIconAndTextRect(hWnd, hItem);
			if (item_IconAndText_Rect is Rect)
			{
				Rect rc = (Rect) item_IconAndText_Rect;
				Point pt = new Point(rc.left + ((rc.right - rc.left) / 2), rc.top + ((rc.bottom - rc.top) / 2));

				WinProxy.debug.Debug("SubObject Rect: Left: {0}, Top: {1}, Right: {2}, Bottom: {3}", new object[] { rc.left, rc.top, rc.right, rc.bottom });
				WinProxy.debug.Debug("Point To Click on: {0}", new object[] { pt });

				TreeViewChannelActions.ExpandItemClick(hWnd, hItem, 2, MouseModifiers.Left(), GetScreenPoint(pt));
			}
		}

		/// <summary>
		/// Returns a boxed Point of 0,0 when the tree has no state image list, so callers then add
		/// no state-icon offset.
		/// </summary>
		private static object GetStateIconSize(IntPtr hWnd)
		{
			IntPtr imgList = TreeView_GetImageList(hWnd, TVSIL_STATE);
			Rational.Test.Ft.Sys.Graphical.Point iconSize;
			iconSize.x = 0;
			iconSize.y = 0;
			if (imgList != IntPtr.Zero)
			{
				CommonControlLayer.ImageList_GetIconSize(imgList, ref iconSize.x, ref iconSize.y);
			}
			return iconSize;
		}
		
		/// <summary>
		/// Offsets the rectangle by the window's top-left corner plus one pixel before drawing a
		/// dashed reversible frame, which drawing again at the same place erases.
		/// </summary>
		private void DrawRect(object obj, Color color)
		{
			Rect rc = (Rect)obj;
			Rect rcWindow = new Rect();
			Win32Layer.GetWindowRect(HWND, ref rcWindow);
			Rectangle boundingRect = new Rectangle(rcWindow.left + 1 + rc.left, rcWindow.top + 1 + rc.top, rc.right - rc.left, rc.bottom - rc.top);
			ControlPaint.DrawReversibleFrame(boundingRect, color, FrameStyle.Dashed);
		}
		
		/// <summary>
		/// With text left 60, indent 19 and a 16-pixel state icon, the button spans 25 to 41; its
		/// bottom matches the item's bottom and its top is 16 pixels above.
		/// </summary>
		private object GetItemButtonRect(IntPtr hWnd, IntPtr hItem)
		{
			object subItemRect = GetItemIconAndTextRect(hWnd, hItem);
			IntPtr hTreeViewImageList = TreeView_GetImageList(hWnd, TVSIL_STATE);
			object stateIconSize = GetStateIconSize(hWnd);
			int indentValue = TreeView_GetIndent(hWnd);
			Rational.Test.Ft.Sys.Graphical.Point sizeOfStateIcon = (Rational.Test.Ft.Sys.Graphical.Point) stateIconSize;
			int stateImageIndent = 0;
			// The state-icon width is subtracted only for items that actually show a state image.
			int stateImgIndex = PBUtils.TreeViewGetItemState(HWND, hItem);
		
			if( ( stateImgIndex & TVIS_STATEIMAGEMASK ) > 0 )
			{
				stateImageIndent = sizeOfStateIcon.x;
			}

			object ItemButtonRect_ = null;
			if (subItemRect is Rect && stateIconSize is Rational.Test.Ft.Sys.Graphical.Point)
			{
				Rect rcSubItem = (Rect)subItemRect;

				Rect rcItemButton = new Rect();

				rcItemButton.left = rcSubItem.left - (indentValue + stateImageIndent);
				rcItemButton.right = rcItemButton.left + PLUS_MINUS_BTN_WIDTH;
				rcItemButton.bottom = rcSubItem.bottom ;
				rcItemButton.top = rcItemButton.bottom - PLUS_MINUS_BTN_WIDTH;
				ItemButtonRect_ = rcItemButton;
			}
			if (ItemButtonRect_ != null)
			{
				Rect rect = (Rect)ItemButtonRect_;
				Rectangle boundingRect = new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
				// The computed button is scrolled into view before it is returned, so a following
				// click lands on a visible button.
				ScrollIntoView(boundingRect);
			}
			return ItemButtonRect_;
		}

		/// <summary>
		/// The rectangle is read again after ScrollIntoView because scrolling moves the item; null
		/// is returned when no rectangle could be read.
		/// </summary>
		private object GetItemIconAndTextRect(IntPtr hWnd, IntPtr hItem)
		{
			object rectItem = TreeViewLayer.GetItemIconAndTextRect(hWnd, hItem);
			if (rectItem != null)
			{
				Rect rc = (Rect) rectItem;
				Rectangle bounds = new Rectangle(rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);
				ScrollIntoView(bounds);
				rectItem = TreeViewLayer.GetItemIconAndTextRect(hWnd, hItem);
			}
			return rectItem;
		}

		/// <summary>
		/// Same read, scroll and reread sequence as GetItemIconAndTextRect, but for the item's
		/// whole row rectangle.
		/// </summary>
		private object GetItemRect(IntPtr hWnd, IntPtr hItem)
		{
			object rectItem = TreeViewLayer.GetItemRect(hWnd, hItem);
			if (rectItem != null)
			{
				Rect rc = (Rect) rectItem;
				Rectangle bounds = new Rectangle(rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top);
				ScrollIntoView(bounds);
				rectItem = TreeViewLayer.GetItemRect(hWnd, hItem);
			}
			return rectItem;
		}
	}
}
