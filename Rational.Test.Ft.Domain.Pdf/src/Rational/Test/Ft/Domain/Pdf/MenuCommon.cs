/*
 * Resolves menu items for test scripts and records clicks on them, through native Win32 menu
 * handles or, when no handle is available, through the accessibility tree. On playback, a List
 * path of Index or Text subitems is walked level by level: each entry is matched to a position,
 * every entry before the last is opened with a click, and the walk descends to the next submenu
 * handle or proxy. Recording goes the other way: GetActionArgs finds the item under a point,
 * GetPathToMenuItem climbs its ancestors to build the path, and the click and drag setters wrap
 * that path with click counts and modifiers. In most helpers a zero menu handle selects the
 * accessibility route, so they take both a handle and a proxy. Item texts are compared after the
 * ampersand mnemonic marker and any tab-separated accelerator are stripped.
 */
using System;
using System.Collections;
using System.Drawing;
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
	/// Each call picks its route from the menu handle: a zero handle sends lookups through
	/// accessibility children, and a non-zero one goes through MenuBarLayer.
	/// </summary>
	public class MenuCommon : MappableProxy
	{
		/// <summary>
		/// Test data type keys; GetTestData hands both to MenuChannelActions, and GetTestDataTypes
		/// pairs each with its description field.
		/// </summary>
		public const string TESTDATA_MENU = "menu";
		public const string TESTDATA_PROPERTIES = "extendedMenu";

		/// <summary>
		/// Description keys listed next to the type keys in GetTestDataTypes.
		/// </summary>
		protected string TESTDATA_MENU_DESCRIPTION = "pdfsupport.testdata.menu.description";
		protected string TESTDATA_PROPERTIES_DESCRIPTION = "pdfsupport.testdata.properties.description";

		public MenuCommon (PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}
		
		/// <summary>
		/// A Name is resolved by the base class; any other subitem is located as a rectangle and
		/// turned into its centre, e.g. a rectangle at (10,20) sized 40x16 gives (30,28).
		/// </summary>
		public override object GetSubitem (Subitem item)
		{
			object rect = null;
		
			if (item is Name)
			{
				return base.GetSubitem(item);
			}
			else
			{
				rect = GetSubitemRectangle(item);
			}

			if (rect is Rectangle)
			{
				Rectangle r = (Rectangle) rect;
				return new Point (r.X + r.Width/2, r.Y + r.Height/2);
			}
			throw new SubitemNotFoundException (item);
		}

		/// <summary>
		/// Walks a List path one level at a time and returns the screen rectangle of its last
		/// entry. GetMenuItemPosition gives each level's position and GetMenuItemRect its
		/// rectangle, and every entry but the last is opened with ExpandItem so that the next
		/// submenu exists before it is searched. A lone Location, or any entry that cannot be
		/// matched, leaves the result null and ends in SubitemNotFoundException; other subitem
		/// types are rejected as unsupported.
		/// </summary>
		protected object GetSubitemRectangle (Subitem item)
		{
            // In this class GetHWnd() and GetMenu both return zero, so unless an override supplies
            // handles, every level goes through accessibility.
            IntPtr hWnd = GetHWnd();
			object rect = null; // rectangle of subitem
			object rectangle = null; // rectangle of intermediate item

			if (!(item is Location))
			{
				if (item is List)
				{
					object[] items = ((List)item).GetSubitems();
					IntPtr hMenu = GetMenu(hWnd);
					// on the Windows platform, need to deal with the "System" popup menu
					// for toplevel menu windows, these have the role 'titlebar value
					// we will fetch the List of menuitems in two separate steps
					// from this function, as we cannot accurately call GetMenuItemCount using the standard api
					ProxyTestObject pto = GetDescriptiveName().Equals("System") ? FindSystemMenuProxy(this) : this;
					// For the System menu the window handle is cleared, and if its popup is not
					// visible the menu is clicked once so that its items exist before the walk.
					hWnd = GetDescriptiveName().Equals("System") ? IntPtr.Zero : hWnd;
					if (GetDescriptiveName().Equals("System") &&
						!((bool) pto.GetProperty(PropertyNames.PROPERTY_VISIBLE)))
					{
						NClick (1, MouseModifiers.Left(), null);
					}
					for (int index = 0 ; index < items.Length ; index++)
					{
						// Location entries inside the path are skipped and do not use up a menu
						// level.
						if (!(items[index] is Location))
						{
							int menuItemPos = GetMenuItemPosition (items[index], hWnd, hMenu, pto);
							WinProxy.debug.Debug ("menuItemPos = "+menuItemPos+", pto = "+pto+", hMenu = "+hMenu);
							// A negative position ends the walk with rect still null, which turns
							// into SubitemNotFoundException below.
							if (menuItemPos < 0)
							{
								// cannot match it
								WinProxy.debug.Debug ("No match");
								break;
							}
							WinProxy.debug.Debug ("Index = "+index+", hWnd = "+hWnd.ToString("X")+", hMenu= "+hMenu.ToString("X")+", menuItemPos = "+menuItemPos);
							
                            rectangle = GetMenuItemRect(hWnd, hMenu, menuItemPos, pto);
							WinProxy.debug.Debug ("GetSubitemRectangle - rectangle = "+rectangle);
							if (rectangle is Rectangle) // if the item has a rectangle, then open it
							{
								Rectangle rectScreen = (Rectangle) rectangle;
								WinProxy.debug.Debug ("GetSubitemRectangle - index = "+index+", items.Length = "+items.Length);
								// Entries before the last are opened and descended into, and only
								// the last entry's rectangle is returned: for File > Recent > Doc,
								// File and Recent are opened and Doc's rectangle is the result.
								if (index < items.Length-1)
								{
									ExpandItem (hWnd, hMenu, menuItemPos, pto, rectScreen);
									// The proxy is always advanced through accessibility (hMenu
									// passed as zero) before the handle is advanced, because
									// GetSubMenu with a zero handle takes the accessibility route.
									// A level with no proxy has none below it.
									pto = pto == null ? null : (ProxyTestObject) GetSubMenu (IntPtr.Zero, menuItemPos, pto);
									hMenu = (hMenu == IntPtr.Zero) ? IntPtr.Zero : (IntPtr) GetSubMenu (hMenu, menuItemPos, pto);
									// Below the top level no owner window is passed on, so submenu
									// rectangles are requested with a zero window handle.
									hWnd = IntPtr.Zero;
									WinProxy.debug.Debug ("index = "+index+", hWnd = "+hWnd.ToString("X")+", hMenu= "+hMenu.ToString("X"));
									// if we could not get a submenu, then break
									if ((hMenu == IntPtr.Zero) && (pto == null))
									{
										break;
									}
									else
									{
										WinProxy.debug.Debug ("menu item "+pto);
									}
								}
								else
								{
									rect = rectScreen;
								}
							}
						}
					}
				}
				else
				{
					throw new UnsupportedSubitemException (item);
				}
			}
			if (rect == null)
			{
				throw new SubitemNotFoundException (item);
			}
			return rect;
		}

		// expand the item if necessary.  
		private void ExpandItem (IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject proxy, Rectangle rectangle)
		{
			// Clicks the centre of the item's screen rectangle only when IsExpanded reports it
			// closed, so an item that is already open is not clicked again.
			if (!IsExpanded (hWnd, hMenu, menuItemPos, proxy))
			{
				Point clickPoint = new Point (rectangle.X+rectangle.Width/2, rectangle.Y+rectangle.Height/2);
				BaseChannelScreen.NClick (1, MouseModifiers.Left(), clickPoint, true);
			}
		}
		
        /// <summary>
        /// A zero handle uses the accessibility tree under parent; any other handle asks Win32
        /// about the item's submenu.
        /// </summary>
        public bool IsExpanded (IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parent)
		{
			if (hMenu == IntPtr.Zero)
			{
				return IsExpandedUsingAcc (hWnd, hMenu, menuItemPos, parent);
			}
			return IsExpandedUsingApi (hWnd, hMenu, menuItemPos);
		}

        /// <summary>
        /// Treats the item at menuItemPos as open when the first properly sized item of its submenu
        /// reports itself available, visible and not off screen, with its top-left corner inside
        /// the screen rectangle; in that case, and whenever that item is unavailable, the final
        /// answer is its IsReallyVisible. An item with no state value counts as open when its
        /// screen rectangle is non-empty. A null parent yields false.
        /// </summary>
        private bool IsExpandedUsingAcc (IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parent)
		{
			bool isExpanded = false;
			if (parent != null)
			{
				IWinControl[] children = ((IWinControl)parent.GetObject()).AccessibleChildren;
				IWinControl item = children[menuItemPos];
				try
				{
					IWinControl[] subChildren = item.AccessibleChildren;
					// An item without accessible children leaves the result false.
					if (subChildren != null)
					{
						// find the first non-off-screen item
						IWinControl child = GetFirstValidItem (subChildren);
						object stateValue = child.GetProperty (PropertyNames.PROPERTY_STATE);
						if (stateValue != null)
						{
							object position = child.GetProperty (PropertyNames.PROPERTY_SCREENRECT);
							Rectangle r = (position is Rectangle) ? (Rectangle) position : Rectangle.Empty;
							// Each flag must be clear on its own, so a state that holds only
							// STATE_SYSTEM_OFFSCREEN already makes the first test false.
							int state = (int) stateValue;
							isExpanded = ((state & (int) StateBit.STATE_SYSTEM_UNAVAILABLE) != (int) StateBit.STATE_SYSTEM_UNAVAILABLE)
							&& ((state & (int) StateBit.STATE_SYSTEM_INVISIBLE) != (int) StateBit.STATE_SYSTEM_INVISIBLE)
							&& ((state & (int) StateBit.STATE_SYSTEM_OFFSCREEN) != (int) StateBit.STATE_SYSTEM_OFFSCREEN)
							&& Screen.Get().GetScreenRectangle().Contains(r.X, r.Y);
							
							if (isExpanded || ((state & (int) StateBit.STATE_SYSTEM_UNAVAILABLE) == (int) StateBit.STATE_SYSTEM_UNAVAILABLE))
							{
								isExpanded = (!r.IsEmpty);
								isExpanded = child.IsReallyVisible;
							}
						}
						else
						{
							object position = child.GetProperty (PropertyNames.PROPERTY_SCREENRECT);
							Rectangle r = (position is Rectangle) ? (Rectangle) position : Rectangle.Empty;
							isExpanded = (!r.IsEmpty);
						}
					}
				}
				catch (System.Runtime.InteropServices.COMException ex)
				{
					// A COMException while reading the submenu counts as closed, so ExpandItem
					// will click the item.
					WinProxy.debug.Warning ("Exception from submenu of {0}.  It is most likely not initialized yet.", ex.Message);
					isExpanded = false;
				}
			}
			return isExpanded;
		}

		// for some reason accessibility sometimes returns an item with zero properties (and an empty name)
		// it seems to happen when a submenu is positioned behind other windows, so that only part of the menu
		// is visible.
		private IWinControl GetFirstValidItem (IWinControl[] items)
		{
			// Returns the first item whose screen rectangle has non-zero width and height and
			// falls back to the first item when none has one, so callers must pass a non-empty
			// array.
			IWinControl found = null;
			for (int i = 0 ; i < items.Length ; ++i)
			{
				object position = items[i].GetProperty (PropertyNames.PROPERTY_SCREENRECT);
				if (position != null)
				{
					Rectangle r = (Rectangle) position;
					if (!r.IsEmpty && r.Width != 0 && r.Height != 0)
					{
						found = items[i];
						break;
					}
				}
			}
			return found != null ? found : items[0];
		}

		// the Win32 API will specifically report that a submenu is closed if it is hidden behind
		// another window, regardless of whether it is "really" closed or not.
        private bool IsExpandedUsingApi (IntPtr hWnd, IntPtr hMenu, int menuItemPos)
		{
			// Reports open only when the item has a submenu handle, that submenu has at least one
			// item, and Win32 returns a rectangle for its first item.
			bool isExpanded = false;
			IntPtr hSubMenu = MenuBarLayer.GetSubMenu (hMenu, menuItemPos);
			if (hSubMenu != IntPtr.Zero)
			{
				int count = MenuBarLayer.GetMenuItemCount (hSubMenu);
				if (count > 0)
				{
					object position = MenuBarLayer.GetMenuItemRect (IntPtr.Zero, hSubMenu, 0);
					if (position is Rectangle)
					{
						isExpanded = true;
					}
				}
			}
			return isExpanded;
		}

        /// <summary>
        /// Returns a ProxyTestObject from the accessibility route when the handle is zero and a
        /// parent is given, and otherwise the boxed IntPtr from MenuBarLayer; callers cast
        /// according to which argument they passed, as GetSubitemRectangle does when it advances
        /// the proxy and then the handle.
        /// </summary>
        public object GetSubMenu (IntPtr hMenu, int menuItemPos, ProxyTestObject parent)
		{
			if (hMenu == IntPtr.Zero && parent != null)
			{
				return GetSubMenuUsingAcc (menuItemPos, parent);
			}
			return MenuBarLayer.GetSubMenu (hMenu, menuItemPos);
		}

        /// <summary>
        /// Descends from the item at menuItemPos to the proxy that holds its submenu's items. A
        /// menu item reporting zero children has no submenu and yields null; otherwise its
        /// accessible children are taken. If that leaves a single child that is not a menu item,
        /// that wrapper is entered, and if it is not a popup either, its first accessible child is
        /// used.
        /// </summary>
        private object GetSubMenuUsingAcc (int menuItemPos, ProxyTestObject parent)
		{
			IWinControl child = null;
			
			IWinControl[] children = ((IWinControl)parent.GetObject()).Children;
			// accessibility API has understanding of real children/parent
			child = children[menuItemPos];
			// a menu item holds its submenu as its children, so descend down
			if (child.Role.Equals(AccessibleRole.ROLE_SYSTEM_MENUITEM))
			{
				object childCount = child.GetProperty (PropertyNames.PROPERTY_CHILDCOUNT);
				// A missing child count is not treated as zero, so the item is still descended
				// into.
				if (childCount != null && (int) childCount == 0)
				{
					children = null;
					child = null;
				}
				else
				{
					children = child.AccessibleChildren;
				}
			}
			// for menubars, Accessibility API seems to consider the menu as the child, need to descend down into it
			if (children != null && children.Length == 1 &&
				!children[0].Role.Equals(AccessibleRole.ROLE_SYSTEM_MENUITEM))
			{
				child = children[0];
				if (!child.Role.Equals(AccessibleRole.ROLE_SYSTEM_MENUPOPUP))
				{
					object childCount = child.GetProperty (PropertyNames.PROPERTY_CHILDCOUNT);
					if (childCount != null && (int) childCount > 0)
					{
						IWinControl[] subChildren = child.AccessibleChildren;
						child = subChildren[0];
					}
				}
			}
			return child == null ? null : domain.GetProxy (child, channel);
		}

		/// <summary>
		/// A zero handle counts the proxy's Children, giving 0 when there are none, so that route
		/// needs a proxy; a non-zero handle asks Win32.
		/// </summary>
		public int GetMenuItemCount (IntPtr hMenu, ProxyTestObject proxy)
		{
			if (hMenu == IntPtr.Zero)
			{
				IWinControl[] children = ((IWinControl)proxy.GetObject()).Children;
				if (children != null)
				{
					return children.Length;
				}
				return 0;
			}
			return MenuBarLayer.GetMenuItemCount (hMenu);
		}

		/// <summary>
		/// Defaults to enabled. The Win32 check passes fByPosition through, while the accessibility
		/// route always reads the child at menuItemPos.
		/// </summary>
		public bool IsMenuItemEnabled(IntPtr hMenu, int menuItemPos, bool fByPosition, ProxyTestObject parent)
		{
			bool isEnabled = true;
			if (hMenu != IntPtr.Zero)
			{
				isEnabled = MenuBarLayer.IsMenuItemEnabled (hMenu, (uint) menuItemPos, fByPosition);
			}
			else
			{
				IWinControl[] children = ((IWinControl)parent.GetObject()).Children;
				isEnabled = children[menuItemPos].Enabled;
			}
			return isEnabled;
		}

		//Has to be called after all the windows have been located via GetSubMenu
        private int GetMenuItemPosition(object item, IntPtr hWnd, IntPtr hMenu, ProxyTestObject proxy)
		{
			// Resolves one path entry to a zero-based position, or -1 when it cannot be matched.
			// An Index at or beyond the item count becomes -1, e.g. Index 5 in a four-item menu.
			// Text is matched by the accessibility or Win32 route according to the handle, and any
			// other subitem type is unsupported.
			if (item is Index)
			{
				Index index = (Index) item;
				int i = index.GetIndex();			
				
				if (i >= GetMenuItemCount (hMenu, proxy))
				{
					i = -1;
				}
				return i;
			}
			else if (item is Text)
			{
				if (hMenu == IntPtr.Zero)
				{
					return GetMenuItemPositionUsingAcc (item, proxy);
				}
				else
				{
					return GetMenuItemPositionUsingApi (item, hWnd, hMenu, proxy);
				}
			}
			else
			{
				throw new UnsupportedSubitemException(item.ToString());
			}
		}
		
		/// <summary>
		/// Returns the position of the occurrence-th child whose stripped name equals the text, or
		/// -1. Example: children Open, Save, &amp;Open with Text("Open", 1) return 2, because the
		/// ampersand is removed before comparing and the first Open counts as occurrence 0.
		/// </summary>
		public int GetMenuItemPositionUsingAcc (object item, ProxyTestObject proxy)
		{
			Text text = (Text) item;
			int occurrence = 0;
			IWinControl[] children = ((IWinControl)proxy.GetObject()).Children;
			for (int i = 0 ; i < children.Length ; ++i)
			{
				if (text.GetText().Equals (GetItemText(children[i].GetUsableName())))
				{
					if (text.GetIndex() == occurrence)
					{
						return i;
					}
					occurrence++;
				}
			}
			return -1;
		}

        /// <summary>
        /// Same matching over Win32 item texts. An item whose Win32 text is empty falls back to the
        /// usable name of the proxy child at the same position, so the proxy's children must line
        /// up with the menu positions; without a proxy the item compares as an empty string.
        /// </summary>
        public int GetMenuItemPositionUsingApi(object item, IntPtr hWnd, IntPtr hMenu, ProxyTestObject proxy)
		{
			Text text = (Text) item;
			ProxyTestObject[] children = proxy == null ? null : proxy.GetChildren();

            int occurrence = 0;
            int iCount = MenuBarLayer.GetMenuItemCount(hMenu);
            for (int i = 0; i < iCount; i++)
			{
				object str = MenuBarLayer.GetMenuItemText (hMenu, (uint) i, true);
				if (str.Equals(string.Empty))
				{
					if (children != null)
					{
						str = ((IWinControl)children[i].GetObject()).GetUsableName();
					}
					else
					{
						str = null;
					}
				}
				if (text.GetText().Equals(GetItemText(str)))
				{
					if (text.GetIndex() == occurrence)
					{
						return i;
					}
					occurrence++;
				}
			}
			return -1;
		}

        /// <summary>
        /// A zero handle reads the accessibility Rectangle of the child at the position; otherwise
        /// Win32 answers, and callers use that result only when it is a Rectangle.
        /// </summary>
        public object GetMenuItemRect(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject proxy)
		{
			if (hMenu == IntPtr.Zero)
			{
				IWinControl[] children = ((IWinControl)proxy.GetObject()).Children;
				return children[menuItemPos].Rectangle;
			}
            return MenuBarLayer.GetMenuItemRect(hWnd, hMenu, (uint)menuItemPos);
		}

		/// <summary>
		/// Builds the recording arguments for a click at a screen point: a List path to the menu
		/// item there, a point relative to this object when no path applies, or null.
		/// </summary>
		protected override ArrayList GetActionArgs (Point point)
		{
			IntPtr hWnd = GetHWnd(point);
			WinProxy.debug.Debug ("GetActionArgs - hWnd = "+hWnd);
			ArrayList args = new ArrayList();
			IntPtr hMenu = GetMenu(hWnd);
			WinProxy.debug.Debug ("GetActionArgs - hMenu = "+hMenu);
			WinProxy.debug.Debug ("GetActionArgs - point = "+point);
			int menuItemPos = -1;
			// A menubar whose state value is exactly STATE_SYSTEM_MOVEABLE skips the Win32 hit
			// test and keeps position -1, which steers it to the accessibility branch below.
			if (!(this is MenubarProxy && (int) GetProperty (PropertyNames.PROPERTY_STATE) == (int) StateBit.STATE_SYSTEM_MOVEABLE))
			{
                menuItemPos = MenuBarLayer.MenuItemFromPoint (hWnd, hMenu, point);
			}
			WinProxy.debug.Debug ("GetActionArgs - menuItemPos = "+menuItemPos);
			ProxyTestObject proxy = (ProxyTestObject) GetChildAtPointInternal(point);
			// When no child proxy is at the point, the window's accessibility object is
			// hit-tested, and FindMenuItem narrows a popup found that way to the item under the
			// point.
			if (proxy == null)
			{
				WinProxy.debug.Debug ("GetActionArgs - Looking for proxy at point");
				IWinControl parent = AccessibilityObject.GetAccessibilityObject(hWnd);
				if (parent != null)
				{
					IWinControl child = parent.GetChildAtPoint (point);
					if (child != null)
					{
						proxy = domain.GetProxy(child, channel);
                        WinProxy.debug.Debug("GetActionArgs - Found proxy = " + proxy);
					}
				}
				proxy = FindMenuItem(proxy, point);
				WinProxy.debug.Debug ("GetActionArgs - Found menu item = "+proxy);
			}
			bool bMenuItem = false;
			// Separators count as items here, so clicks on them are also recorded with a path.
			if (proxy != null)
			{
				bMenuItem = ((int)proxy.GetProperty(PropertyNames.PROPERTY_ROLE) == AccessibleRole.ROLE_SYSTEM_MENUITEM);
				if (!bMenuItem)
				{
					bMenuItem = ((int)proxy.GetProperty(PropertyNames.PROPERTY_ROLE) == AccessibleRole.ROLE_SYSTEM_SEPARATOR);
				}
			}
			WinProxy.debug.Debug ("GetActionArgs - bMenuItem = "+bMenuItem);
			// The two routes must agree: a Win32 path needs both a menu handle and a hit position,
			// and an accessibility path needs neither. Any mix, or a point not on an item, gives
			// no path.
			if ((hMenu != IntPtr.Zero && menuItemPos > -1 && bMenuItem != false) ||
				(hMenu == IntPtr.Zero && menuItemPos == -1 && bMenuItem != false))
			{
				List list = GetPathToMenuItem (hMenu, menuItemPos, proxy);

				if (list.GetSubitemCount() != 0)
				{
					args.Add (list);		
					WinProxy.debug.Debug ("GetActionArgs - list = "+list);
				}
			}
			else
			{
				WinProxy.debug.Debug ("GetActionArgs - No args = ");
				args = null;
			}
			// Menubars with no path, and any object whose path came out empty, fall back to a
			// point relative to this object's screen rectangle, e.g. a click at (110,45) on an
			// object whose rectangle starts at (100,40) records (10,5). Other objects without a
			// path return null.
			if (((this is MenubarProxy) && args == null) || (args != null && args.Count == 0))
			{
				if (args == null)
				{
					args = new ArrayList();
				}
				Rectangle r = GetScreenRectangle();
				args.Add (new Point (point.X-r.Left, point.Y-r.Top));
			}
			return args;
		}

        /// <summary>
        /// Returns no menu handle in this class, so the walks here use accessibility unless an
        /// override supplies a handle.
        /// </summary>
        public virtual IntPtr GetMenu(IntPtr hWnd)
		{
			return IntPtr.Zero;
		}

		// Invalid for menus
        public virtual IntPtr GetHWnd()
		{
			return IntPtr.Zero;
		}

		//similar to GetWindowHandle, but searches the hierarchy
        public IntPtr GetHWnd(object obj)
		{
            // Finds the nearest window handle for null (this object), for a screen Point (the
            // window under it) or for a proxy. For null and proxies, a zero handle is followed up
            // through GetParent until a handle is found or the parents run out; any other argument
            // type returns zero.
            IntPtr hWnd = IntPtr.Zero;
			WinProxy parent = null;
			if (obj == null)
			{
				hWnd = theTestObject.HWND;
				if (hWnd == IntPtr.Zero)
				{
					parent = (WinProxy) GetParent();
				}
			}
			else if (obj is Point)
			{
				Point point = (Point) obj;
                Rational.Test.Ft.Sys.Graphical.Point api_point = new Rational.Test.Ft.Sys.Graphical.Point();
                api_point.x = point.X;
                api_point.y = point.Y;
                hWnd = Win32Layer.WindowFromPoint(api_point);
			}
			else if (obj is ProxyTestObject)
			{
				ProxyTestObject pto = (ProxyTestObject) obj;
                hWnd = ((IWinControl)pto.GetObject()).HWND;
				if (hWnd == IntPtr.Zero)
				{
					parent = (WinProxy) pto.GetParent();
				}
			}
			while (hWnd == IntPtr.Zero && parent != null)
			{
				hWnd = ((IWinControl)parent.GetObject()).HWND;
				if (hWnd == IntPtr.Zero)
				{
					parent = (WinProxy) parent.GetParent();
				}
			}
			return hWnd;
		}

		//hMenu indicates top level menu
        protected List GetPathToMenuItem(IntPtr hMenu, int menuItemPos, ProxyTestObject proxy)
		{
			// Collects the clicked item and then each MenuitemProxy ancestor, leaf first, and
			// reverses them at the end, so a click on Next under Edit > Find yields Edit, Find,
			// Next. The climb follows the accessible parent and falls back to the owner; it stops
			// at a MenubarProxy, at an owner that is a DescribedObjectReference, or when no parent
			// remains.
			List list = new List();
			list = AddSubitemToList (hMenu, menuItemPos, proxy, list);
			IWinControl parentControl;
			ProxyTestObject parent;
			while (proxy != null)
			{
				parentControl = ((IWinControl)proxy.GetObject()).AccessibleParent;
				parent = (parentControl != null) ? domain.GetProxy (parentControl, channel) : null;
				if (parent == null)
				{
					parent = proxy.GetOwner();
					if (parent != null && parent is DescribedObjectReference)
					{
						break;
					}
				}
				proxy = parent;
				if (proxy != null)
				{
					if (proxy is MenubarProxy)
					{
						break;
					}
					else if (proxy is MenuitemProxy)
					{
						// An ancestor's Win32 position is recovered by hit-testing its top-left
						// corner in the window found there, since the climb carries only proxies.
						Rectangle r = ((GuiProxy)proxy).GetScreenRectangle();
						Point pointInMenu = new Point(r.X, r.Y);
						IntPtr menuHWnd = GetHWnd(pointInMenu);
						hMenu = MenuBarLayer.GetMenu(menuHWnd);
                        menuItemPos = MenuBarLayer.MenuItemFromPoint (menuHWnd, hMenu, pointInMenu);

						list = AddSubitemToList (hMenu, menuItemPos, proxy, list);
					}
				}
			}

			// now reverse the order of subitems
			Subitem[] subitems = list.GetSubitems();
			list = new List();
			for (int i = subitems.Length-1 ; i > -1 ; i--)
			{
				list.Append (subitems[i]);
			}
			return list;
		}
		
		/// <summary>
		/// Appends one path entry for the item unless it should not be mapped. The name comes from
		/// the Win32 text when that is non-empty, else from the accessible name. A named item
		/// becomes a Text with its occurrence among earlier items of the same name, and an unnamed
		/// one becomes an Index at its position.
		/// </summary>
		private List AddSubitemToList(IntPtr hMenu, int menuItemPos, ProxyTestObject proxy, List list)
		{
			if (proxy.ShouldBeMapped())
			{
				string name = null;
				ProxyTestObject obj = null;
                object menuItemNameValue = MenuBarLayer.GetMenuItemText(hMenu, (uint)menuItemPos, true);
				if (menuItemNameValue is System.String && !menuItemNameValue.Equals(string.Empty))
				{
                    name = GetItemText(menuItemNameValue);
				}
				else if (proxy != null)
				{
					if (((AccessibilityObject) proxy.GetObject()).Name != null)
					{
						name = GetItemText(((IWinControl)proxy.GetObject()).GetUsableName());
					}
					// obj is set only on the accessibility route, which makes GetOccurrence count
					// the parent's child proxies instead of Win32 texts.
					obj = proxy;
					if (menuItemPos < 0 && proxy.GetParent() != null)
					{
						// An accessibility-only menu gives no Win32 position, so the item's place
						// among its parent's children stands in for it.
						ProxyTestObject[] siblings = proxy.GetParent().GetChildren();
						for (int i = 0 ; siblings != null && i < siblings.Length ; i++)
						{
							if (siblings[i].IsSameObject(proxy.GetObject()))
							{
								menuItemPos = i;
							}
						}
					}
				}
				if (name == null || name.Equals(String.Empty))
				{
					Index index = new Index (menuItemPos);
					list.Append (index);
				}
				else
				{
					Text text = new Text (name, GetOccurrence(hMenu, menuItemPos, name, obj));
					list.Append (text);
				}
			}
			return list;
		}

		/// <summary>
		/// Counts the earlier items, positions 0 to menuItemPos-1, whose stripped text equals str.
		/// Example: Open at position 4, with another Open at position 1, gives 1, so Text("Open",
		/// 1) addresses it. Texts come from Win32 when proxy is null and otherwise from the
		/// children of the proxy's parent.
		/// </summary>
		private int GetOccurrence (IntPtr hMenu, int menuItemPos, string str, ProxyTestObject proxy)
		{
			int occurrence = 0;
			ProxyTestObject[] children = null;
			if (proxy != null)
			{
				ProxyTestObject parent = proxy.GetParent();
				if (parent != null)
				{
					children = parent.GetChildren();
					GetMenuItemCount (hMenu, proxy);
				}
			}
			for (int i = 0 ; i < menuItemPos ; i++)
			{
				string strName = null;
				if (proxy == null)
				{
					object menuItemNameValue = MenuBarLayer.GetMenuItemText (hMenu, (uint) i, true);
					strName = GetItemText (menuItemNameValue);
				}
				else
				{
					strName = GetItemText (((IWinControl)children[i].GetObject()).GetUsableName());
				}
				if (str.Equals(strName))
				{
					occurrence++;
				}
			}
			return occurrence;
		}

		// if the point is not within a menu, but over a menu item, find it
		private ProxyTestObject FindMenuItem (ProxyTestObject pto, Point point)
		{
			// Only a popup is narrowed: it is replaced by the first child whose screen rectangle
			// contains the point, or by null when none does. Any other proxy, including null, is
			// returned unchanged.
			ProxyTestObject found = pto;
			if (found is MenupopupProxy)
			{
				ProxyTestObject[] children = found.GetChildren();
				found = null;
				for (int i = 0 ; i < children.Length ; ++i)
				{
					try
					{
						if (((GuiProxy)children[i]).GetScreenRectangle().Contains(point))
						{
							found = children[i];
							break;
						}
					}
					catch (Exception ex)
					{
						// A child that cannot report its rectangle is logged and skipped, and the
						// search goes on.
						WinProxy.debug.Debug ("Caught "+ex.ToString());
					}
				}
			}
			return found;
		}

		// Need to do several things to get around an Interop/COM quirk for system menu's in Windows.  
		// Descend into the first child until a popup menu is found.
		public ProxyTestObject FindSystemMenuProxy (ProxyTestObject pto)
		{
			// Follows the first accessible child downwards until a MenupopupProxy is reached; if
			// the descent yields null, the starting proxy is returned.
			ProxyTestObject found = pto;
			IWinControl parentControl = null;
			IWinControl[] children = null;
			while (found != null && !(found is MenupopupProxy))
			{
				parentControl = (IWinControl)found.GetObject();
				children = parentControl.AccessibleChildren;
				if (children != null)
				{
					found = domain.GetProxy (children[0], channel);
				}
			}
			return found != null ? found : pto;
		}
		
		//Public to enable debugging
		public string GetItemText(object obj)
		{
			// Normalises an item label for matching: null and non-strings become empty, the first
			// ampersand is removed, and everything from the tab onwards is cut. Example: &Open,
			// tab, Ctrl+O loses the ampersand, and the accelerator index 5 of the rest then keeps
			// the first four characters, Open.
			string itemText = string.Empty;
			if (obj != null && obj is string)
			{
				itemText = (String)obj;
				//Strip out Mnemonics and accelerators
				int mnemonicIndex = GetMnemonicIndex (itemText) ;
				// The index is one past the ampersand, so zero means none was found.
				if (mnemonicIndex > 0)
				{
					itemText = itemText.Remove(mnemonicIndex - 1, 1);
				}
				int accelIndex = GetAcceleratorIndex(itemText);
				if (accelIndex > 0)
				{
					itemText = itemText.Substring(0, accelIndex - 1);
				}
			}
			return itemText;
		}
		
		/// <summary>
		/// Returns the character after the first ampersand as an int, e.g. 'F' for "&amp;File",
		/// since GetMnemonicIndex already points one past the ampersand; an empty string or a
		/// non-string gives 0.
		/// </summary>
		public int GetMnemonic(object obj)
		{
			int mnemonic = 0;
			if (obj != null && obj is string)
			{
				String str = (String)obj;
				int index = GetMnemonicIndex (str) ;
				if (index > -1)
				{
					mnemonic = str[GetMnemonicIndex (str)];
				}
			}
			return mnemonic;
		}

		/// <summary>
		/// Returns the text after the first tab, e.g. Ctrl+O for Open, tab, Ctrl+O; strings without
		/// a tab and non-strings give an empty string.
		/// </summary>
		public string GetAccelerator(object obj)
		{
			string accel = string.Empty;
			if (obj != null && obj is string)
			{
				String str = (String)obj;
				int index = GetAcceleratorIndex(str);
				if (index > -1)
				{
					accel = str.Substring(index);
				}
			}
			return accel;
		}
		
		/// <summary>
		/// Returns one past the first ampersand: -1 for an empty string, 0 when there is no
		/// ampersand, 1 for "&amp;File".
		/// </summary>
		public int GetMnemonicIndex(string str)
		{
			int index = -1;
			if (!str.Equals(string.Empty))
			{
				index = str.IndexOf("&") + 1;
			}
			return index;
		}

		/// <summary>
		/// Returns one past the first tab, or -1 when the string is empty or has no tab; Open, tab,
		/// Ctrl+O gives 5.
		/// </summary>
		public int GetAcceleratorIndex(string str)
		{
			int index = -1;
			if (!str.Equals(string.Empty) && str.IndexOf("\t") > -1)
			{
				index = str.IndexOf("\t") + 1 ;
			}
			return index;
		}

		/// <summary>
		/// Name subitems go to the base class; others use GetSubitem, which already yields the
		/// centre Point or throws.
		/// </summary>
		public override Point GetScreenPoint (Subitem subitem)
		{
			object point = null;
			
			if (subitem is Name)
			{
				point = base.GetScreenPoint(subitem);
			}
			else
			{
				point = GetSubitem (subitem);
			}
			return (Point) point;
		}
		
		/// <summary>
		/// Treats pt as an offset from the item's top-left corner and falls back to the centre when
		/// the result lies outside the item. Example: for an item at (100,50) sized 80x20, pt (5,5)
		/// gives (105,55), while pt (200,5) gives (300,55), which is outside, so (140,60) is used.
		/// </summary>
		public override Point GetScreenPoint (Subitem subitem, Point pt)
		{
			//If the subitem is not a name, GetScreenPoint was already called with
			//only subitem info and we dont need
			//to check whether it is within the point, call directly GetScreenPoint with point
			Point retPoint = new Point();
			if (subitem is Name)
			{
				retPoint = base.GetScreenPoint(subitem, pt);
			}
			else
			{
				Rectangle rect = (Rectangle) GetSubitemRectangle(subitem);
				retPoint = new Point (rect.Left + pt.X, rect.Top + pt.Y);
				if (!rect.Contains (retPoint))
				{
					retPoint = new Point (rect.X+rect.Width/2, rect.Y+rect.Height/2);
				}
			}
			return retPoint;
		}

		/// <summary>
		/// GetSubitemRectangle throws SubitemNotFoundException itself when nothing is found; the
		/// type check here guards the cast.
		/// </summary>
		public override Rectangle GetScreenRectangle (Subitem subitem)
		{
			object rect = GetSubitemRectangle(subitem);
			if (rect is Rectangle)
			{
				return (Rectangle) rect;
			}
			throw new SubitemNotFoundException (subitem);
		}

		//If there is no action required, user expects the click to happen in the top menu
		//So if screenpoint = null, get the upper -left corner of the menu as screenpoint
		protected override object GetClickPoint(object screenPoint)
		{
			// A null screen point is replaced by the centre of the parent's screen rectangle, e.g.
			// a parent at (0,0) sized 300x20 gives (150,10); this needs a parent that is a
			// GuiProxy.
			object retPt = screenPoint;
			if (screenPoint == null)
			{
				ProxyTestObject parent = GetParent();
				Rectangle parentRect = ((GuiProxy)parent).GetScreenRectangle();
				retPt = new Point(parentRect.X + (parentRect.Width/2), 
					parentRect.Y + (parentRect.Height/2));
			}
			return retPt;
		}

		// MenuItem.drag() inside the menubar could be the complete drag operation, 
		// or could consist of several actions and tell inside which menu the drag starts and ends 
		protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
		{               
			// Records a menu drag when one end lies in this object and the other on a menu item in
			// a different window, and one end's item opens the submenu under the other end. The
			// arguments are then the two paths from GetActionArgs, preceded by a MouseModifiers
			// unless modifiers is 0 or 1. If the first test passes but the submenu test fails the
			// result is null; if the first test fails, the base class records the drag.
			ArrayList args = null;

			// Since we call GetHWnd(null), this menu will return the hWnd of the parent object (like a Canvas)
			IntPtr hWndMenubar = GetHWnd(null);
							    
			IntPtr hWndFirst = GetHWnd(firstPoint);
			IntPtr hMenuFirst = MenuBarLayer.GetMenu(hWndFirst);
            int menuItemPosFirst = MenuBarLayer.MenuItemFromPoint(hWndFirst, hMenuFirst, firstPoint);

			IntPtr hWndNth = GetHWnd(nthPoint);
			IntPtr hMenuNth = MenuBarLayer.GetMenu(hWndNth);
            int menuItemPosNth = MenuBarLayer.MenuItemFromPoint(hWndNth, hMenuNth, nthPoint);
			
			if ((IsPointInObject(firstPoint) && (hWndMenubar != hWndNth) && menuItemPosNth >= 0) ||
				(IsPointInObject(nthPoint) && (hWndMenubar != hWndFirst) && menuItemPosFirst >= 0))
			{
			    if ( IsSubmenu(firstPoint, hMenuNth) || IsSubmenu(nthPoint, hMenuFirst) )
			    {   
					currentMethod = "drag";
					args = new ArrayList();
					args.AddRange (GetActionArgs (firstPoint));
					args.AddRange (GetActionArgs (nthPoint));
					if ((modifiers != 0) && (modifiers != 1))
					{
						args.Insert (0, new MouseModifiers(modifiers));
					}
				}
			}
			else
			{
				args = base.SetDrag(action, modifiers, firstPoint, nthPoint);
			}
			return args;
		}

		/// <summary>
		/// True when the item under point opens the menu whose handle is hSubmenu; the item is
		/// found by hit-testing the window and menu at that point.
		/// </summary>
		private bool IsSubmenu (Point point, IntPtr hSubmenu)
		{
			IntPtr hWnd = GetHWnd(point);
			IntPtr hMenu = MenuBarLayer.GetMenu(hWnd);
            int menuItemPos = MenuBarLayer.MenuItemFromPoint(hWnd, hMenu, point);
			return MenuBarLayer.GetSubMenu (hMenu, menuItemPos) == hSubmenu;
		}
        /// <summary>
        /// True when the child at menuItemPos in Children reports a non-zero child count.
        /// </summary>
        public bool HasSubMenu(int menuItemPos, ProxyTestObject parent)
		{
			IWinControl[] children = ((IWinControl)parent.GetObject()).Children;
			IWinControl child = children[menuItemPos];
			return ((int) child.GetProperty(PropertyNames.PROPERTY_CHILDCOUNT) != 0);
		}
				
		/// <summary>
		/// Plain clicks are always recorded here; drags go through the same two tests as SetDrag
		/// and otherwise fall to the base class. The list ends up as click count, MouseModifiers
		/// and the first point's path, followed by the second point's path for a drag or, for a
		/// click, the first point's offset inside its Win32 item rectangle.
		/// </summary>
		protected override ArrayList SetMultiClickAction(IMouseActionInfo action, int clicks, int modifiers, bool isDrag, Point firstPoint, Point nthPoint)
		{
			ArrayList args = null;

			// Since we call GetHWnd(null), this menu will return the hWnd of the parent object (like a Canvas)
			IntPtr hWndMenubar = GetHWnd(null);
							    
			IntPtr hWndFirst = GetHWnd(firstPoint);
			IntPtr hMenuFirst = MenuBarLayer.GetMenu(hWndFirst);
            int menuItemPosFirst = MenuBarLayer.MenuItemFromPoint(hWndFirst, hMenuFirst, firstPoint);

			IntPtr hWndNth = GetHWnd(nthPoint);
			IntPtr hMenuNth = MenuBarLayer.GetMenu(hWndNth);
            int menuItemPosNth = MenuBarLayer.MenuItemFromPoint(hWndNth, hMenuNth, nthPoint);

			if (isDrag)
			{
				WinProxy.debug.Debug ("SetMultiClickAction - hWndMenubar = "+hWndMenubar);
				WinProxy.debug.Debug ("SetMultiClickAction - hWndFirst = "+hWndFirst);
				WinProxy.debug.Debug ("SetMultiClickAction - hWndNth = "+hWndNth);
				WinProxy.debug.Debug ("SetMultiClickAction - menuItemPosFirst = "+menuItemPosFirst);
				WinProxy.debug.Debug ("SetMultiClickAction - menuItemPosNth = "+menuItemPosNth);
			}
			if (!isDrag ||
				(isDrag && ((IsPointInObject(firstPoint) && (hWndMenubar != hWndNth) && menuItemPosNth >= 0) ||
				(IsPointInObject(nthPoint) && (hWndMenubar != hWndFirst) && menuItemPosFirst >= 0))))
			{
				if (!isDrag || (IsSubmenu(firstPoint, hMenuNth) || IsSubmenu(nthPoint, hMenuFirst)))
				{
					if (isDrag)
					{
						currentMethod = "nClickDrag";
					}
					else
					{
						currentMethod = "nClick";
					}
					args = new ArrayList();
					// A point over no item gives no path, and the click is recorded without one.
					args.AddRange (GetActionArgs (firstPoint) ?? new ArrayList());
					if (isDrag)
					{
						args.AddRange (GetActionArgs (nthPoint) ?? new ArrayList());
					}
					else
					{
						// to decrease dependance on GetMenuRect, if a get action method was used, do not call SetGetRectAction, but pass in a point instead
						// Calculate a point from GetMenuItemRect, since GetSubitemRect doesn't know how to click an item (it can't return a point)
						object rect = MenuBarLayer.GetMenuItemRect (hWndFirst, hMenuFirst, (uint) menuItemPosFirst);
						if (rect is Rectangle)
						{
							Rectangle r = (Rectangle) rect;
							// Example: a click at (120,33) on an item whose rectangle starts at
							// (100,30) adds (20,3).
							args.Add (new Point (firstPoint.X-r.X, firstPoint.Y-r.Y));
						}
					}
					// Both inserts go to the front, so the click count ends up first and the
					// modifiers second.
					args.Insert (0, new MouseModifiers(modifiers));
					args.Insert (0, clicks);
				}
			}
			else
			{
				args = base.SetMultiClickAction(action, clicks, modifiers, isDrag, firstPoint, nthPoint);
			}
			return args;
		}

		/// <summary>
		/// Menus reject setState whatever subitems are given.
		/// </summary>
		public override void SetState (Action action, Subitem start, Subitem end)
		{
			throw new UnsupportedMethodException (GetObjectClassName(), "setState");
		}
	
		/// <summary>
		/// Return the Handle of the given Submenu
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
        public IntPtr GetSubMenuHandle (Subitem item)
		{
            // Walks the path with Win32 handles only and returns the handle of the menu that
            // contains the last entry, not that entry's own submenu: for File > Recent > Doc it
            // returns the Recent submenu's handle. An unmatched entry, a missing submenu or a zero
            // result raises SubitemNotFoundException, and subitems that are neither List nor
            // Location are unsupported.
            IntPtr hWnd = GetHWnd(null);
			IntPtr hMenu = IntPtr.Zero;
			bool success = true;

			if (!(item is Location))
			{
				if (item is List)
				{
					object[] items = ((List)item).GetSubitems();
					hMenu = MenuBarLayer.GetMenu(hWnd);
					for (int index = 0 ; index < items.Length ; index++)
					{
						if (!(items[index] is Location))
						{
							int menuItemPos = -1;
							if (items[index] is Index)
							{
								Index objIndex = (Index) items[index];
								menuItemPos = objIndex.GetIndex();
				
								if (menuItemPos >= MenuBarLayer.GetMenuItemCount(hMenu))
								{
									menuItemPos = -1;
								}
							}
							else if (hMenu != IntPtr.Zero)
							{
								// Text entries are matched with no proxy, so Win32 items with
								// empty text compare as empty strings.
								menuItemPos = GetMenuItemPosition(items[index], hWnd, hMenu, null);
							}
							if (menuItemPos >= 0)
							{
								if (index >= items.Length-1)
								{
									// if it is the last item, don't expand it, just leave, not traverse it, since there could be multiple text occurrences
									break;
								}
								hMenu = MenuBarLayer.GetSubMenu (hMenu, menuItemPos);
								// clear hWnd, it is unused now
								hWnd = IntPtr.Zero;
								// if we could not get a submenu, then break
								if (hMenu == IntPtr.Zero)
								{
									success = false;
									break;
								}
							}
							else
							{
								success = false;
								break;
							}
						}
					}
				}
				else
				{
					throw new UnsupportedSubitemException (item);
				}
			}
			if (hMenu == IntPtr.Zero || !success)
			{
				throw new SubitemNotFoundException (item);
			}
			return hMenu;
		}


		/// <summary>
		/// Clicks the item only when Win32 reports it unchecked, then reads the state again, so
		/// true means the item ended up checked.
		/// </summary>
		private bool ActionCheck (Subitem item, IntPtr hMenu, int menuItemPos)
		{
            if (!MenuBarLayer.IsMenuItemChecked(hMenu, (uint)menuItemPos, true))
			{
				Point point = (Point) GetSubitem(item);
				BaseChannelScreen.NClick (1, MouseModifiers.Left(), point);
			}
            return MenuBarLayer.IsMenuItemChecked(hMenu, (uint)menuItemPos, true);
		}
		
		/// <summary>
		/// Mirror of ActionCheck: clicks only a checked item and returns true when the item ends up
		/// unchecked.
		/// </summary>
		private bool ActionUncheck (Subitem item, IntPtr hMenu, int menuItemPos)
		{
			// if the menuitem is checked, click it
            if (MenuBarLayer.IsMenuItemChecked(hMenu, (uint)menuItemPos, true))
			{
				Point point = (Point) GetSubitem(item);
				BaseChannelScreen.NClick (1, MouseModifiers.Left(), point);
			}
            return !MenuBarLayer.IsMenuItemChecked(hMenu, (uint)menuItemPos, true);
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable hashtable = new HashtableEx();
			hashtable.Add (TESTDATA_MENU, TESTDATA_MENU_DESCRIPTION);
			hashtable.Add (TESTDATA_PROPERTIES, TESTDATA_PROPERTIES_DESCRIPTION);
			return hashtable;
		}

		/// <summary>
		/// Both menu data types are built by MenuChannelActions from this proxy; other types go to
		/// the base class.
		/// </summary>
		public override ITestData GetTestData(String testDataType)
		{
			ITestData testData = null;
			switch (testDataType)
			{
				case TESTDATA_MENU:
				case TESTDATA_PROPERTIES:
					testData = MenuChannelActions.GetTestData (testDataType, this);
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			return testData;
		}

		/// <summary>
		/// Only an empty string counts as a separator; null and non-string values do not.
		/// </summary>
		public bool IsSeparator (object item)
		{
			bool isSeparator = false;
			if (item is String)
			{
				isSeparator = ((String) item).Equals("");
			}
			return isSeparator;
		}
	
		/// <summary>
		/// Builds an unmasked tree node labelled "-", optionally with a null "properties" property,
		/// and attaches it to parent when one is given.
		/// </summary>
		public ITestDataTreeNode GetNode (ITestDataTreeNode parent, bool includeProperties)
		{
			TestDataMenu datum = new TestDataMenu ("-");
			if (includeProperties)
			{
				datum.SetProperty ("properties", null, false);
			}
			ITestDataTreeNode child = new TestDataTreeNode (datum) ;
			if (parent != null)
			{
				child.SetParent (parent);
			}
			child.SetMasked (false);
			return child;
		}

        /// <summary>
        /// Returns the Win32 text of every item in hMenu, or null when the handle is zero or the
        /// first item's text is empty; hWnd and proxy are not read here.
        /// </summary>
        public virtual string[] GetMenuChildren (IntPtr hWnd, IntPtr hMenu, ProxyTestObject proxy)
		{
			string[] items = null;
            object firstItemText = MenuBarLayer.GetMenuItemText(hMenu, 0, true);
			if (hMenu != IntPtr.Zero && !firstItemText.Equals(string.Empty))
			{
				int itemCount = GetMenuItemCount(hMenu, null);
				// GetMenuItemCount gets a null proxy, which works only because the handle is
				// non-zero on this branch.
				items = new string[itemCount] ;
				for (int i = 0 ; i < itemCount ; ++i)
				{
                    items[i] = MenuBarLayer.GetMenuItemText(hMenu, (uint)i, true);
				}
			}
			return items;
		}
		
		//To find the menubar proxy to query name, mapper is looking for parent as MenubarProxy
		protected MenubarProxy GetMenubarProxy()
		{
			// Climbs accessible parents from this object until a MenubarProxy is found, and
			// returns null when the chain or the proxy lookup ends first.
			IWinControl baseObj = (IWinControl)(this.GetObject());
			IWinControl info = baseObj.AccessibleParent; 
			
			ProxyTestObject parent = domain.GetProxy(info, channel);
			
			while (parent != null)
			{
				if (parent is MenubarProxy)
				{
					break;
				}
				info = info.AccessibleParent;
				parent = info == null ? null : domain.GetProxy(info, channel);
			}
			
			return (MenubarProxy) parent;
		}
	}
}
