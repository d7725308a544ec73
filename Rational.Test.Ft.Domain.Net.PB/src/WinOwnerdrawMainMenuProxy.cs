/*
 * Locates items of an owner-drawn main menu by walking two trees together: the .NET menu tree,
 * counting visible items only, and the accessibility tree of the native menu windows. FindSubitem
 * takes the form handle and the menu bar's accessible object and passes them to FindSubitemInfo.
 * For each element of a List path, FindSubitemInfo resolves the visible index, shifts it to an
 * accessible-child index where needed and asks MenuBarLayer for the item's rectangle. The last
 * element's rectangle and menu handle are returned in a MenuSubitemInfo. For earlier elements, it
 * descends into the popup window that opened beneath the item. When no such window is found, a
 * ChannelSwitchException carries a runnable that clicks the item and then throws
 * SubitemNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.Domain.Net.PB
{
	/// <summary>
	/// Summary description for WinOwnerDrawMenuProxy.
	/// </summary>
	[ThreadingModelAttribute(ThreadingModel.DEDICATED)]
	public class WinOwnerdrawMainMenuProxy : MainMenuProxy
	{
        private MainMenu myTestObject;
        protected ProxyTestObject pTestObject;

        public WinOwnerdrawMainMenuProxy(NetTestDomainImplementation domain,IChannel channel,object theTestObject) : base(domain,channel,theTestObject)
		{
			// Throws InvalidCastException for any object that is not a MainMenu.
			myTestObject = (MainMenu)theTestObject;
		}

        private System.Collections.Generic.List<MenuItem> getVisibleMenuItemChildren(Menu menu)
        {
            List<MenuItem> visibleMenuItems = new List<MenuItem>();
            // Only visible direct children count, so every index in this class skips hidden items.
            // A menu without children gives an empty list.
            if (menu.IsParent)
            {
                foreach (MenuItem item in menu.MenuItems)
                {
                    if (item.Visible)
                    {
                        visibleMenuItems.Add(item);
                    }
                }
            }

            return visibleMenuItems;
        }

        private int FindMenuItemIndex(Menu menu, Subitem item)
        {
            int ind = -1;
            List<MenuItem> menuItems = getVisibleMenuItemChildren(menu);

            if (item is Index) {
                int i = (item as Index).GetIndex();
                // An index at or past the visible count throws UnsupportedSubitemException.
                if (i < menuItems.Count) {
                    ind = i;
                }
                else {
                    throw new UnsupportedSubitemException(Message.Fmt("pb.dotnet.menu.index.exception"));	
                }
            }
            else if (item is Text) {
                int i = (item as Text).GetIndex();
                string text = (item as Text).GetText();

                // The Text's own index picks among duplicates. For example, with index 1 and
                // visible texts [Open, Save, Open], the match at 0 drops i to 0 and the match at 2
                // returns 2.
                for (int cnt = 0; cnt < menuItems.Count; cnt++) {
                    if (GetItemText(menuItems[cnt].Text).Equals(text)) {
                        if (i==0) {
                            ind = cnt;
                            break;
                        }
                        i--;
                    }
                }
            }
            // -1 means no match was found, or the subitem is neither an Index nor a Text.
            return ind;
        }

        protected SubitemInfo FindSubitemInfo(Subitem subitem,IntPtr hWnd,Rational.Test.Ft.Domain.Pdf.IWinControl window) {

            IntPtr hMenu = MenuBarLayer.GetMenu(hWnd);

            Rational.Test.Ft.Domain.Pdf.IWinControl[] children = window.AccessibleChildren;

            Menu nextMenu = myTestObject;
            if (subitem is List) {
                List list = (List) subitem;
                int subitems = list.GetSubitemCount();
                // An empty path yields null.
                if (subitems <= 0) {
                    return null;
                }
                Subitem[] subitemArray = list.GetSubitems();
                int menuItemIdx = -1;
                for (int cntr = 0; cntr < subitems; cntr++) {
                    Subitem nextSub = subitemArray[cntr];
					menuItemIdx = this.FindMenuItemIndex(nextMenu, nextSub);
                    List<MenuItem> visibleMenuItems = getVisibleMenuItemChildren(nextMenu);
                    
                    // On numerous occasions the window reports different indexes than what is rendered, 
                    // such as when there are sub menus
                    int childrenIndex = menuItemIdx;
                    // While the window is the menu bar and its first accessible child is named
                    // "Document Window", the accessible index is one past the visible index. For
                    // example, visible index 2 is read from accessible slot 3.
                    if (children[0].Name == "Document Window" && window.AccessibleRole.Equals(".Menubar") && childrenIndex != -1) {
                        childrenIndex += 1;
                    }
                    
                    if (childrenIndex == -1) {
                        return null;
                    }
                    System.Drawing.Rectangle rectangle = 
                        (System.Drawing.Rectangle)MenuBarLayer.GetMenuItemRect(hWnd, hMenu, (uint)childrenIndex);
                    // The last path element returns its rectangle together with the menu handle of
                    // the level it was found on.
                    if (cntr == (subitems - 1)) {
                        MenuSubitemInfo info = new MenuSubitemInfo();
                        info.SetSubitemRect(rectangle);
                        info.SetWinHandle(hMenu);
                        return info;
                    }
                    bool found = false;
                    // An accessible index or a visible index beyond its list ends the search with
                    // null.
                    if (children.Length <= childrenIndex) {
                        return null;
                    }
                    else if (menuItemIdx >= visibleMenuItems.Count) {
                        return null;
                    }
                    else {
                        nextMenu = visibleMenuItems[menuItemIdx];
                    }

                    children = children[childrenIndex].AccessibleChildren;
                    // A lone .Menuitem child is unwrapped so the loop below sees the item's own
                    // children.
                    if (children.Length == 1 && children[0].AccessibleRole.Equals(".Menuitem")) {
                        children = children[0].AccessibleChildren;
                    }

                    for (int i=0; i<children.Length; i++) {
                        if (children[i].AccessibleRole.Equals(".Window")) {
                            // Menu window
                            found = true;
                            // The popup window found here supplies the hWnd, window, menu handle
                            // and children for the next path element.
                            hWnd = children[i].HWND;
                            window = children[i];
                            hMenu = MenuBarLayer.GetMenu(hWnd);
                            children = window.AccessibleChildren;
                            if (children.Length == 1 && children[0].AccessibleRole.Equals(".Menupopup")) {
                                // If the ownerdraw menu is a .Net menu. Should handle any other menu replacement
                                window = children[0];
                                children = window.AccessibleChildren;
                            }
                        }
                    }
                    if (!found) {
                        // The ChannelSwitchException makes the channel run
                        // SubItemNotFoundRunnable.Send, which clicks at the centre of the item
                        // just measured.
                        throw new Rational.Test.Ft.Domain.ChannelSwitchException( new SubItemNotFoundRunnable(subitem, rectangle) );
                    }
                }
            }
            else if (subitem is Text || subitem is Index) {
                // A lone Text or Index is wrapped in a one-element List and resolved again from
                // the menu bar through FindSubitem.
                return this.FindSubitem(new List(subitem));
            }
            
            throw new UnsupportedSubitemException(subitem);
        }

        protected override SubitemInfo FindSubitem(Subitem subitem) {
            // The form handle is the window whose menu bar MenuBarLayer queries first.
            IntPtr hWnd = (theTestObject as MainMenu).GetForm().Handle;

            Rational.Test.Ft.Domain.Pdf.IWinControl window = GetWinObjectOfMenuBar();

            return this.FindSubitemInfo(subitem,hWnd,window);
        }

        /// <summary>
        /// Summary description for SubItemNotFoundRunnable.
        /// </summary>
         private class SubItemNotFoundRunnable : ChannelRunnable
        {
            private static FtDebug debugChannel = new FtDebug("channel");

            private static FtDebug debugProxy = new FtDebug("proxy");

            private Subitem subitem;

            /// <summary>
            /// Screen rectangle of the path element whose popup was not found; Send clicks its
            /// centre.
            /// </summary>
            private System.Drawing.Rectangle itemRect;
        
            public SubItemNotFoundRunnable(Subitem subitem, System.Drawing.Rectangle itemRect) {
                this.subitem = subitem;
                this.itemRect = itemRect;
            }

            public override object Send() {
                if (FtDebug.DEBUG) {
					
					debugChannel.Debug("WinOnwerDrawMenu proxy running PostActionRequest: SetPositionRunnable");
					debugProxy.Debug("WinOnwerDrawMenu proxy running PostActionRequest: SetPositionRunnable");
				}
                // for sub-menu case, we need to _close_ the previous popup by simulating a click.
                // Also, we need to do it disregarding of any synchronization that we know has been already made
				Rational.Test.Ft.Sys.Graphical.Screen.Get().Click(MouseModifiers.Left(), 
                     new System.Drawing.Point(itemRect.Left + itemRect.Width / 2, itemRect.Top + itemRect.Height / 2));

                // Send never returns normally. The click point uses integer halves: for example,
                // Left 100, Width 61, Top 0 and Height 20 give (130, 10).
                throw new SubitemNotFoundException(subitem);
            }
        }
	}
}
