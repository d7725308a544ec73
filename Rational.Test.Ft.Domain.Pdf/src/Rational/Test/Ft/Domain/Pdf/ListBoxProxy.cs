/*
 * Presents a Win32 list box, reached through its HWND, as a selectable test object. It turns Text,
 * Index, scroll Location and Name subitems into item indexes and screen rectangles, and turns
 * recorded click points back into subitem arguments. It also reports the item count, selected text
 * and list test data, and performs select, deselect, extend-select, scroll and drag actions. Most
 * geometry goes through GetSubitemRectangle, which can first scroll the item into view through
 * ListBoxChannelActions. A Text subitem is matched by its exact text plus a zero-based occurrence:
 * GetOccurrence computes that occurrence when recording, and GetSubitemIndex resolves it again on
 * playback.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;

using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;

using Point = System.Drawing.Point;
using Action = Rational.Test.Ft.Script.Action;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Summary description for GuiListBox.
	/// </summary>
	[SupportsAttribute(33)]
	public class ListBoxProxy : BaseProxy, Rational.Test.Ft.Object.Interfaces.ISelect
	{
		/// <summary>
		/// Select(int) writes to this log only when FtDebug.DEBUG is on and a click has failed,
		/// just before it falls back to setting the selection directly.
		/// </summary>
		private static FtDebug debug = new FtDebug("WinListBoxProxy");

		/// <summary>
		/// GetProperty and GetProperties handle this property name; its value is the item count, or
		/// null when the count query returns -1.
		/// </summary>
		public const string PROPERTY_ITEMCOUNT = ".itemCount";

		/// <summary>
		/// The list and selected keys are the cases switched on in GetTestData; the descriptions
		/// are what GetTestDataTypes offers alongside them.
		/// </summary>
		private const string TESTDATA_LIST = "list";
		private const string TESTDATA_LIST_DESCRIPTION = "List Elements";
		private const string TESTDATA_SELECTED = "selected";
		private const string TESTDATA_SELECTED_DESCRIPTION = "Selected List Elements";

		/// <summary>
		/// Construct a list box proxy
		/// </summary>
		/// <param name="domain">This test domain</param>
		/// <param name="channel">The channel actions run on</param>
		/// <param name="theTestObject">IGuiTestObject in this domain</param>
		public ListBoxProxy( 
			PdfTestDomainImplementation domain, 
			IChannel channel, 
			IWinControl theTestObject
			) : base( domain, channel, theTestObject )
		{

		}

		public override string GetTestObjectClassName()
		{
			return "SelectGuiSubitemTestObject";
		}

		/// <summary>
		/// Role of the object wrapped by this proxy
		/// </summary>
		/// <returns></returns>
		public override string GetRole()
		{
			return "List";
		}

		/// <summary>
		/// Get a more user friendly name.
		/// </summary>
		/// <returns>The Proxy name or ClassName</returns>
		public override string GetDescriptiveName()
		{
			// The name comes from the window class property, not from the item text or a caption.
			return ProxyUtilities.GetIdentifier( (string) GetProperty(PropertyNames.PROPERTY_CLASS), 128 );
		}
		
		public override object GetChildAtPoint(Point pt)
		{
			// Returns null for every point; list items are reached as subitems through GetSubitem,
			// not as child proxies.
			return null;
		}

		protected override object GetClickPoint(object screenPoint)
		{
			object result = screenPoint;
			// With no screen point given, the click goes to the centre of the control; a rectangle
			// (100,50,200,80) gives (200,90).
			if ( result == null )
			{
				Rectangle rt = theTestObject.Rectangle;
				result  = new Point( rt.X + rt.Width / 2, rt.Y + rt.Height / 2 );
			}	
			return result;
		}

		public override object GetSubitem(Subitem item)
		{
			object result = null;
            // Name subitems go to BaseProxy; every other kind goes through GetSubitemRectangle,
            // which scrolls the item into view and throws if it can't be found.
            if (item is Name)
            {
				result = base.GetSubitem(item);
				return result;
			}
			Rectangle rect = (Rectangle) GetSubitemRectangle(item, true);
			Point clickPoint = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

			// For a Location the centre point itself is the result, and ActionScroll clicks that
			// point to drive the scroll bar.
			if (item is Location)
			{
				return clickPoint;
			}

			// Don't count this client window, look for the child window
			GuiProxy window = (GuiProxy) GetChildAtPointInternal(clickPoint);
			GuiProxy lastWindow = null;
			// Descends through nested child windows under the centre point and keeps the deepest
			// one found.
			while (window != null )
			{
				lastWindow = window;
				window = (GuiProxy) window.GetChildAtPointInternal(clickPoint);
			}
			// If no child window lies under the point, null is returned rather than a proxy.
			if ( lastWindow == null )
				return null;

			// The wrapper remembers the subitem and names this list as its mappable parent.
			SubitemObjectProxy proxy = new SubitemObjectProxy(domain, channel, (IWinControl)lastWindow.GetObject());
			proxy.SetSubitem(item);
			proxy.SetMappableParent(this);
			
			return proxy;

		}
		/// <summary>
		/// Return the coordinates and extents of the specific subitem
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private object GetSubitemRectangle(Subitem item, bool makeVisible)
		{
			// Returns a boxed Rectangle in screen coordinates, which callers unbox. A Location
			// that is not a scroll location, a Text or Index that matches no item, or a failed
			// item-rectangle query all leave result null and end in SubitemNotFoundException. Any
			// other subitem kind raises UnsupportedSubitemException.
			IntPtr hWnd = theTestObject.HWND;
			object result = null;
			int iItem = -1;
			if (item is Location)
			{
				if (((Location)item).IsScrollLocation())
				{
					// Only the origin of the scroll-bar part is converted to screen coordinates;
					// its width and height are kept.
					Rectangle subRect = GetScrollBarSubitemRect(item);
					Point point = GetScreenPoint(new Point(subRect.X, subRect.Y));
					result = new Rectangle(point.X, point.Y, subRect.Width, subRect.Height);
				}
			}
			else if (item is Rational.Test.Ft.Script.Text)
			{
				iItem = GetSubitemIndex(item);
			}
			else if (item is Index)
			{
				iItem = GetSubitemIndex(item);
			}
			else
			{
				throw new UnsupportedSubitemException(item);
			}

			if (iItem >= 0)
			{
				// Drag and NClickDrag pass false for their second subitem, so its real position
				// can be checked against the control rectangle.
				if (makeVisible)
				{
					MakeItemVisible(hWnd, iItem);
				}
				Rectangle rect = Rectangle.Empty;
				// A return value of -1 means the item rectangle couldn't be read; result then
				// stays null and the method throws.
				if (ListBoxLayer.GetItemRectangle(hWnd, iItem, ref rect) != -1)
				{
					Point pt = new Point(0, 0);
					Rational.Test.Ft.Sys.Graphical.Point p = new Rational.Test.Ft.Sys.Graphical.Point();
					p.x = rect.X;
                    p.y = rect.Y;
                    // The item rectangle is in client coordinates, so only its top-left corner is
                    // mapped to the screen. If that mapping fails, the rectangle is placed at
                    // (0,0).
                    pt = Win32Layer.ClientToScreen(hWnd, ref p) ? 
                        new Point(p.x, p.y) : Point.Empty;
					result = new Rectangle(pt.X, pt.Y, rect.Width, rect.Height);
				}
			} 
			if (result == null)
			{
				throw new SubitemNotFoundException(item);
			}

			return result;
		}

		private void MakeItemVisible(IntPtr hWnd, int iItem)
		{
			// The item is scrolled only when its rectangle doesn't overlap the client rectangle at
			// all; a partly visible item is left where it is.
			Rectangle clientRect = GetClientRectangle();
			Rectangle itemRect = Rectangle.Empty;
			ListBoxLayer.GetItemRectangle(hWnd, iItem, ref itemRect);
			if (!clientRect.IntersectsWith(itemRect))
			{
				ListBoxChannelActions.MakeItemVisible(hWnd, iItem);
			}
		}

		/// <summary>
		/// Build the action arguments for a click at the specified screen point
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		protected override ArrayList GetActionArgs(Point point)
		{
			IntPtr hWnd = theTestObject.HWND;
			ArrayList actionArgs = new ArrayList();
			// A point on the scroll bar records a scroll-bar subitem, or no argument at all when
			// none matches.
			if ( IsPointWithinScrollBar(point) )
			{
				Subitem subitem = GetScrollbarSubitem(point);
				if (subitem != null)
				{
					actionArgs.Add(subitem);
				}
			}
			else
			{
				Point clientPt = new Point(0, 0);
				Rational.Test.Ft.Sys.Graphical.Point p = new Rational.Test.Ft.Sys.Graphical.Point();
				p.x = point.X;
                p.y = point.Y;
                // If ScreenToClient fails, client point (0,0) is used.
                clientPt = Win32Layer.ScreenToClient(hWnd, ref p) ? 
                    new Point(p.x, p.y) : Point.Empty;

				// test if clickpoint is in listbox item, or blank space in listbox here
				Int32 param = (clientPt.Y << 16) + clientPt.X;

				// The client point is packed with y in the high 16 bits and x in the low 16 bits,
				// so (10,35) becomes 35*65536+10 = 2293770. The reply carries the item index in
				// its low word and a flag in its high word: 0x00000003 selects item 3, while
				// 0x00010005 means the point is outside every item.
				int valueFromPoint = Win32Layer.LBItemFromPoint(hWnd, 0x1a9, 0, param);
				int itemIndex = valueFromPoint >> 16;
				if (itemIndex == 0 ) // 0 mean click is within the list item
				{
					itemIndex = valueFromPoint & 0xffff;
					string str = GetItemText(hWnd, itemIndex);
					actionArgs.Add(GetSubitemArg(hWnd, itemIndex, str));
				}
				else
				{
					// A click on blank space records the client-relative point instead of an item.
					actionArgs.Add(clientPt);
				}
			}
			return actionArgs;
		}

		private object GetSubitemArg(IntPtr hwndList, int itemIndex, string str)
		{
			object subItem;
			// An item with empty text can't be told apart by its text, so it is recorded by index;
			// any other item is recorded as text plus occurrence.
			if ( str.Equals(string.Empty) )
			{
				subItem = new Index(itemIndex);
			}
			else
			{
				subItem = new Text(str, GetOccurrence(hwndList, itemIndex, str));
			}
			return subItem;
		}

		/// <summary> 
		/// Determine the occurrence for the Text subitem
		/// </summary>
		/// <param name="hwndList"></param>
		/// <param name="itemIndex"></param>
		/// <param name="str"></param>
		/// <returns></returns>
		private int GetOccurrence(IntPtr hwndList, int itemIndex, string str)
		{
			// Counts the items before itemIndex whose text is exactly equal. For items
			// ["A","B","A","A"] and index 3 the result is 2, and GetSubitemIndex skips two earlier
			// matches to find the same item again.
			int count = 0;
			for (int i = 0; i < itemIndex; i++)
			{
				string s = GetItemText(hwndList, i);
				if ( str.Equals(s))
				{
					count +=1;
				}
			}
			return count;
		}

		/// <summary>
		/// Get the number of items in the listbox
		/// </summary>
		/// <returns></returns>
		private int GetItemCount()
		{
			IntPtr hWnd = theTestObject.HWND;
			// Callers treat a reply of -1 as a failed count and skip or nullify their result.
			return Win32Layer.SendMessage(hWnd, 0x18b, 0, 0);
		}

		/// <summary>
		/// Get the text of the specified item
		/// </summary>
		/// <param name="hWnd"></param>
		/// <param name="itemIndex"></param>
		/// <returns></returns>
		private String GetItemText(IntPtr hWnd, int itemIndex)
		{
			string strText = string.Empty;
			// The text length is asked for first. Only a positive length allocates a buffer of
			// length+1 and fetches the text, so zero or negative lengths give an empty string.
			int len = Win32Layer.SendMessage(hWnd, 0x18a, itemIndex, 0);
			if ( len > 0)
			{
				StringBuilder buffer =new StringBuilder(len + 1);
				len = Win32Layer.LBGetText(hWnd, 0x189, itemIndex, buffer);
				strText = buffer.ToString();
			}
			return strText;
		}

		public override object GetProperty(string propertyName)
		{
			IntPtr hWnd = theTestObject.HWND;
			object value = null;
			// The item count is left null when the query reports -1.
			if ( propertyName.Equals(PROPERTY_ITEMCOUNT ) )
			{
				int count = GetItemCount();
				if ( count != -1 )
				{
					value = count;
				}
			} 
			else if (	( propertyName.Equals( PropertyNames.PROPERTY_TEXT ) ) )
			{
				// Text is the text of the item under the current selection cursor, or null when
				// the reply is -1.
				int nSel = Win32Layer.SendMessage(hWnd, Win32Layer.LB_GETCURSEL, 0, 0); 
				if ( nSel != -1 )
				{
					value = GetItemText(hWnd, nSel);
				}
			}
			else
			{
			 value = base.GetProperty(propertyName);
			}

			return value;
		}


		/// <summary>
		/// Collect pre-defined properties and return them as name/value pairs
		/// in a table.  Platform specific.
		/// </summary>
		public override Hashtable GetProperties()
		{	
			// Hashtable.Add throws on a duplicate key, so the base table must not already contain
			// the item-count key.
			Hashtable table = base.GetProperties();
			table.Add(PROPERTY_ITEMCOUNT, GetProperty(PROPERTY_ITEMCOUNT));

			// Name and Text are swapped for this proxy's own values only when the base table
			// already contains them.
			if (table.Contains(PropertyNames.PROPERTY_NAME) )
			{
				table.Remove(PropertyNames.PROPERTY_NAME);
				table.Add(PropertyNames.PROPERTY_NAME, GetDescriptiveName());
			}
			if ( table.Contains(PropertyNames.PROPERTY_TEXT) )
			{
				table.Remove(PropertyNames.PROPERTY_TEXT);
				table.Add(PropertyNames.PROPERTY_TEXT, GetProperty(PropertyNames.PROPERTY_TEXT));
			}

			return table;
		}

		public override Point GetScreenPoint(Subitem subitem)
		{
			if (subitem is Name)
			{
				return base.GetScreenPoint(subitem);
			}
			// The item is scrolled into view before its centre is taken.
			Rectangle subRect = (Rectangle)GetSubitemRectangle(subitem, true);
			Point center = new Point( subRect.X + subRect.Width / 2, subRect.Y + subRect.Height / 2);
			return center;
		}

		public override Point GetScreenPoint(Subitem subitem, Point pt)
		{
			if (subitem is Name)
			{
				return base.GetScreenPoint(subitem, pt);
			}
			// pt is an offset from the item's top-left corner. With item (100,200,150,18), pt
			// (5,4) gives (105,204), while pt (5,30) gives (105,230), which lies outside the item,
			// so the centre (175,209) is used instead.
			Rectangle subRect = (Rectangle)GetSubitemRectangle(subitem, true);
			Point newPt = new Point( subRect.X + pt.X, subRect.Y + pt.Y );
			if (!subRect.Contains(newPt))
			{
				newPt = new Point(subRect.X + subRect.Width / 2, subRect.Y + subRect.Height / 2);
			}
			return newPt;
		}

		public override Rectangle GetScreenRectangle(Subitem subitem)
		{
			if (subitem is Name)
			{
				return base.GetScreenRectangle(subitem);
			}
			// Non-Name subitems are scrolled into view before their screen rectangle is returned.
			return (Rectangle) GetSubitemRectangle(subitem, true);
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable testDataTypes = new HashtableEx();
			testDataTypes.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
			testDataTypes.Add(TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION);
			return testDataTypes;
		}

		public override ITestData GetTestData(string testDataType)
		{
			IntPtr hWnd = theTestObject.HWND;
			ITestData testData = null;
			switch (testDataType)
			{
				case TESTDATA_LIST:
					// A maxRows of 0 means the list isn't capped.
					string[] list = GetItemList(TESTDATA_LIST, 0);
					testData = new TestDataList(new TestDataElementList(list));
						break;
				case TESTDATA_SELECTED:
					string[] selected = GetItemList(TESTDATA_SELECTED, 0);
					testData = new TestDataList(new TestDataElementList(selected));
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}

			return testData;
		}

		/**
		 * Return all the items in the ListBox.
		 * @param type testdata type.  can be list or selected items.
		 * @param maxRows maximum number of items that can be returned.  If 0 or less, maximum of rows limitation is ignored.
		 */
		private string[] GetItemList(string type, int maxRows)
		{
			IntPtr hWnd = theTestObject.HWND;

			string[] itemList = null;
			// The result stays null when the item count can't be read.
			int itemCount = GetItemCount();
			if (itemCount != -1)
			{
				if (type.Equals(TESTDATA_SELECTED))
				{
					// Only the LBS_MULTIPLESEL style is tested here; every other list box takes
					// the single-cursor branch below.
					if (ListBoxLayer.hasStyle(hWnd, Win32Layer.LBS_MULTIPLESEL))
					{
						int nSelection = Win32Layer.SendMessage(hWnd, Win32Layer.LB_GETSELCOUNT, 0, 0);
						// The array is sized to the selection count, capped by maxRows, and the
						// scan stops once it is full. With maxRows 1 and items 2, 5 and 7
						// selected, only item 2's text is returned. With no selection the result
						// stays null.
						nSelection = (maxRows > 0) ? Math.Min(maxRows, nSelection) : nSelection;
                        if (nSelection > 0)
                        {
                            itemList = new string[nSelection];
                            int n = 0;
                            for (int i = 0; i < itemCount; i++)
                            {
                                if (ListBoxLayer.IsItemSelected(hWnd, i))
                                {
                                    itemList[n++] = GetItemText(hWnd, i);
                                    nSelection = nSelection - 1;
                                    if (nSelection == 0) break;
                                }
                            }
                        }
					}
					else
					{
						//Single select.
						int selected = Win32Layer.SendMessage(hWnd, Win32Layer.LB_GETCURSEL, 0, 0);
						// This branch always returns exactly one entry, the text at the current
						// selection cursor.
						itemList = new string[1];
						itemList[0] = GetItemText(hWnd, selected);
					}
				}
				else
				{
					// Takes the first maxRows items, or every item when maxRows is 0 or less.
					itemList = new string[(maxRows > 0) ? Math.Min(maxRows, itemCount) : itemCount];
					for (int i = 0; i < itemList.Length; i++)
					{
						itemList[i] = GetItemText(hWnd, i);
					}
				}
			}
			return itemList;
		}

		/*
		 * Returns all the item indexes in the List Box.
		 */
		private int[]  GetItemListIndexes(string type, int maxRows)
		{
			IntPtr hWnd = theTestObject.HWND;

			int[] itemList = null;
			int itemCount = GetItemCount();
			// Follows the same rules as GetItemList but returns indexes. In the single-select
			// branch the one entry is the raw cursor reply, which GetDataDrivableCommand treats as
			// no selection when it is below zero.
			if (itemCount != -1)
			{
				if (type.Equals(TESTDATA_SELECTED))
				{
					if (ListBoxLayer.hasStyle(hWnd, Win32Layer.LBS_MULTIPLESEL))
					{
						int nSelection = Win32Layer.SendMessage(hWnd, Win32Layer.LB_GETSELCOUNT, 0, 0);
						nSelection = (maxRows > 0) ? Math.Min(maxRows, nSelection) : nSelection;
                        if (nSelection > 0)
                        {
                            itemList = new int[nSelection];
                            int n = 0;
                            for (int i = 0; i < itemCount; i++)
                            {
                                if (ListBoxLayer.IsItemSelected(hWnd, i))
                                {
                                    itemList[n++] = i;
                                    nSelection = nSelection - 1;
                                    if (nSelection == 0) break;
                                }
                            }
                        }
					}
					else
					{
						//Single select.
						int selected = Win32Layer.SendMessage(hWnd, Win32Layer.LB_GETCURSEL, 0, 0);
						itemList = new int[1];
						itemList[0] = selected;
					}
				}
				else
				{
					itemList = new int[(maxRows > 0) ? Math.Min(maxRows, itemCount) : itemCount];
					for (int i = 0; i < itemList.Length; i++)
					{
						itemList[i] = i;
					}
				}
			}
			return itemList;
		}

        public override void SetState(Action action, Subitem start, Subitem end)
        {
            IntPtr hWnd = theTestObject.HWND;

            object startPt = null;
            int startIndex = -1, endIndex = -1;

            // When a start subitem is given, GetSubitem scrolls it into view, or throws if it's
            // missing, before its index is resolved. A non-scroll action without a start uses the
            // control's centre point.
            if (start != null)
            {
                startPt = GetSubitem(start);
                startIndex = GetSubitemIndex(start);
            }
            else if (!action.IsScrollAction())
            {
                startPt = GetCenterPoint();
                startIndex = GetSubitemIndex((Point)startPt);
            }

            if (end != null)
            {
                // Called only to scroll the end item into view, or to throw if it's missing; the
                // returned object isn't used.
                GetSubitem(end);
                endIndex = GetSubitemIndex(end);
            }

            // Scroll actions are honoured only for a scroll bar that is visible; otherwise they
            // fall through to the remaining checks.
            bool hasHorzScrollbar = GetNCScrollBar(false).Visible;
            bool hasVertScrollbar = GetNCScrollBar(true).Visible;
            bool deselectAllOnceFlag = false;

            // Walks item indexes from start to end inclusive. With no end index it runs once. A
            // scroll action runs even when i is -1, but a non-scroll action with start index -1
            // does nothing and doesn't throw.
            for (int i = startIndex; i > -1 || action.IsScrollAction(); i++)
            {
                if (i > -1)
                {
                    MakeItemVisible(hWnd, i);
                }

                bool actionSucceeded = false;
                if (action.IsDeselect())
                {
                    actionSucceeded = ActionDeselect(hWnd, i);
                }
                else if (action.IsDeselectAll())
                {
                    actionSucceeded = ActionDeselectAll(hWnd);
                    deselectAllOnceFlag = true;
                }
                else if (action.IsExtendSelect())
                {
                    actionSucceeded = ActionExtendSelect(hWnd, i);
                }
                else if ((hasHorzScrollbar &&
                    (action.IsScrollLineLeft() || action.IsScrollPageLeft() ||
                    action.IsScrollPageRight() || action.IsScrollLineRight())) ||

                    (hasVertScrollbar &&
                    (action.IsScrollLineUp() || action.IsScrollPageUp() ||
                    action.IsScrollPageDown() || action.IsScrollLineDown())))
                {
                    actionSucceeded = ActionScroll(action);
                }
                else if (action.IsSelect())
                {
                    // Select clears the whole selection before it selects item i, on every pass.
                    if (ActionDeselectAll(hWnd))
                    {
                        actionSucceeded = ActionSelect(hWnd, i);
                    }
                }
                else
                {
                    throw new UnsupportedActionException(action);
                }
                if (!actionSucceeded)
                {
                    // Every action handler reports failure as false, and that is turned into this
                    // exception here.
                    throw new UnableToPerformActionException();
                }
                if ((endIndex == -1) || (i >= endIndex))
                {
                    break;
                }
                // Deselect-all clears everything in one pass, so the loop stops after it.
                if (deselectAllOnceFlag)
                {
                    break;
                }
            }
        }

		/**
		 * return text of list internalization utilities
		 */
		public string GetText()
		{
			// Items are joined with "\n"; if there are no items or the count fails, the result is
			// an empty string.
			string[] list = GetItemList(TESTDATA_LIST, 0);
			int n = (list != null) ? list.Length : 0;
			StringBuilder buffer = new StringBuilder();
			for (int i=0; i < n; i++)
			{
				if ( i != 0)
				{
					buffer.Append("\n");
				}
				buffer.Append(list[i]);
			}
			return buffer.ToString();
		}

		/**
		 * return text of selected items internalization utilities
		 */
		public string GetSelectedText()
		{
			string[] list = GetItemList(TESTDATA_SELECTED, 0);
			int n = ( list != null) ? list.Length : 0;
			// Unlike GetText, an empty result is returned as null, not as an empty string.
			if (n == 0) { return null;}
			StringBuilder buffer = new StringBuilder();
			for (int i=0; i < n; i++)
			{
				if ( i != 0)
				{
					buffer.Append("\n");
				}
				buffer.Append(list[i]);
			}
			return buffer.ToString();
		}

		#region Support the Action Methods

		private int GetSubitemIndex(Subitem item)
		{
			int result = -1;
			IntPtr hWnd = theTestObject.HWND;
			if (item is Text || item is Index)
			{
				if (item is Text)
				{
					// ItemText.GetIndex() is the occurrence number; for items ["A","B","A"], Text
					// "A" with occurrence 1 resolves to index 2.
					Text ItemText = (Text)item;
					int total = GetItemCount();
					int matched = 0;
					for (int i = 0; i < total; i++)
					{
						if (ItemText.GetText().Equals(GetItemText(hWnd, i)))
						{
							if (ItemText.GetIndex() == matched) 
							{
								result = i;
								break;
							}
							matched++;
						}
					}
				}
				else
				{
					// An Index is accepted only when it is below the item count; otherwise the
					// result stays -1.
					if (((Index)item).GetIndex() < GetItemCount())
					{
						result = ((Index)item).GetIndex();
					}
				} 
			}
			return result;
		}

		private int GetSubitemIndex(Point point)
		{
			int result = -1;
			IntPtr hWnd = theTestObject.HWND;

			Point clientPt = new Point(0, 0);
			Rational.Test.Ft.Sys.Graphical.Point p = new Rational.Test.Ft.Sys.Graphical.Point();
			p.x = point.X;
            p.y = point.Y;
            // The point is converted and packed the same way as in GetActionArgs. A nonzero high
            // word in the reply leaves -1, and a failed ScreenToClient uses client point (0,0).
            clientPt = Win32Layer.ScreenToClient(hWnd, ref p) ? 
                new Point(p.x, p.y) : Point.Empty;

			Int32 param = (clientPt.Y << 16) + clientPt.X;
			int valueFromPoint = Win32Layer.LBItemFromPoint(hWnd, 0x1a9, 0, param);
			int itemIndex = valueFromPoint >> 16;
			if (itemIndex == 0) // 0 mean click is within the list item
			{
				result = valueFromPoint & 0xffff;
			}
			return result;
		}
		
		private bool ActionDeselect(IntPtr hWnd, int iItem)
		{
			if ( ListBoxLayer.IsItemSelected(hWnd, iItem) )
			{
				ListBoxLayer.SelectItem(hWnd, iItem, false);
			}
			// Success is judged by reading the selection state again after the change.
			return !ListBoxLayer.IsItemSelected(hWnd, iItem);
		}

		private bool ActionDeselectAll(IntPtr hWnd)
		{
			// Passes index -1 to SelectItem and always reports success.
			ListBoxLayer.SelectItem(hWnd, -1, false);
			return true;
		}

		private bool ActionExtendSelect(IntPtr hWnd, int iItem)
		{
			// Extended selection needs the LBS_EXTENDEDSEL style; without it the action fails at
			// once.
			if ( !ListBoxLayer.hasStyle(hWnd, Win32Layer.LBS_EXTENDEDSEL) ) 
			{
				return false;
			}
			if ( !ListBoxLayer.IsItemSelected(hWnd, iItem) )
			{
				ListBoxLayer.SelectItem(hWnd, iItem, true);
			}
			return ListBoxLayer.IsItemSelected(hWnd, iItem);
		}

		private bool ActionScroll(Action action)
		{
			Location loc = null;
			if ( action.IsScrollLineUp() )
			{
				loc = new Location("SCROLL_UPBUTTON");
			}
			else if ( action.IsScrollPageUp() )
			{
				loc = new Location("SCROLL_UP");
			}
			else if ( action.IsScrollPageDown() )
			{
				loc = new Location("SCROLL_DOWN");
			}
			else if ( action.IsScrollLineDown() )
			{
                loc = new Location("SCROLL_DOWNBUTTON");
			}
			else if ( action.IsScrollLineLeft() )
			{
                loc = new Location("SCROLL_LEFTBUTTON");
			}
			else if ( action.IsScrollPageLeft() )
			{
                loc = new Location("SCROLL_LEFT");
			}
			else if ( action.IsScrollPageRight() )
			{
				loc = new Location("SCROLL_RIGHT");
			}
			else if ( action.IsScrollLineRight() )
			{
                loc = new Location("SCROLL_RIGHTBUTTON");
			}
			// GetSubitem returns the centre point of the named scroll-bar part, and a left click
			// there performs the scroll.
			object subitemObject = GetSubitem(loc);
			if (subitemObject is Point)
			{
				Click(MouseModifiers.Left(), (Point)subitemObject);
			}
			// Always returns true, so any failure surfaces only as an exception from Click.
			return true; // Let 'Click" throw exception when fail.
		}

		private bool ActionSelect(IntPtr hWnd, int iItem)
		{
			// The item is added only if it isn't selected already; success is confirmed by reading
			// the state again.
			if ( !ListBoxLayer.IsItemSelected(hWnd, iItem) )
			{
				ListBoxLayer.SelectItem(hWnd, iItem, true);
			}
			return ListBoxLayer.IsItemSelected(hWnd, iItem);
		}

		protected override void Drag(MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
		{
			IntPtr hWnd = theTestObject.HWND;
			Rectangle rc1 = new Rectangle();
			object c1 = null;
			Rectangle rc2 = new Rectangle();
			object c2 = null;
			// The first subitem is required and is scrolled into view; its centre is the default
			// start point.
			if (subitem1 != null)
			{
				rc1 = (Rectangle)GetSubitemRectangle(subitem1, true);
				c1 = new Point(rc1.X + rc1.Width / 2, rc1.Y + rc1.Height / 2);
			} 
			else 
			{
				throw new InvalidSubitemException("null");
			}
			c2 = c1;
			if (subitem2 != null)
			{
				// The second subitem isn't scrolled and must lie wholly inside the control's
				// screen rectangle; otherwise the drag is refused.
				rc2 = (Rectangle)GetSubitemRectangle(subitem2, false);
				if (!GetScreenRectangle().Contains(rc2))
				{
					throw new UnableToPerformActionException();
				}
				c2 = new Point(rc2.X + rc2.Width / 2, rc2.Y + rc2.Height / 2);
			}

			if (pt1 != null)
			{
				// pt1 and pt2 are offsets from their item's top-left corner, and an offset that
				// lands outside the item falls back to the centre. With no second subitem rc2
				// stays empty, so any pt2 fails Contains and the drag ends at the first item's
				// centre.
				pt1 = new Point(rc1.X + ((Point) pt1).X, rc1.Y + ((Point) pt1).Y);
				if (!rc1.Contains((Point) pt1))
				{
					pt1 = null;
				}
			}
			if (pt2 != null)
			{
				pt2 = new Point(rc2.X + ((Point) pt2).X, rc2.Y + ((Point) pt2).Y);
				if (!rc2.Contains((Point) pt2))
				{
					pt2 = null;
				}
			}
			Point p1 = (pt1 == null) ?  (Point) c1 : (Point) pt1;
			Point p2 = (pt2 == null) ?  (Point) c2 : (Point) pt2;
			// Do the actionfg using appropriate thread
			Screen.Get().Drag(modifiers, p1, p2);
		}

		protected override void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
		{
			IntPtr hWnd = theTestObject.HWND;
			Rectangle rc1 = new Rectangle();
			object c1 = null;
			Rectangle rc2 = new Rectangle();
			object c2 = null;
			if (subitem1 != null)
			{
				// Resolves start and end points by the same rules as Drag, and hands the click
				// count on to the screen drag.
				rc1 = (Rectangle)GetSubitemRectangle(subitem1, true);
				c1 = new Point(rc1.X + rc1.Width / 2, rc1.Y + rc1.Height / 2);
			} 
			else 
			{
				throw new InvalidSubitemException("null");
			}
			c2 = c1;
			if (subitem2 != null)
			{
				rc2 = (Rectangle)GetSubitemRectangle(subitem2, false);
				if (!GetScreenRectangle().Contains(rc2))
				{
					throw new UnableToPerformActionException();
				}
				c2 = new Point(rc2.X + rc2.Width / 2, rc2.Y + rc2.Height / 2);
			}

			if (pt1 != null)
			{
				pt1 = new Point(rc1.X + ((Point) pt1).X, rc1.Y + ((Point) pt1).Y);
				if (!rc1.Contains((Point) pt1))
				{
					pt1 = null;
				}
			}
			if (pt2 != null)
			{
				pt2 = new Point(rc2.X + ((Point) pt2).X, rc2.Y + ((Point) pt2).Y);
				if (!rc2.Contains((Point) pt2))
				{
					pt2 = null;
				}
			}
			Point p1 = (pt1 == null) ?  (Point) c1 : (Point) pt1;
			Point p2 = (pt2 == null) ?  (Point) c2 : (Point) pt2;
			// Do the actionfg using appropriate thread
			Screen.Get().NClickDrag(clickCount, modifiers, p1, p2);
		}

		#endregion Support the Action Methods

		#region Generate Datadriven script support

		public override MethodSpecification GetDataDrivableCommand()
		{
			IntPtr hWnd = theTestObject.HWND;
			// A command is produced only when the list has at least one item; otherwise the result
			// is null.
			int itemCount = GetItemCount();
			if (itemCount  > 0)
			{
				// Only the first selected index is needed, so maxRows is 1.
				int[] selectedIndexes = GetItemListIndexes(TESTDATA_SELECTED, 1);
				int itemIndex = (selectedIndexes == null) ? -1 : selectedIndexes[0];
				// The text of the selected item is used, or the first item's text when nothing is
				// selected.
				string itemString = (itemIndex >= 0) ? GetItemText(hWnd, itemIndex) : (itemCount >= 0) ? GetItemText(hWnd,0) : null;
				// When nothing is selected or the text is non-empty, the datapool reference holds
				// the text and the first GetMaxDatapoolItemCount items. A selected item with empty
				// text is referenced by its index instead.
				if ((itemIndex < 0) || ((itemString != null) && !itemString.Equals("")))
				{
					// let ftscript resolve the actual variable value
					return MethodSpecification.ProxyMethod(this, "Select",
						MethodSpecification.DatapoolRef(itemString, GetItemList(TESTDATA_LIST, ProxyUtilities.GetMaxDatapoolItemCount()))
						);
				}
				else
				{
					return MethodSpecification.ProxyMethod(this, "Select", MethodSpecification.DatapoolRef(itemIndex) );
				}
			}
			return null;
		}

		#endregion Generate Datadriven script support

		#region Rational.Test.Ft.Object.Interfaces

		public void 	Select(String item) 
		{
			IntPtr hWnd = theTestObject.HWND;
			// The name is resolved to an index first, and a name with no match throws before
			// anything is clicked.
			int iItem = GetSubitemIndex(new Text(item));
			if (iItem < 0) 
			{
				throw new SubitemNotFoundException(new Text(item));
			}
			Select(iItem);
		}	

		public void Select(int item) 
		{
			IntPtr hWnd = theTestObject.HWND;
			try
			{
				// Selection is tried as a real click on the item first. If the click raises
				// UnableToPerformActionException, the selection is set directly through
				// ActionSelect instead.
				Click(new Index(item));
			}
			catch (UnableToPerformActionException e)
			{
				if (FtDebug.DEBUG)
				{
					debug.Debug("Error Select item, {0}", e.Message);
				}
				ActionSelect(hWnd, item);
			}		

		}	

		#endregion Rational.Test.Ft.Object.Interfaces
	}
}
