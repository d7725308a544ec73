/*
 * Acts as a test-automation proxy for a Win32 list view, driven entirely through the control's
 * window handle from theTestObject. It resolves recorded subitems (row Text or Index, column
 * Header, Cell, a checkbox List or a scroll Location) to row and column indexes, then to
 * rectangles that are scrolled into view before use. GetActionArgs runs the reverse path: it
 * hit-tests a point and builds the subitem a script would record. Properties, test data (contents,
 * selected, checked) and SetState actions reuse the same row lookup. SetState calls
 * MakeItemVisible before acting on each row.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;

using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Object.Interfaces;

using Point = System.Drawing.Point;


namespace Rational.Test.Ft.Domain.Pdf
{	
	// -----------------------------------------------
	//						Proxy class
	
	[ Supports(SupportLevel.FOCUSED) ]
	public class ListViewProxy : BaseProxy, ISelect
	{
		// class properties
		private const int LVM_SCROLL = 0x1014;
		/// <summary>
		/// Property names answered by GetProperty and added to the table built by GetProperties.
		/// </summary>
		protected const string PROPERTY_ITEMCOUNT = ".itemCount";
		
		protected const string PROPERTY_CHECKBOXES = ".checkBoxes";
		
		protected const string PROPERTY_FULLROWSELECT = ".fullRowSelect";

		protected const string PROPERTY_MULTISELECT = ".multiSelect";

		// TestData types
		protected const string TESTDATA_LISTVIEW = "contents";
		/// <summary>
		/// Test data keys offered by GetTestDataTypes and built by GetTestData; each key is paired
		/// with the description that follows.
		/// </summary>
		protected const string TESTDATA_SELECTED = "selected";
		protected const string TESTDATA_CHECKED = "checked";
		protected const string TESTDATA_CONTENTS_DESCRIPTION = "ListView Contents";
		protected const string TESTDATA_SELECTED_DESCRIPTION = "Selected items";
		protected const string TESTDATA_CHECKED_DESCRIPTION = "Checked items";

		// list view styles and flags
		private const uint LVS_LIST = 0x0003;
		/// <summary>
		/// Win32 list view style bits and hit-test flags. LVSIL_STATE selects the state image list
		/// that holds the checkbox images.
		/// </summary>
		private const uint LVS_EDITLABELS = 0x0200;
		private const int LVSIL_STATE = 2;
		private const int LVHT_ONITEMICON = 0x0002;
		private const int LVHT_ONITEMLABEL = 0x0004;
		private const int LVHT_ONITEMSTATEICON = 0x0008;
		/// <summary>
		/// Combined mask 0x000E. A hit-test result counts as "on an item" only if it sets no bit
		/// outside this mask.
		/// </summary>
		private const int LVHT_ONITEM = LVHT_ONITEMICON | LVHT_ONITEMLABEL | LVHT_ONITEMSTATEICON;


		// ctor
		public ListViewProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}


		// BaseProxy interface methods
		public override 	String GetTestObjectClassName()		{	return "SelectGuiSubitemTestObject";	}
		/// <summary>
		/// Reports the control as a table, matching the row/column subitem model used throughout.
		/// </summary>
		public override 	String GetRole()					{	return "Table";	}


		// GuiProxy interface methods
		public override object GetChildAtPoint(Point pt)
		{
			// Child lookup applies only to lists with the edit-labels style; any other list view
			// always yields null.
			object obj = null;
			IntPtr hWnd = theTestObject.HWND;

			if (ListViewLayer.IsViewStyle(hWnd, LVS_EDITLABELS))
			{
				obj = base.GetChildAtPoint(pt);
				if (obj != null)
				{
					GuiProxy proxy = (GuiProxy)obj;
					// A cell proxy only counts as a child when it has its own child at the point,
					// such as an open label editor. An empty cell returns null.
					if ((BaseRoles)proxy.GetProperty(PropertyNames.PROPERTY_ROLE) == BaseRoles.CELL_ROLE)
					{
						object test = proxy.GetChildAtPoint(pt);
						if (test == null)
						{
							obj = null;
						}
					}
				}
			}

			return obj;
		}
		
		
		/// <summary>
		/// Maps a subitem to a rectangle. Text and Index mean rows, Header means a column (report
		/// view only), Cell means row and column, and List means the checkbox of a row. Scroll
		/// Locations use the scroll bar rectangle, and any other Location is rejected. A null
		/// result becomes SubitemNotFoundException, so callers never get null.
		/// </summary>
		protected override object GetSubitemRectangle(Subitem item)
		{
			object obj = null;
			IntPtr hWnd = theTestObject.HWND;

			if (item is Location)
			{
				if ( ((Location) item).IsScrollLocation() == true)
				{
					obj = GetScrollBarSubitemRect(item);
				}
				else
				{
					throw new UnsupportedSubitemException(item);
				}
			}
			else if (item is Text || item is Index)
			{
				obj = GetItemRectangle(hWnd, item);
			}
			else if (item is Header)
			{
				if (ListViewLayer.IsViewStyle(hWnd, ListViewLayer.LVS_REPORT))
				{
					obj = GetHeaderRectangle(hWnd, item);
				}
			}
			else if (item is Cell)
			{
				obj = GetCellRectangle(hWnd, item);
			}
			else if (item is List)
			{
				obj = GetStateImageRectangle(hWnd, item);
			}
			else
			{
				throw new UnsupportedSubitemException(item);
			}

			if (obj == null)
			{
				throw new SubitemNotFoundException(item);
			}
			else
			{
				if (!(item is Location))
				{
					// Scroll bar parts do not move with the content, so only item rectangles are
					// scrolled into view and shifted.
					obj = ScrollIntoView(hWnd, (Rectangle)obj);
				}
			}
			
			return obj;
		}


		/// <summary>
		/// Scrolls the list (LVM_SCROLL) so that the client rectangle lies in its client area, and
		/// returns where the rectangle then lies.
		/// </summary>
		private object ScrollIntoView(IntPtr hWnd, Rectangle rectangle)
		{
			Rect client = new Rect();
			Win32Layer.GetClientRect(hWnd, ref client);
			// Horizontal scroll amount, with the same rule used vertically. Client 0..200 and rect
			// 150..260 give min(60,150)=60, so the rect ends at 90..200. Rect -30..40 gives -30.
			// Rect 50..120 gives max(0,-80)=0, so no scroll. A wide rect 10..300 gives
			// min(100,10)=10, which aligns its left edge rather than its right.
			int dx = rectangle.Left < client.left ? rectangle.Left - client.left : Math.Max(0, Math.Min(rectangle.Right - client.right, rectangle.Left - client.left));
			int dy = rectangle.Top < client.top ? rectangle.Top - client.top : Math.Max(0, Math.Min(rectangle.Bottom - client.bottom, rectangle.Top - client.top));
			if (dx != 0 || dy != 0)
			{
				Win32Layer.SendMessage(hWnd, LVM_SCROLL, dx, dy);
				// The returned rectangle is shifted by the requested amount and is not measured
				// again after scrolling.
				rectangle.Offset(-dx, -dy);
			}
			return rectangle;
		}

		/// <summary>
		/// Resolves the row, scrolls it toward view, then asks the control for its part-0
		/// rectangle. Returns null when the row does not exist or the control rejects the request.
		/// </summary>
		private object GetItemRectangle(IntPtr hWnd, Subitem item)
		{
			object obj = null;
			int rowIndex = -1;

			// 1. get "Row" index
			if (item is Text)
			{
				rowIndex = GetRowIndex(hWnd, new Row((Text)item));
			}
			else if (item is Index)
			{
				rowIndex = GetRowIndex(hWnd, new Row(((Index)item).GetIndex()));
			}

			// 2. if item exist, calc rectangle
			if (rowIndex > -1)
			{
				// make item visible
				// if item is partially visible, then scroll it until item is at top
				MakeItemVisible(hWnd, rowIndex);
				
				// get row's rectangle
				Rectangle rect = Rectangle.Empty;
				if (ListViewLayer.GetItemRectangle(hWnd, rowIndex, 0, ref rect) != 0)
				{
					// In list view mode the rectangle width is rebuilt: the label text width, plus
					// the part-1 rectangle width, plus the checkbox image width when checkboxes
					// are on.
					if (ListViewLayer.IsViewStyle(hWnd, LVS_LIST))
					{
						// resize the row's width based on the column width
						int w = Win32Layer.LVMGetStringWidth(hWnd, Win32Layer.LVM_GETSTRINGWIDTHW, 0, GetItemText(hWnd, rowIndex, 0));
						rect.Width = w;
						Rectangle rect2 = Rectangle.Empty;
						if (ListViewLayer.GetItemRectangle(hWnd, rowIndex, 1, ref rect2) != 0)
						{
							rect.Width += rect2.Width;
						}

						// adjust for checkbox image
						if (ListViewLayer.IsViewStyleExtended(hWnd, ListViewLayer.LVS_EX_CHECKBOXES))
						{
							object point = ListViewLayer.GetImageIconSize(hWnd, LVSIL_STATE);
							if (point != null)
							{
								Rational.Test.Ft.Sys.Graphical.Point size = (Rational.Test.Ft.Sys.Graphical.Point)point;
								rect.Width += size.x;
							}
						}
					}

					obj = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
				}
			}
			
			return obj;
		}


		/// <summary>
		/// The item counts as visible when its rectangle touches the area from GetClientRectangle,
		/// which excludes header and scroll bars, or shares its top edge. Partial overlap is
		/// enough. Otherwise the channel action scrolls it.
		/// </summary>
		private void MakeItemVisible(IntPtr hWnd, int iItem)
		{
			// first check if item is visible
			Rectangle clientRect = GetClientRectangle();
			Rectangle itemRect = Rectangle.Empty;
			if (ListViewLayer.GetItemRectangle(hWnd, iItem, 0, ref itemRect) != 0)
			{
				if (clientRect.IntersectsWith(itemRect) || itemRect.Y == clientRect.Y)
				{
					return;
				}
			}

			// item not visible, make it visible
			ListViewChannelActions.MakeItemVisible(hWnd, iItem);
		}


		/// <summary>
		/// Accepts a Header wrapping Text or Index, or a bare Index, which GetCellRectangle uses.
		/// It returns the header item rectangle in report view only and null otherwise.
		/// </summary>
		private object GetHeaderRectangle(IntPtr hWnd, Subitem item)
		{
			object obj = null;
			int colIndex = -1;

			// 1. calc column index
			if (item is Header)
			{
				Header header = (Header)item;
				if (header.GetHeader() is Text)
				{
					Text headerText = (Text)header.GetHeader();
					string strCol = headerText.GetText();
					colIndex = GetColumnIndex(hWnd, new Column(strCol));
				}
				else if (header.GetHeader() is Index)
				{
					Index headerIndex = (Index)header.GetHeader();
					colIndex = GetColumnIndex(hWnd, new Column(headerIndex));
				}
			}
			else if (item is Index)
			{
				colIndex = GetColumnIndex(hWnd, new Column(((Index)item).GetIndex()));
			}

			// 2. if item exist, calc column's rectangle
			if (colIndex > -1)
			{
				// screen coord
				if (ListViewLayer.IsViewStyle(hWnd, ListViewLayer.LVS_REPORT))
				{
					IntPtr hHeader = (IntPtr)Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETHEADER, 0, 0);

					if (hHeader != IntPtr.Zero)
					{
						Rectangle rect = Rectangle.Empty;
						if (HeaderLayer.GetItemRectangle(hHeader, colIndex, ref rect) != 0)
						{
							obj = rect;
						}
					}
				}
			}

			return obj;
		}


		/// <summary>
		/// The cell's vertical extent comes from the subitem rectangle. Its left edge and width
		/// come from the column header. Returns null outside report view, because there is no
		/// header there.
		/// </summary>
		private object GetCellRectangle(IntPtr hWnd, Subitem item)
		{
			object obj = null;
			Cell cell = (Cell)item;

			// 1. get "Row" and "Column" index
			int rowIndex = GetRowIndex(hWnd, cell.GetRow());
			int colIndex = GetColumnIndex(hWnd, cell.GetColumn());

			// 2. if item exist, calc rectangle
			if (rowIndex > -1 && colIndex > -1)
			{
				// make item visible
				// if item is partially visible, then scroll it until item is at top
				MakeItemVisible(hWnd, rowIndex);

				// client coord
				Rectangle rect = Rectangle.Empty;
				if (ListViewLayer.GetSubItemRectangle(hWnd, rowIndex, colIndex, 0, ref rect) != 0)
				{
					// resize the cell's width based on the column width
					object header = GetHeaderRectangle(hWnd, new Index(colIndex));
					if (header != null)
					{
						Rectangle rect2 = (Rectangle)header;

						int w = Win32Layer.LVMGetStringWidth(hWnd, Win32Layer.LVM_GETSTRINGWIDTHW, 0, GetItemText(hWnd, rowIndex, colIndex));
						// The header width is cut to the text width when the text is narrower. A
						// 100-wide column with 40-wide text gives 40, then the part-1 width and
						// any checkbox width are added.
						rect2.Width = (w < rect2.Width) ? w : rect2.Width;
						Rectangle rect3 = Rectangle.Empty;
						if (ListViewLayer.GetSubItemRectangle(hWnd, rowIndex, colIndex, 1, ref rect3) != 0)
						{
							rect2.Width += rect3.Width;
						}

						// adjust for checkbox image
						if (ListViewLayer.IsViewStyleExtended(hWnd, ListViewLayer.LVS_EX_CHECKBOXES))
						{
							object point = ListViewLayer.GetImageIconSize(hWnd, LVSIL_STATE);
							if (point != null)
							{
								Rational.Test.Ft.Sys.Graphical.Point size = (Rational.Test.Ft.Sys.Graphical.Point)point;
								rect2.Width += size.x;
							}
						}

						obj = new Rectangle(rect2.X, rect.Y, rect2.Width, rect.Height);
					}
				}
			}
			
			return obj;
		}


		/// <summary>
		/// Expects exactly two parts: a row-like subitem, then the checkbox Location. The result
		/// keeps the row rectangle's top-left corner and takes the state image size.
		/// </summary>
		private object GetStateImageRectangle(IntPtr hWnd, Subitem item)
		{
			object obj = null;

			if (ListViewLayer.IsViewStyleExtended(hWnd, ListViewLayer.LVS_EX_CHECKBOXES))
			{
				object[] items = ((List)item).GetSubitems();
				if (items.Length == 2)
				{
					// at least 1st element should be Text/Index/Cell
					if (items[0] is Text || items[0] is Index || items[0] is Cell)
					{
						// and then a checkbox
						if (items[1] is Location && ((Location)items[1]).IsCheckbox())
						{
							// This call goes through the full dispatcher, so the row is already
							// scrolled into view. A missing row raises SubitemNotFoundException
							// here rather than returning null.
							object row = GetSubitemRectangle((Subitem)items[0]);

							if (row != null)
							{
								Rectangle rowRect = (Rectangle)row;
								object point = ListViewLayer.GetImageIconSize(hWnd, LVSIL_STATE);
								if (point != null)
								{
									Rational.Test.Ft.Sys.Graphical.Point size = (Rational.Test.Ft.Sys.Graphical.Point)point;
									rowRect.Width = size.x;
									rowRect.Height = size.y;
									obj = rowRect;
								}
							}
						}
					}
				}
			}

			return obj;
		}


		/// <summary>
		/// Gives a direct index for Index rows and searches by label for Header or Text rows.
		/// Key-value rows and other subitem kinds leave the text empty and so return -1. Any index
		/// at or past the item count also becomes -1.
		/// </summary>
		private int GetRowIndex(IntPtr hWnd, Row row)
		{
			int rowIndex = -1;
			Text text = new Text(String.Empty);

			if (row.IsHeader())
			{
				text = new Text(row.GetHeader());
			}
			else if (row.IsIndex())
			{
				rowIndex = row.GetIndex().GetIndex();
			}
			else if (!row.IsKeyValuePairs())
			{
				if (row.IsSubitem())
				{
					if (row.GetSubitem() is Text)
					{
						text = (Text)row.GetSubitem();
					}
				}
			}

			int rowCount = GetItemCount();

			// if text is not empty and row index unknown, find row from text
			if (!text.GetText().Equals(String.Empty))
			{
				int match = 0;
				// The Text's own index picks which duplicate label to match. For labels
				// "a","b","a", Text("a",1) skips row 0 (match 0), counts it, and returns row 2.
				for (int i = 0; i < rowCount; i++)
				{
					if (text.Equals(ListViewLayer.GetItemText(hWnd, i, 0)))
					{
						if (text.GetIndex() == match)
						{
							rowIndex = i;
							break;
						}
						match++;
					}
				}
			}

			if (rowIndex != -1)
			{
				// check if > count
				if (rowIndex >= rowCount)
				{
					rowIndex = -1;
				}
			}

			return rowIndex;
		}


		/// <summary>
		/// Works like GetRowIndex but over header columns. The text search runs only when a header
		/// control exists, and the count comes from that header.
		/// </summary>
		private int GetColumnIndex(IntPtr hWnd, Column col)
		{
			int colIndex = -1;
			Text text = new Text(String.Empty);

			if (col.IsHeader())
			{
				text = new Text(col.GetHeader());
			}
			else if (col.IsIndex())
			{
				colIndex = col.GetIndex().GetIndex();
			}
			else if (!col.IsKeyValuePairs())
			{
				if (col.IsSubitem())
				{
					if (col.GetSubitem() is Text)
					{
						text = (Text)col.GetSubitem();
					}
				}
			}
	
			IntPtr hHeader = (IntPtr)Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETHEADER, 0, 0);
			int colCount = Win32Layer.SendMessage(hHeader, Win32Layer.HDM_GETITEMCOUNT, 0, 0);

			// if text is not empty and column index unknown, find col from text
			if (!text.GetText().Equals(String.Empty) && hHeader != IntPtr.Zero)
			{
				int match = 0;
				int[] iCols = ListViewLayer.GetColumnOrder(hWnd, colCount);
				// Columns are scanned in on-screen order, so duplicate-name occurrences count left
				// to right. The underlying column index is returned, not the display position.
				for (int i = 0; i < colCount; i++)
				{
					if (text.Equals(ListViewLayer.GetColumnText(hWnd, iCols[i])))
					{
						if (text.GetIndex() == match)
						{
							colIndex = iCols[i];
							break;
						}
						match++;
					}
				}
			}

			if (colIndex != -1)
			{
				// check if > count
				if (colIndex >= colCount)
				{
					colIndex = -1;
				}
			}

			return colIndex;
		}


		/// <summary>
		/// Client area without the header row and visible scroll bars. A 300x200 client area with a
		/// 20-high header and a 17-wide vertical bar gives y=20, 283x180.
		/// </summary>
		public override Rectangle GetClientRectangle()
		{
			IntPtr hWnd = theTestObject.HWND;

			Rectangle clientRect = Rectangle.Empty;
			Rational.Test.Ft.Sys.Graphical.Rect rect = new Rational.Test.Ft.Sys.Graphical.Rect();
			if (Win32Layer.GetClientRect(hWnd, ref rect))
			{
				clientRect = new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
			}

			// if has headers
			if (ListViewLayer.IsViewStyle(hWnd, ListViewLayer.LVS_REPORT))
			{
				IntPtr hHeader = (IntPtr)Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETHEADER, 0, 0);
				if (hHeader != IntPtr.Zero)
				{
					Rectangle headerRect = Rectangle.Empty;
					if (HeaderLayer.GetItemRectangle(hHeader, 0, ref headerRect) != 0)
					{
						clientRect.Y += headerRect.Height;
						clientRect.Height -= headerRect.Height;
					}
				}
			}

			// if has VBar
			NCScrollBar VBar = base.GetNCScrollBar(true);
			if (VBar.Visible)
			{
				clientRect.Width = clientRect.Width - VBar.ScreenRect.Width;
			}

			// if has HBar
			NCScrollBar HBar = base.GetNCScrollBar(false);
			if (HBar.Visible)
			{
				clientRect.Height = clientRect.Height - HBar.ScreenRect.Height;
			}

			return clientRect;
		}

		/// <summary>
		/// Builds the recorded arguments for a screen point. The base call supplies the
		/// client-coordinate point at args[0], then the list is rebuilt. The first argument is a
		/// scroll Location, a row, Header, Cell or checkbox List subitem, or the raw client point
		/// when nothing matches.
		/// </summary>
		protected override ArrayList GetActionArgs(Point point)
		{
			IntPtr hWnd = theTestObject.HWND;
			ArrayList args = null;

			// For the window has scroll bar, the argument would be parameterizd with the scroll
			// action subitem (Location). i.e. <Location SCROLL_LEFTBUTTON>

			// convert back to client coord
			args = base.GetActionArgs(point);

			// original point
			Point pt = (Point)args[0];

			// re init for default behaviour.
			args = new System.Collections.ArrayList();

			// if point is within scrollbar region return subitem
			if (IsPointWithinScrollBar(point))
			{
				Subitem subitem = GetScrollbarSubitem(point);
				if (subitem != null)
				{
					args.Add(subitem);
				}
			}
			else //Body of the control
			{
				ListViewLayer.ListViewHitTestInfo lvHitTestInfo = new ListViewLayer.ListViewHitTestInfo();
				lvHitTestInfo.pt = pt;
				Win32Layer.LVMSubItemHitTest(hWnd, Win32Layer.LVM_SUBITEMHITTEST, 0, ref lvHitTestInfo);

				Subitem subitem = null;

				// row
				object row = null;
				object col = null;

				// get row
				if (lvHitTestInfo.item > -1 && (lvHitTestInfo.flags & LVHT_ONITEM) == lvHitTestInfo.flags)
				{
					string strRow = GetItemText(hWnd, lvHitTestInfo.item, 0);
					row = GetSubitemArg(hWnd, lvHitTestInfo.item, strRow, true);
				}


				// get col
				IntPtr hHeader = IntPtr.Zero;
				// Sets the column only in report view with a valid subitem. The header hit test
				// then decides the outcome: a point on a header item drops the row, giving a
				// Header. A body point with no row drops the column, falling back to the point.
				if (ListViewLayer.IsViewStyle(hWnd, ListViewLayer.LVS_REPORT) && lvHitTestInfo.subItem > -1)
				{
					hHeader = (IntPtr)Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETHEADER, 0, 0);
					if (hHeader != IntPtr.Zero)
					{
						string strCol = GetColumnText(hWnd, lvHitTestInfo.subItem);
						col = GetSubitemArg(hWnd, lvHitTestInfo.subItem, strCol, false);

						// if hit on header area, ignore row
						Rational.Test.Ft.Sys.Graphical.HeaderLayer.HeaderHitTestInfo hdHitTestInfo = new Rational.Test.Ft.Sys.Graphical.HeaderLayer.HeaderHitTestInfo();
						hdHitTestInfo.pt = pt;
						Win32Layer.HDMHitTest(hHeader, Win32Layer.HDM_HITTEST, 0, ref hdHitTestInfo);
						if (hdHitTestInfo.iItem > -1)
						{
							row = null;
						}
						else
						{
							// otherwise, ignore col
							if (row == null)
							{
								col = null;
							}
						}
					}
				}


				// Now, create the subitem Header/Cell... based on available info
				if (row != null && col == null)
				{
					subitem = (Subitem)row;
				}
				else if (row == null && col != null)
				{
					subitem = new Header((Subitem)col);
				}
				else if (row != null && col != null)
				{
					subitem = new Cell(new Row((Subitem)row), new Column((Subitem)col));
				}
				else
				{
					args.Add(pt);
				}

				// now, StateImage item found. To return "row" => Location, rather than HitTest.FLAG.
				if (row != null && lvHitTestInfo.flags == LVHT_ONITEMSTATEICON)
				{
					subitem = new List(subitem, Location.GetCheckbox());
				}

				// convert to Subitem if subitem can be determined
				if (subitem != null)
				{
					args.Add(subitem);
				}

				// also append the relative point, in case it fails
				if ((subitem != null && currentMethod != null && currentMethod.Equals("drag"))
					|| (ListViewLayer.IsViewStyle(hWnd, LVS_EDITLABELS) && lvHitTestInfo.subItem == 0 && row != null && lvHitTestInfo.flags != LVHT_ONITEMSTATEICON))
				{
					object obj = GetSubitemRectangle((Subitem)args[0]);
					if (obj != null)
					{
						Rectangle rec = (Rectangle)obj;
						args.Add(new Point(pt.X - rec.X, pt.Y - rec.Y));
					}
				}
			}

			return args;
		}


		// return Index/Text
		private object GetSubitemArg(IntPtr hWnd, int itemIndex, string str, bool bRow)
		{
			object obj = null;

			if (str.Equals(String.Empty))
			{
				Index index = new Index(itemIndex);
				obj = index;
			}
			else
			{
				Text text = new Text(str, GetOccurrence(hWnd, itemIndex, str, bRow));
				obj = text;
			}

			return obj;
		}


		// return occurrence num for the item
		private int GetOccurrence(IntPtr hWnd, int itemIndex, string str, bool bRow)
		{
			int occurrence = 0;

			// determine the occurrence of the item
			// i.e. if two rows exist with the same label, LV item with index 2
			// should have an Text of 'index' 1
			for (int i = 0; i < itemIndex; i++)
			{
				string strRowOrColText = String.Empty;
				if (bRow)
				{
					strRowOrColText = GetItemText(hWnd, i, 0);
				}
				else
				{
					strRowOrColText = GetColumnText(hWnd, i);
				}
				if (str.Equals(strRowOrColText))
				{
					occurrence++;
				}
			}

			return occurrence;
		}


		// return the item count of ListView
		private int GetItemCount()
		{
			IntPtr hWnd = theTestObject.HWND;

			// get itemCount
			int itemCount = 0;

			// determine how many items in list view
			itemCount = Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETITEMCOUNT, 0, 0);

			return itemCount;
		}


		// get item text of the ListView from the specified index
		private String GetItemText(IntPtr hWnd, int itemIndex, int subitemIndex)
		{
			String s = String.Empty;

			if (itemIndex > -1)
			{
				s = ListViewLayer.GetItemText(hWnd, itemIndex, subitemIndex);
			}

			return s;
		}


		private String GetColumnText(IntPtr hWnd, int subitemIndex)
		{
			String s = String.Empty;

			if (subitemIndex > -1)
			{
				s = ListViewLayer.GetColumnText(hWnd, subitemIndex);
			}

			return s;
		}


		// RProxy interface method, used to get the value of a property at the specified path
		public override object GetProperty(String propertyName)
		{			
			IntPtr hWnd = theTestObject.HWND;

			object result = null;
			if (propertyName.Equals(PROPERTY_ITEMCOUNT))
			{
				result = GetItemCount();
			}
			else if (propertyName.Equals(PROPERTY_CHECKBOXES))
			{
				result = ListViewLayer.IsViewStyleExtended(hWnd, ListViewLayer.LVS_EX_CHECKBOXES);
			}
			else if (propertyName.Equals(PROPERTY_FULLROWSELECT))
			{
				result = ListViewLayer.IsViewStyleExtended(hWnd, ListViewLayer.LVS_EX_FULLROWSELECT);
			}
			else if (propertyName.Equals(PROPERTY_MULTISELECT))
			{
				result = !(ListViewLayer.IsViewStyle(hWnd, ListViewLayer.LVS_SINGLESEL));
			}
			else
			{
				result = base.GetProperty(propertyName);
			}

			return result;
		}

		/// <summary>
		/// Hashtable.Add throws if the base table already holds any of these four keys.
		/// </summary>
		public override Hashtable GetProperties()
		{
			Hashtable result = base.GetProperties();

			result.Add(PROPERTY_ITEMCOUNT, GetProperty(PROPERTY_ITEMCOUNT));
			result.Add(PROPERTY_CHECKBOXES, GetProperty(PROPERTY_CHECKBOXES));
			result.Add(PROPERTY_FULLROWSELECT, GetProperty(PROPERTY_FULLROWSELECT));
			result.Add(PROPERTY_MULTISELECT, GetProperty(PROPERTY_MULTISELECT));

			return result;
		}
		

		/// <summary>
		/// The checked data type is offered only when the list shows checkboxes.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			IntPtr hWnd = theTestObject.HWND;

			Hashtable result = new HashtableEx();
			result.Add(TESTDATA_LISTVIEW,	TESTDATA_CONTENTS_DESCRIPTION);
			result.Add(TESTDATA_SELECTED,	TESTDATA_SELECTED_DESCRIPTION);

			if (ListViewLayer.IsViewStyleExtended(hWnd, ListViewLayer.LVS_EX_CHECKBOXES))
			{
				result.Add(TESTDATA_CHECKED,	TESTDATA_CHECKED_DESCRIPTION);
			}

			return result;
		}


		public override ITestData GetTestData(String testDataType)
		{
			ITestData result = null;
			switch (testDataType)
			{
				case TESTDATA_LISTVIEW:
					result = CreateTestData(TESTDATA_LISTVIEW, TESTDATA_CONTENTS_DESCRIPTION);
					break;
				case TESTDATA_SELECTED:
					result = CreateTestData(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
					break;
				case TESTDATA_CHECKED:
					result = CreateTestData(TESTDATA_CHECKED, TESTDATA_CHECKED_DESCRIPTION);
					break;
				default:
					result = base.GetTestData(testDataType);
					break;
			}
			return result;
		}


		/// <summary>
		/// Report view has columns, so it yields a table. Every other view yields a flat list of
		/// item labels.
		/// </summary>
		private ITestData CreateTestData(String type, String description)
		{
			IntPtr hWnd = theTestObject.HWND;

			if (ListViewLayer.IsViewStyle(hWnd, ListViewLayer.LVS_REPORT))
			{
				return CreateTestDataTable(type, description);
			}
			else
			{
				return CreateTestDataList(type, description);
			}
		}


		private ITestDataList CreateTestDataList(String type, String description)
		{
			String[] content = GetItemList(type, 0);

			return new Rational.Test.Ft.Vp.Impl.TestDataList(new TestDataElementList(content));
		}


		/// <summary>
		/// A maxRows of 0 means no limit. Selected and checked lists come back null when no item
		/// qualifies. Contents returns an array of first-column labels, empty if the list is empty.
		/// </summary>
		private String[] GetItemList(String type, int maxRows)
		{
			IntPtr hWnd = theTestObject.HWND;

			string[] list = null;

			int itemCount = GetItemCount();

			if (type.Equals(TESTDATA_SELECTED))
			{
				int selectedCount = Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETSELECTEDCOUNT, 0, 0);
				// The array is sized from the control's selected count. The scan stops once that
				// many selected items are found, so it need not walk the whole list.
				selectedCount = (maxRows > 0) ? Math.Min(maxRows, selectedCount) : selectedCount;
				if (selectedCount > 0)
				{
					list = new String[selectedCount];
					int n = 0;
					for (int i = 0; i < itemCount; i ++)
					{
						if (ListViewLayer.IsItemSelected(hWnd, i))
						{
							list[n++] = GetItemText(hWnd, i, 0);
							if (--selectedCount == 0)
							{
								break;
							}
						}
					}
				}
			}
			else if (type.Equals(TESTDATA_CHECKED))
			{
				ArrayList tempList = new ArrayList();
				for (int i = 0; i < itemCount; i ++)
				{
					if (ListViewLayer.IsItemChecked(hWnd, i))
					{
						tempList.Add(GetItemText(hWnd, i, 0));
						if (maxRows > 0 && tempList.Count >= maxRows)
						{
							break;
						}
					}
				}

				if (tempList.Count > 0)
				{
					list = new String[(maxRows > 0) ? Math.Min(maxRows, tempList.Count) : tempList.Count];
					for (int i = 0; i < list.Length; i ++)
					{
						list[i] = (String)tempList[i];
					}
				}
			}
			else
			{
				list = new String[(maxRows > 0) ? Math.Min(maxRows, itemCount) : itemCount];
				for (int i = 0; i < list.Length; i ++)
				{
					list[i] = GetItemText(hWnd, i, 0);
				}
			}

			return list;
		}


		/// <summary>
		/// Same scan as GetItemList, but it returns item indexes instead of labels, with the same
		/// null and maxRows rules.
		/// </summary>
		private int[] GetItemListIndexes(String type, int maxRows)
		{
			IntPtr hWnd = theTestObject.HWND;

			int[] list = null;

			int itemCount = GetItemCount();

			if (type.Equals(TESTDATA_SELECTED))
			{
				int selectedCount = Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETSELECTEDCOUNT, 0, 0);
				selectedCount = (maxRows > 0) ? Math.Min(maxRows, selectedCount) : selectedCount;
				if (selectedCount > 0)
				{
					list = new int[selectedCount];
					int n = 0;
					for (int i = 0; i < itemCount; i ++)
					{
						if (ListViewLayer.IsItemSelected(hWnd, i))
						{
							list[n++] = i;
							if (--selectedCount == 0)
							{
								break;
							}
						}
					}
				}
			}
			else if (type.Equals(TESTDATA_CHECKED))
			{
				ArrayList tempList = new ArrayList();
				for (int i = 0; i < itemCount; i ++)
				{
					if (ListViewLayer.IsItemChecked(hWnd, i))
					{
						tempList.Add(i);
						if (maxRows > 0 && tempList.Count >= maxRows)
						{
							break;
						}
					}
				}

				if (tempList.Count > 0)
				{
					list = new int[(maxRows > 0) ? Math.Min(maxRows, tempList.Count) : tempList.Count];
					for (int i = 0; i < list.Length; i ++)
					{
						list[i] = (int)tempList[i];
					}
				}
			}
			else
			{
				list = new int[(maxRows > 0) ? Math.Min(maxRows, itemCount) : itemCount];
				for (int i = 0; i < list.Length; i ++)
				{
					list[i] = i;
				}
			}

			return list;
		}


		/// <summary>
		/// Column headers are set in display order. Each record reads its cells through the same
		/// order map, so cells line up with the headers as seen on screen.
		/// </summary>
		private ITestDataTable CreateTestDataTable(String type, String description)
		{
			IntPtr hWnd = theTestObject.HWND;

			TestDataTable testDataTable = new TestDataTable("ListView Details", description, type);

			// get column info
			int colCount = -1;
			int[] iCols = new int[0];
			IntPtr hHeader = (IntPtr)Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETHEADER, 0, 0);
			if (hHeader != IntPtr.Zero)
			{
				colCount = Win32Layer.SendMessage(hHeader, Win32Layer.HDM_GETITEMCOUNT, 0, 0);
				iCols = new int[colCount];
				iCols = ListViewLayer.GetColumnOrder(hWnd, colCount);
				for (int i = 0; i < colCount; i ++)
				{
					testDataTable.SetColumnHeader(i, GetColumnText(hWnd, iCols[i]));
				}
			}
 
			// add records
			int itemCount = GetItemCount();
			// Selected rows are compared on the first column only, unless full-row select is on,
			// in which case all cells are compared.
			if (type.Equals(TESTDATA_SELECTED))
			{
				int selectedCount = Win32Layer.SendMessage(hWnd, Win32Layer.LVM_GETSELECTEDCOUNT, 0, 0);


				// Add the rows
				for (int i = 0; i < itemCount; i ++)
				{
					if (ListViewLayer.IsItemSelected(hWnd, i))
					{
						string[] record = new string[colCount];

						for (int j = 0; j < colCount; j ++)
						{
							record[j] = GetItemText(hWnd, i, iCols[j]);
						}
				
						testDataTable.Add(record);
				
						if (--selectedCount == 0)
						{
							break;
						}
					}
				}

				// Set the comparison/capture regions
				if (!ListViewLayer.IsViewStyleExtended(hWnd, ListViewLayer.LVS_EX_FULLROWSELECT))
				{
					// Only compare/capture the items (i.e. the first column)
					Rational.Test.Ft.Script.Column column = new Rational.Test.Ft.Script.Column(0);
					
					// Add the properties/verification region
					testDataTable.AddComparisonRegion(TestDataTableRegion.Column(column));
				}
				else
				{
					// Need to compare/capture all cells in each row
					testDataTable.AddComparisonRegion(TestDataTableRegion.AllCells());
					testDataTable.SetCompareBothByLeftRegions(true);
				}
				
				return testDataTable;
			}
			else if (type.Equals(TESTDATA_CHECKED))
			{
				for (int i = 0; i < itemCount; i ++)
				{
					if (ListViewLayer.IsItemChecked(hWnd, i))
					{
						string[] record = new string[colCount];

						for (int j = 0; j < colCount; j ++)
						{
							record[j] = GetItemText(hWnd, i, iCols[j]);
						}
				
						testDataTable.Add(record);
					}
				}

				// Need to compare/capture all cells in each row
				testDataTable.AddComparisonRegion(TestDataTableRegion.AllCells());
				testDataTable.SetCompareBothByLeftRegions(true);
				
				return testDataTable;
			}
			else
			{
				for (int i = 0; i < itemCount; i ++)
				{
					string[] record = new string[colCount];

					for (int j = 0; j < colCount; j ++)
					{
						record[j] = GetItemText(hWnd, i, iCols[j]);
					}
					
					testDataTable.Add(record);
				}
				
				// Need to compare/capture all cells in each row
				testDataTable.AddComparisonRegion(TestDataTableRegion.AllCells());
				testDataTable.SetCompareBothByLeftRegions(true);
				
				return testDataTable;
			}
		}


		/// <summary>
		/// Resolves start and end subitems to row indexes, then applies the action to each row from
		/// start to end inclusive. Without a start subitem the centre point is hit-tested instead;
		/// scroll actions skip that step. A start index of -1 with a non-scroll action runs nothing
		/// and throws nothing.
		/// </summary>
		public override void SetState(Rational.Test.Ft.Script.Action action, Subitem start, Subitem end)
		{
			IntPtr hWnd = theTestObject.HWND;

			// convert subitems
			object pt		= null;
			int rangeFrom	= -1;
			int rangeTo		= -1;

			// start
			if (start != null)
			{
				pt = GetScreenPoint(start);
				rangeFrom = GetSubitemIndex(start);
			}
			else
			{
				// scroll line left/right/up/down action dont require subitem
				if (!action.IsScrollAction())
				{
					pt = GetCenterPoint();
					rangeFrom = GetSubitemIndex((Point)pt);
				}
			}

			// end
			if (end != null)
			{
				GetScreenPoint(end);
				rangeTo = GetSubitemIndex(end);
			}


			// actions based on view type
			bool isCheckbox = ListViewLayer.IsViewStyleExtended(hWnd, ListViewLayer.LVS_EX_CHECKBOXES);
			bool hasHScroll = GetNCScrollBar(false).Visible;
			bool hasVScroll = GetNCScrollBar(true).Visible;

			bool skip = false;
			// Scroll actions run once with i=-1, then the rangeTo check ends the loop. Each pass
			// must report success or UnableToPerformActionException is raised.
			for (int i = rangeFrom; i > -1 || action.IsScrollAction(); ++i)
			{
				// make the index visible, BEFORE ANY ACTION
				if (i > -1)
				{
					MakeItemVisible(hWnd, i);
				}

				bool success = false;
				if (action.IsCheck())
				{
					if (isCheckbox)
					{
						success = ActionCheck(hWnd, i);
					}
				}
				else if (action.IsDeselect())
				{
					success = ActionDeselect(hWnd, i);
				}
				else if (action.IsDeselectAll())
				{
					success = ActionDeselectAll(hWnd);
					skip = true;
				}
				else if (action.IsExtendSelect())
				{
					success = ActionExtendSelect(hWnd, i);
				}
				else if ((action.IsScrollLineLeft() || action.IsScrollPageLeft() || action.IsScrollPageRight() || action.IsScrollLineRight()) && hasHScroll)
				{
					success = ActionScroll(action);
				}
				else if ((action.IsScrollLineUp() || action.IsScrollPageUp() || action.IsScrollPageDown() || action.IsScrollLineDown()) && hasVScroll)
				{
					success = ActionScroll(action);
				}
				else if (action.IsSelect())
				{
					// first deselect any already selected first. i.e. multi-select
					if (ActionDeselectAll(hWnd))
					{
						success = ActionSelect(hWnd, i);
					}
				}
				else if (action.IsUncheck())
				{
					if (isCheckbox)
					{
						success = ActionUncheck(hWnd, i);
					}
				}
				else
				{
					throw new UnsupportedActionException(action);
				}

				if (!success)
				{
					throw new UnableToPerformActionException();
				}

				// done if only 1 action
				if (rangeTo == -1 || i >= rangeTo)
				{
					break;
				}

				// stop if skip is required
				if (skip) return;
			}
		}


		/// <summary>
		/// Only Text, Index and Cell subitems map to a row, and a Cell uses its row part.
		/// Everything else gives -1.
		/// </summary>
		private int GetSubitemIndex(Subitem item)
		{
			int index = -1;

			IntPtr hWnd = theTestObject.HWND;

			// default subitems
			// Text or Index
			if (item is Text || item is Index)
			{
				if (item is Text)
				{
					Text text = (Text)item;
					index = GetRowIndex(hWnd, new Row(text));
				}
				else if (item is Index)
				{
					index = GetRowIndex(hWnd, new Row(((Index)item).GetIndex()));
				}
			}
				// Cell
			else if (item is Cell)
			{
				Cell cell = (Cell)item;
				Row row = cell.GetRow();
				index = GetRowIndex(hWnd, row);
			}

			return index;
		}


		/// <summary>
		/// Requires an exact single flag. A hit on the row's empty area, or one with combined
		/// flags, gives -1 rather than the item.
		/// </summary>
		private int GetSubitemIndex(Point clientPt)
		{
			int index = -1;

			IntPtr hWnd = theTestObject.HWND;

			// client coord
			ListViewLayer.ListViewHitTestInfo lvHitTestInfo = new ListViewLayer.ListViewHitTestInfo();
			lvHitTestInfo.pt = clientPt;
			Win32Layer.LVMSubItemHitTest(hWnd, Win32Layer.LVM_SUBITEMHITTEST, 0, ref lvHitTestInfo);

			// if pt on the rangeFrom pt is within the text region only, dont extend to the bounding rect of the item
			if (lvHitTestInfo.flags == LVHT_ONITEMICON ||
				lvHitTestInfo.flags == LVHT_ONITEMLABEL ||
				lvHitTestInfo.flags == LVHT_ONITEMSTATEICON)
			{
				index = lvHitTestInfo.item;
			}

			return index;
		}


		/// <summary>
		/// Sets the check mark only when needed, then reads it back, so success means the item
		/// really ended up checked.
		/// </summary>
		private bool ActionCheck(IntPtr hWnd, int iItem)
		{
			if (!ListViewLayer.IsItemChecked(hWnd, iItem))
			{
				ListViewLayer.CheckItem(hWnd, iItem, true);
			}

			return ListViewLayer.IsItemChecked(hWnd, iItem);
		}


		private bool ActionDeselect(IntPtr hWnd, int iItem)
		{
			if (ListViewLayer.IsItemSelected(hWnd, iItem))
			{
				ListViewLayer.SelectItem(hWnd, iItem, false);
			}

			return !ListViewLayer.IsItemSelected(hWnd, iItem);
		}


		/// <summary>
		/// Passes -1 as the item index to clear all items, and always reports success.
		/// </summary>
		private bool ActionDeselectAll(IntPtr hWnd)
		{
			ListViewLayer.SelectItem(hWnd, -1, false);

			return true;
		}


		private bool ActionExtendSelect(IntPtr hWnd, int iItem)
		{
			if (!ListViewLayer.IsItemSelected(hWnd, iItem))
			{
				ListViewLayer.SelectItem(hWnd, iItem, true);
			}

			return ListViewLayer.IsItemSelected(hWnd, iItem);
		}


		/// <summary>
		/// Turns the scroll action into the matching scroll bar Location and clicks the point it
		/// resolves to. Returns true even when no point is found.
		/// </summary>
		private bool ActionScroll(Rational.Test.Ft.Script.Action action)
		{
			Location loc = null;

			// determine the scroll bar
			if (action.IsScrollLineUp())
			{
				loc = new Location("SCROLL_UPBUTTON");
			}
			else if (action.IsScrollPageUp())
			{
				loc = new Location("SCROLL_UP");
			}
			else if (action.IsScrollPageDown())
			{
				loc = new Location("SCROLL_DOWN");
			}
			else if (action.IsScrollLineDown())
			{
				loc = new Location("SCROLL_DOWNBUTTON");
			}
			else if (action.IsScrollLineLeft())
			{
				loc = new Location("SCROLL_LEFTBUTTON");
			}
			else if (action.IsScrollPageLeft())
			{
				loc = new Location("SCROLL_LEFT");
			}
			else if (action.IsScrollPageRight())
			{
				loc = new Location("SCROLL_RIGHT");
			}
			else if (action.IsScrollLineRight())
			{
				loc = new Location("SCROLL_RIGHTBUTTON");
			}

			//Scroll the window by page (relative to the control's thumb position)
			object pt = GetSubitem(loc);
			if (pt is Point)
			{
				Click(MouseModifiers.Left(), (Point)pt);
			}
			
			return true;
		}


		private bool ActionSelect(IntPtr hWnd, int iItem)
		{
			if (!ListViewLayer.IsItemSelected(hWnd, iItem))
			{
				ListViewLayer.SelectItem(hWnd, iItem, true);
			}

			return ListViewLayer.IsItemSelected(hWnd, iItem);
		}


		private bool ActionUncheck(IntPtr hWnd, int iItem)
		{
			if (ListViewLayer.IsItemChecked(hWnd, iItem))
			{
				ListViewLayer.CheckItem(hWnd, iItem, false);
			}

			return !ListViewLayer.IsItemChecked(hWnd, iItem);
		}


		/// <summary>
		/// No data-driven command is offered for this control.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			IntPtr hWnd = theTestObject.HWND;

			return null;
		}


		#region ISelect Members
		/// <summary>
		/// Selects the specified item.
		/// </summary>
		/// <param name="item"></param>
		public void Select(string item)
		{
			// Finds the row by label, using the Text default occurrence, and throws
			// SubitemNotFoundException when no row matches.
			IntPtr hWnd = theTestObject.HWND;

			int rowIndex = GetRowIndex(hWnd, new Row(new Text(item)));
			if (rowIndex < 0)
			{
				throw new SubitemNotFoundException(new Text(item));
			}
			Select(rowIndex);
		}


		/// <summary>
		/// Selects an item with a specified index.
		/// </summary>
		/// <param name="item"></param>
		public void Select(int item)
		{
			// Clicks the row first. If the click cannot be performed, the row's selection state is
			// set directly, without clearing other selections, and that result is not checked.
			IntPtr hWnd = theTestObject.HWND;

			try
			{
				Click(new Index(item));
			}
			catch(UnableToPerformActionException e)
			{
				if (FtDebug.DEBUG) debug.Debug("Error Select item, {0}", e.Message); 

				// If select fails (i.e. with Row=0 Header=Value), then try
				// interrogating the LV control for the row
				ActionSelect(hWnd, item);
			}
		}

		/// <summary>
		/// Joins all first-column labels with newlines. An empty list gives an empty string.
		/// </summary>
		public string GetText()
		{
			string[] items = GetItemList(TESTDATA_LISTVIEW, 0);
			int count = (items != null) ? items.Length : 0;
		
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < count; i++)
			{
				if (i != 0) text.Append("\n");
				text.Append(items[i]);
			}

			return text.ToString();
		}


		/// <summary>
		/// Unlike GetText, returns null rather than an empty string when nothing is selected.
		/// </summary>
		public string GetSelectedText()
		{
			string[] items = GetItemList(TESTDATA_SELECTED, 0);
			int count = (items != null) ? items.Length : 0;
			if (count == 0)
			{
				return null;
			}
		
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < count; i++)
			{
				if (i != 0) text.Append("\n");
				text.Append(items[i]);
			}

			return text.ToString();
		}
		#endregion

		// FTDebug variables
		private static FtDebug debug = new FtDebug("WinListViewProxy");
	}
}
