/*
 * Reads and drives native window menus for automated tests, either to record a menu as a tree of
 * test data or to find the on-screen point of a menu item named by a path. Each public static
 * entry point runs its action directly when the base channel is current; otherwise it throws a
 * ChannelSwitchException carrying the same runnable so the work happens on that channel. The
 * action classes derive from BaseMenuActions, which wraps every proxy or window query in a small
 * runnable and sends it through the proxy's channel. Building test data recurses through submenus
 * and opens each one by hovering or clicking, so it moves the mouse and changes what is on screen.
 */
using System;
using System.Collections;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf {

	public partial class MenuChannelActions {

		/// <summary>
		/// Shared by every static entry point to decide whether an action can run now or must be
		/// handed over in a ChannelSwitchException.
		/// </summary>
		private static BaseChannel baseChannel = TestContext.GetBaseChannel();
		private static Screen screen = new Screen();
		private static FtDebug debug = new FtDebug("channel");

		/// <summary>
		/// Base for the menu actions: holds the MenuCommon proxy being worked on and turns each
		/// query into a nested runnable sent through a channel, so subclasses call plain methods
		/// and get typed results back.
		/// </summary>
		private abstract class BaseMenuActions : ChannelRunnable {
			protected MenuCommon proxy;

			public BaseMenuActions(MenuCommon proxy) {
				this.proxy = proxy;
			}

			protected IntPtr GetHWnd() {
				return (IntPtr) proxy.GetChannel().Send(NewGetHWndRunnable(proxy));
			}

			/// <summary>
			/// Returns the usable name passed through ProxyUtilities.GetIdentifier with a limit of
			/// 128; GetNameOrClass sends the same runnable but returns the raw name, so pick the
			/// form your comparison needs.
			/// </summary>
			protected String GetDescriptiveName() {
				string tmp = (string) proxy.GetChannel().Send(NewGetDescriptiveNameRunnable(proxy));
				return ProxyUtilities.GetIdentifier(tmp, 128);
			}

			protected String GetDescriptiveName(MenuCommon menu) {
				string tmp = (string) menu.GetChannel().Send(NewGetDescriptiveNameRunnable(menu));
				return ProxyUtilities.GetIdentifier(tmp, 128);
			}

			/// <summary>
			/// The untransformed name is what GetMenuItemTestDataAction compares and uses as a
			/// fallback item text.
			/// </summary>
			protected String GetNameOrClass() {
				return (string) proxy.GetChannel().Send(NewGetDescriptiveNameRunnable(proxy));
			}

			protected String GetNameOrClass(MenuCommon menu) {
				return (string) menu.GetChannel().Send(NewGetDescriptiveNameRunnable(menu));
			}

			protected ProxyTestObject FindSystemMenuProxy(ProxyTestObject pto) {
				return (ProxyTestObject) proxy.GetChannel().Send(NewFindSystemMenuProxyRunnable(pto));
			}

			protected IntPtr GetMenu(IntPtr hWnd) {
				return (IntPtr) proxy.GetChannel().Send(NewGetMenuRunnable(proxy, hWnd));
			}

			/// <summary>
			/// The parameter named proxy hides the field, so the call goes through the channel of
			/// the proxy passed in, not the one this action holds.
			/// </summary>
			protected string[] GetMenuChildren(IntPtr hWnd, IntPtr hMenu, ProxyTestObject proxy) {
				return (string[]) proxy.GetChannel().Send(NewGetMenuChildrenRunnable(hWnd, hMenu, proxy));
			}

			/// <summary>
			/// Sent through this action's own proxy channel, hence the explicit this.proxy, even
			/// though the children belong to parentProxy.
			/// </summary>
			protected ProxyTestObject[] GetChildren(ProxyTestObject parentProxy) {
				return (ProxyTestObject[]) this.proxy.GetChannel().Send(NewGetChildrenRunnable(parentProxy));
			}

			protected ProxyTestObject GetChild(ProxyTestObject parentProxy, int menuItemPos) {
				return (ProxyTestObject) parentProxy.GetChannel().Send(NewGetChildRunnable(parentProxy, menuItemPos));
			}

			protected Hashtable GetProperties(ProxyTestObject proxy) {
				return (Hashtable) proxy.GetChannel().Send(NewGetPropertiesRunnable(proxy));
			}

			protected bool IsMenuItemEnabled(IntPtr hMenu, int menuItemPos, bool fByPosition, ProxyTestObject parent) {
				return (bool) proxy.GetChannel().Send(NewIsMenuItemEnabledRunnable(hMenu, menuItemPos, fByPosition, parent));
			}

			/// <summary>
			/// The result is untyped because the shown callers cast it two ways: to IntPtr when a
			/// menu handle is passed with a null parent, and to ProxyTestObject when IntPtr.Zero is
			/// passed with a parent proxy.
			/// </summary>
			protected object GetSubMenu(IntPtr hMenu, int menuItemPos, ProxyTestObject parent) {
				return proxy.GetChannel().Send(NewGetSubMenuRunnable(hMenu, menuItemPos, parent));
			}

			protected bool HasSubMenu(int menuItemPos, ProxyTestObject parentProxy) {
				return (bool) proxy.GetChannel().Send(NewHasSubMenuRunnable(menuItemPos, parentProxy));
			}

			protected object GetMenuItemRect(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parent) {
				return proxy.GetChannel().Send(NewGetMenuItemRectRunnable(hWnd, hMenu, menuItemPos, parent));
			}

			protected bool IsExpanded(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parent) {
				return (bool) proxy.GetChannel().Send(NewIsExpandedRunnable(hWnd, hMenu, menuItemPos, parent));
			}

			protected void Click() {
				proxy.GetChannel().Send(NewClickRunnable());
			}

			protected Rectangle GetScreenRectangle() {
				return (Rectangle) proxy.GetChannel().Send(NewGetScreenRectangleRunnable(proxy));
			}

			protected Rectangle GetScreenRectangle(GuiProxy guiProxy) {
				return (Rectangle) guiProxy.GetChannel().Send(NewGetScreenRectangleRunnable(guiProxy));
			}

			protected ProxyTestObject GetParent(ProxyTestObject child) {
				return (ProxyTestObject) proxy.GetChannel().Send(NewGetParentRunnable(child));
			}

			/// <summary>
			/// Returns -1 for an Index beyond the item count, which GetSubitemRectangle treats as
			/// the point to stop resolving the path.
			/// </summary>
			protected int GetMenuItemPosition(object item, IntPtr hWnd, IntPtr hMenu, ProxyTestObject workingProxy) {
				return (int) proxy.GetChannel().Send(NewGetMenuItemPositionRunnable(item, hWnd, hMenu, workingProxy));
			}

			private ChannelRunnable NewGetMenuItemPositionRunnable(object item, IntPtr hWnd, IntPtr hMenu, ProxyTestObject workingProxy) {
				return new GetMenuItemPositionRunnable(item, hWnd, hMenu, workingProxy, this.proxy);
			}

			/// <summary>
			/// Turns a path element into a zero-based item position, by number for an Index and by
			/// item text for a Text.
			/// </summary>
			internal class GetMenuItemPositionRunnable : ChannelRunnable {
				private object item;
				private IntPtr hWnd;
				private IntPtr hMenu;
				private ProxyTestObject proxy;
				private MenuCommon menuProxy;

				public GetMenuItemPositionRunnable(object item, IntPtr hWnd, IntPtr hMenu, ProxyTestObject workingProxy, MenuCommon menu) {
					this.item = item;
					this.hWnd = hWnd;
					this.hMenu = hMenu;
					this.proxy = workingProxy;
					this.menuProxy = menu;
				}

				public override object Send() {
					if (item is Index) {
						// We use an absolute location
						Index index = (Index) item;
						// Only the upper bound is checked: with 5 items an index of 5 becomes -1,
						// while a negative index is returned unchanged.
						int idx = index.GetIndex();

						// check to see if the user-provided index exists in the menu's number
						// of children; otherwise, set the index to -1 to trigger the code
						// that handles invalid indexes

						if ( idx >= menuProxy.GetMenuItemCount(hMenu, proxy)) {
							idx = -1;
						}

						return idx;
					} else if (item is Text) {
						// With no menu handle, as for a system menu reached through a proxy, the
						// UsingAcc lookup is used instead of the one that works from window and
						// menu handles.
						if (hMenu == IntPtr.Zero) {
							return menuProxy.GetMenuItemPositionUsingAcc(item, proxy);
						} else {
							return menuProxy.GetMenuItemPositionUsingApi(item, hWnd, hMenu, proxy);
						}
					} else {
						// Any other subitem type, including Location, is rejected here.
						throw new UnsupportedSubitemException(item.ToString());
					}
				}
			}

			private ChannelRunnable NewGetHWndRunnable(MenuCommon proxy) {
				return new GetHWndRunnable(proxy);
			}

			internal class GetHWndRunnable : ChannelRunnable {
				private MenuCommon proxy;

				public GetHWndRunnable(MenuCommon proxy) {
					this.proxy = proxy;
				}

				public override object Send() {
					return proxy.GetHWnd();
				}
			}

			private ChannelRunnable NewGetDescriptiveNameRunnable(ProxyTestObject proxy) {
				return new GetDescriptiveNameRunnable(proxy);
			}

			internal class GetDescriptiveNameRunnable : ChannelRunnable {
				private ProxyTestObject proxy;

				public GetDescriptiveNameRunnable(ProxyTestObject proxy) {
					this.proxy = proxy;
				}

				public override object Send() {
					return ((IWinControl) proxy.GetObject()).GetUsableName();
				}
			}

			private ChannelRunnable NewFindSystemMenuProxyRunnable(ProxyTestObject pto) {
				return new FindSystemMenuProxyRunnable(pto, proxy);
			}

			internal class FindSystemMenuProxyRunnable : ChannelRunnable {
				private ProxyTestObject pto;
				private MenuCommon proxy;

				public FindSystemMenuProxyRunnable(ProxyTestObject pto, MenuCommon proxy) {
					this.pto = pto;
					this.proxy = proxy;

				}
				public override object Send() {
					return proxy.FindSystemMenuProxy(pto);
				}
			}

			private ChannelRunnable NewGetMenuRunnable(MenuCommon proxy, IntPtr hWnd) {
				return new GetMenuRunnable(proxy, hWnd);
			}

			internal class GetMenuRunnable : ChannelRunnable {
				private MenuCommon proxy;
				private IntPtr hWnd;

				public GetMenuRunnable(MenuCommon proxy, IntPtr hWnd) {
					this.proxy = proxy;
					this.hWnd = hWnd;
				}

				public override object Send() {
					return proxy.GetMenu(hWnd);
				}
			}

			private ChannelRunnable NewGetMenuChildrenRunnable(IntPtr hWnd, IntPtr hMenu, ProxyTestObject theProxy) {
				return new GetMenuChildrenRunnable(hWnd, hMenu, theProxy, proxy);
			}

			internal class GetMenuChildrenRunnable : ChannelRunnable {
				private IntPtr hWnd;
				private IntPtr hMenu;
				private ProxyTestObject proxy;
				private MenuCommon menuProxy;

				public GetMenuChildrenRunnable(IntPtr hWnd, IntPtr hMenu, ProxyTestObject proxy, MenuCommon menuProxy) {
					this.hWnd = hWnd;
					this.hMenu = hMenu;
					this.proxy = proxy;
					this.menuProxy = menuProxy;
				}

				public override object Send() {
					return menuProxy.GetMenuChildren(hWnd, hMenu, proxy);
				}
			}

			private ChannelRunnable NewGetChildrenRunnable(ProxyTestObject parentProxy) {
				return new GetChildrenRunnable(parentProxy);
			}

			internal class GetChildrenRunnable : ChannelRunnable {
				private ProxyTestObject parentProxy;

				public GetChildrenRunnable(ProxyTestObject parentProxy) {
					this.parentProxy = parentProxy;
				}

				public override object Send() {
					return parentProxy.GetChildren();
				}
			}

			private ChannelRunnable NewGetChildRunnable(ProxyTestObject parentProxy, int menuItemPos) {
				return new GetChildRunnable(parentProxy, menuItemPos);
			}


			internal class GetChildRunnable : ChannelRunnable {
				private ProxyTestObject parentProxy;
				private int menuItemPos;

				public GetChildRunnable(ProxyTestObject parentProxy, int menuItemPos) {
					this.parentProxy = parentProxy;
					this.menuItemPos = menuItemPos;
				}

				/// <summary>
				/// Menu children are read straight from the wrapped control rather than through
				/// GetChildren, and the position must lie inside that array.
				/// </summary>
				public override object Send() {
					IWinControl[] children = ((IWinControl) parentProxy.GetObject()).Children;

					// A control with no child array yields null instead of a proxy.
					if (children == null) {
						return null;
					}

					// Wraps the chosen child control in a proxy from the PDF test domain, bound to
					// the parent's channel.
					return ((PdfTestDomainImplementation) parentProxy.GetTestDomain()).GetProxy(children[menuItemPos], parentProxy.GetChannel());
				}
			}

			private ChannelRunnable NewGetPropertiesRunnable(ProxyTestObject proxy) {
				return new GetPropertiesRunnable(proxy);
			}

			internal class GetPropertiesRunnable : ChannelRunnable {
				private ProxyTestObject proxy;

				public GetPropertiesRunnable(ProxyTestObject proxy) {
					this.proxy = proxy;
				}

				public override object Send() {
					return proxy.GetProperties();
				}
			}

			private ChannelRunnable NewIsMenuItemEnabledRunnable(IntPtr hMenu, int menuItemPos, bool fByPosition, ProxyTestObject parent) {
				return new IsMenuItemEnabledRunnable(hMenu, menuItemPos, fByPosition, parent, proxy);
			}

			internal class IsMenuItemEnabledRunnable : ChannelRunnable {
				private IntPtr hMenu;
				private int menuItemPos;
				private bool fByPosition;
				private ProxyTestObject parent;
				private MenuCommon proxy;

				public IsMenuItemEnabledRunnable(IntPtr hMenu, int menuItemPos, bool fByPosition, ProxyTestObject parent, MenuCommon proxy) {
					this.hMenu = hMenu;
					this.menuItemPos = menuItemPos;
					this.fByPosition = fByPosition;
					this.parent = parent;
					this.proxy = proxy;
				}

				public override object Send() {
					return proxy.IsMenuItemEnabled(hMenu, menuItemPos, fByPosition, parent);
				}
			}

			private ChannelRunnable NewGetSubMenuRunnable(IntPtr hMenu, int menuItemPos, ProxyTestObject parent) {
				return new GetSubMenuRunnable(hMenu, menuItemPos, parent, proxy);
			}

			internal class GetSubMenuRunnable : ChannelRunnable {
				IntPtr hMenu;
				int menuItemPos;
				ProxyTestObject parent;
				MenuCommon proxy;

				public GetSubMenuRunnable(IntPtr hMenu, int menuItemPos, ProxyTestObject parent, MenuCommon proxy) {
					this.hMenu = hMenu;
					this.menuItemPos = menuItemPos;
					this.parent = parent;
					this.proxy = proxy;
				}

				public override object Send() {
					return proxy.GetSubMenu(hMenu, menuItemPos, parent);
				}
			}

			private ChannelRunnable NewHasSubMenuRunnable(int menuItemPos, ProxyTestObject parentProxy) {
				return new HasSubMenuRunnable(menuItemPos, parentProxy, proxy);
			}

			internal class HasSubMenuRunnable : ChannelRunnable {
				private int menuItemPos;
				private ProxyTestObject parentProxy;
				private MenuCommon proxy;

				public HasSubMenuRunnable(int menuItemPos, ProxyTestObject parentProxy, MenuCommon proxy) {
					this.menuItemPos = menuItemPos;
					this.parentProxy = parentProxy;
					this.proxy = proxy;
				}

				public override object Send() {
					return proxy.HasSubMenu(menuItemPos, parentProxy);
				}
			}

			private ChannelRunnable NewGetMenuItemRectRunnable(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parent) {
				return new GetMenuItemRectRunnable(hWnd, hMenu, menuItemPos, parent, proxy);
			}

			internal class GetMenuItemRectRunnable : ChannelRunnable {
				IntPtr hWnd;
				IntPtr hMenu;
				int menuItemPos;
				ProxyTestObject parentProxy;
				MenuCommon proxy;

				public GetMenuItemRectRunnable(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parentProxy, MenuCommon proxy) {
					this.hWnd = hWnd;
					this.hMenu = hMenu;
					this.menuItemPos = menuItemPos;
					this.parentProxy = parentProxy;
					this.proxy = proxy;
				}

				public override object Send() {
					return proxy.GetMenuItemRect(hWnd, hMenu, menuItemPos, parentProxy);
				}
			}

			private ChannelRunnable NewIsExpandedRunnable(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parent) {
				return new IsExpandedRunnable(hWnd, hMenu, menuItemPos, parent, proxy);
			}

			internal class IsExpandedRunnable : ChannelRunnable {
				private IntPtr hWnd;
				private IntPtr hMenu;
				private int menuItemPos;
				private ProxyTestObject parentProxy;
				private MenuCommon proxy;

				public IsExpandedRunnable(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parentProxy, MenuCommon proxy) {
					this.hWnd = hWnd;
					this.hMenu = hMenu;
					this.menuItemPos = menuItemPos;
					this.parentProxy = parentProxy;
					this.proxy = proxy;
				}

				public override object Send() {
					return proxy.IsExpanded(hWnd, hMenu, menuItemPos, parentProxy);
				}
			}

			private ChannelRunnable NewClickRunnable() {
				return new ClickRunnable(proxy);
			}

			internal class ClickRunnable : ChannelRunnable {
				private MenuCommon proxy;

				public ClickRunnable(MenuCommon proxy) {
					this.proxy = proxy;
				}

				/// <summary>
				/// Click has no result, so null is returned to fill the runnable's object result.
				/// </summary>
				public override object Send() {
					proxy.Click();
					return null;
				}
			}

			private ChannelRunnable NewGetScreenRectangleRunnable(GuiProxy proxy) {
				return new GetScreenRectangleRunnable(proxy);
			}

			internal class GetScreenRectangleRunnable : ChannelRunnable {
				private GuiProxy proxy;

				public GetScreenRectangleRunnable(GuiProxy proxy) {
					this.proxy = proxy;
				}

				public override object Send() {
					return proxy.GetScreenRectangle();
				}
			}

			private ChannelRunnable NewGetParentRunnable(ProxyTestObject child) {
				return new GetParentRunnable(child);
			}

			internal class GetParentRunnable : ChannelRunnable {
				private ProxyTestObject child;

				public GetParentRunnable(ProxyTestObject child) {
					this.child = child;
				}

				public override object Send() {
					return child.GetParent();
				}
			}

			/// <summary>
			/// Clicks the centre of the item only when it is not already expanded, so a second call
			/// does not toggle an open submenu closed.
			/// </summary>
			protected void ExpandItem(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject proxy, Rectangle rectangle) {
				if (!IsExpanded(hWnd, hMenu, menuItemPos, proxy)) {
					// Integer division picks the centre: a rectangle at (100, 20) of size 60 by 18
					// gives the point (130, 29).
					Point point = new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
					BaseChannelScreen.NClick(1, MouseModifiers.Left(), point);
				}
			}
		}

		/// <summary>
		/// Clicks the given screen point directly on the base channel; otherwise the click is
		/// packaged in ExpandMenuItemActor and raised as a channel switch.
		/// </summary>
		public static void ExpandMenuItem(IntPtr hWnd, IntPtr hMenu, int menuItemPos, Point pt, ProxyTestObject parentProxy) {
			if (baseChannel.IsCurrentChannel()) {
				screen.NClick(1, MouseModifiers.Left(), pt);
			} else {
				throw new ChannelSwitchException(new ExpandMenuItemActor(hWnd, hMenu, menuItemPos, pt, parentProxy));
			}
		}

		/// <summary>
		/// Only pt is used by Send; the handle, position and parent fields are stored but not read.
		/// </summary>
		private class ExpandMenuItemActor : ChannelRunnable {
			private IntPtr hWnd;
			private IntPtr hMenu;
			private int menuItemPos;
			private Point pt;
			private ProxyTestObject parentProxy;

			internal ExpandMenuItemActor(IntPtr hWnd, IntPtr hMenu, int menuItemPos, Point pt, ProxyTestObject parentProxy) {
				this.hWnd = hWnd;
				this.hMenu = hMenu;
				this.menuItemPos = menuItemPos;
				this.pt = pt;
				this.parentProxy = parentProxy;
			}

			public override object Send() {
				screen.NClick(1, MouseModifiers.Left(), pt);
				// After clicking, control is handed back by throwing ReturnToChannelException, so
				// Send never returns a value.
				throw new ReturnToChannelException();
			}
		}

		/// <summary>
		/// Builds menu test data on the base channel, or raises a channel switch carrying the same
		/// action.
		/// </summary>
		public static ITestData GetTestData(String testDataType, MenuCommon proxy) {
			if (baseChannel.IsCurrentChannel()) {
				return (ITestData) baseChannel.Send(new GetTestDataAction(testDataType, proxy));
			} else {
				throw new ChannelSwitchException(new GetTestDataAction(testDataType, proxy));
			}
		}

		/// <summary>
		/// Same as the MenuCommon overload but builds data for one menu item through
		/// GetMenuItemTestDataAction.
		/// </summary>
		public static ITestData GetTestData(String testDataType, MenuitemProxy proxy) {
			if (baseChannel.IsCurrentChannel()) {
				return (ITestData) baseChannel.Send(new GetMenuItemTestDataAction(testDataType, proxy));
			} else {
				throw new ChannelSwitchException(new GetMenuItemTestDataAction(testDataType, proxy));
			}
		}

		private partial class GetTestDataAction : BaseMenuActions {
			/// <summary>
			/// Chooses the tree built by Send: "menu" or "extendedMenu".
			/// </summary>
			private string testDataType;

			// Added menu variable to mark start of menu
			private bool isStartOfMenuData = true;

			internal GetTestDataAction(String testDataType, MenuCommon proxy) : base(proxy){
				this.testDataType = testDataType;
			}

			/// <summary>
			/// "extendedMenu" adds each item's masked property set; any other type string falls
			/// through the switch and the method returns null.
			/// </summary>
			public override object Send() {
				ITestData testData = null;

				switch (testDataType) {
					case "menu":
						testData = new TestDataTree(GetRootNodes(false));
						break;
					case "extendedMenu":
						testData = new TestDataTree(GetRootNodes(true));
						break;
				}

				return testData;
			}

			/// <summary>
			/// Matches the exact text of the extra item some menus show at their end; such items
			/// are clicked to reveal more entries and never added as nodes.
			/// </summary>
			public bool IsExpandMenuItem(String menuItemText) {
				return menuItemText.Equals("Expand (Ctrl-Down)");
			}

			/// <summary>
			/// Builds the node for one menu item and, when it is enabled and has a submenu, opens
			/// that submenu on screen and recurses into its items; hWnd is only passed for
			/// top-level calls, children get IntPtr.Zero.
			/// </summary>
			protected ITestDataTreeNode GetNode(String item, ITestDataTreeNode parent, bool includeProperties, IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parentProxy, ProxyTestObject[] proxyChildren) {
				object itemText = proxy.GetItemText(item);

				TestDataMenu testData = new TestDataMenu(proxy.GetItemText(itemText));

				// Mnemonic and accelerator are recorded only when present: a mnemonic of 0 or less
				// and an empty accelerator are left unset.
				int mnemonic = proxy.GetMnemonic(item);
				if (mnemonic > 0) {
					testData.SetMnemonic(mnemonic.ToString());
				}

				string accelerator = proxy.GetAccelerator(item);
				if (!accelerator.Equals(String.Empty)) {
					testData.SetAccelerator(accelerator);
				}

				// A check-mark item takes precedence; the radio test is made only when it is not
				// one, and an item that is neither is recorded as not selected.
				if (MenuBarLayer.IsCheckMarkMenuItem(hMenu, (uint) menuItemPos, true)) {
					testData.SetCheckboxMenuItem(true);
					testData.SetSelected(MenuBarLayer.IsMenuItemChecked(hMenu, (uint) menuItemPos, true));
				} else {
					testData.SetCheckboxMenuItem(false);
					if (MenuBarLayer.IsRadioMarkMenuItem(hMenu, (uint) menuItemPos, true)) {
						testData.SetRadioMenuItem(true);
						testData.SetSelected (MenuBarLayer.IsMenuItemChecked(hMenu, (uint) menuItemPos, true));
					} else {
						testData.SetRadioMenuItem(false);
						testData.SetSelected(false);
					}
				}


				// proxyChildren is indexed by the same menuItemPos as the menu handle, so the two
				// lists must list the items in the same order.
				if (includeProperties && proxyChildren != null) {
					testData.SetProperty("properties", new MaskedPropertySet(GetProperties(proxyChildren[menuItemPos]), true), false);
				}

				ITestDataTreeNode node = new TestDataTreeNode(testData);
				if (parent != null) {
					node.SetParent(parent);
				}
				node.SetMasked(false);


				ArrayList alChildren = new ArrayList(80);

				String[] children = null;
				IntPtr	menu = IntPtr.Zero;
				ProxyTestObject	menuProxy = null;
				object rectangle = null;

				// Disabled items are never opened, so they appear as leaves even when they have a
				// submenu.
				if (IsMenuItemEnabled(hMenu, menuItemPos, true, parentProxy)) {

					// get the sub menu and the children
					// Expand items which do not have sub menu (dynamic content)
					menu = (IntPtr) GetSubMenu(hMenu, menuItemPos, null);
					// Items with no submenu handle are still opened when the proxy reports a
					// submenu, which covers menus whose content is filled in only when shown.
					if (menu != IntPtr.Zero || HasSubMenu(menuItemPos, parentProxy))
					{
						Point	p = Point.Empty;
						bool 	firstTime = true;
						bool	fRectSame = false;
						int		counter = 0;

						// Retry a limited number of times to avoid hang
						do
						{
							// The first read is immediate; each retry waits the system menu show
							// delay, so up to 50 reads give a bounded wait instead of a hang.
							if (firstTime == false)
								System.Threading.Thread.Sleep(Win32Layer.GetMenuShowDelay());
							firstTime = false;
							rectangle = GetMenuItemRect(hWnd, hMenu, menuItemPos, parentProxy);
							counter++;
							// While the item's rectangle matches or overlaps an earlier sibling's,
							// the menu is taken as not yet laid out and is read again.
							fRectSame = IsRectSameAsPreviousSibling(hWnd, hMenu, menuItemPos, parentProxy, rectangle);
						}
						while (fRectSame && counter < 50);

						// If the rectangle is still unchanged after the retries do not try and click
						if (fRectSame)
							return node;

						// One more delay after retrying lets the menu finish showing before the
						// mouse moves.
						if (counter > 1)
							System.Threading.Thread.Sleep(Win32Layer.GetMenuShowDelay());

						if (rectangle is Rectangle)
						{
							Rectangle productMenuRect = (Rectangle) rectangle;
							// The centre of the item rectangle is used both for hovering and for
							// clicking.
							p = new Point(productMenuRect.X + productMenuRect.Width / 2, productMenuRect.Y + productMenuRect.Height / 2);

							// If the hovering on the menu does not expand it
							// clicking shouldn't be done
							Screen.Get().MouseMove(MouseModifiers.Left(), p);
							// Polls expansion after hovering; while isStartOfMenuData is true the
							// do-while runs once, after the first click it polls up to 20 times.
							int count = 0;
							bool fExpanded = false;
							do
							{
								System.Threading.Thread.Sleep(Win32Layer.GetMenuShowDelay());
								fExpanded = IsExpanded(hWnd, hMenu, menuItemPos, parentProxy);
								count ++;
							}
							while (!fExpanded && count < 20 && !isStartOfMenuData);

							// Clicks only when hovering did not open the submenu, and the first
							// such click ends the start-of-menu state for the rest of this action.
							if (!fExpanded)
							{
								Screen.Get().Click(MouseModifiers.Left(), p);
								isStartOfMenuData = false;
							}
						}
						// The submenu's proxy is found from the parent proxy; without a parent
						// proxy it stays null and the children are read from the handle alone.
						menuProxy = parentProxy == null ? null : (ProxyTestObject) GetSubMenu(IntPtr.Zero, menuItemPos, parentProxy);
						children = GetMenuChildren(hWnd, menu, menuProxy);
					}
				}

				// handle the case in which other menu items have "expand" as a last menu item
				if (children != null) {
					int	size = children.Length;
					// Only the last entry is checked for the expand item, and the children are
					// read again after clicking it so the revealed entries are included.
					if ((children[size - 1] != null) && IsExpandMenuItem(children[size - 1])) {
						menuProxy = parentProxy == null ? null : (ProxyTestObject) GetSubMenu(IntPtr.Zero, menuItemPos, parentProxy);
						// Position size - 1 refers to the expand item itself inside the submenu,
						// looked up through the submenu's proxy.
						rectangle = GetMenuItemRect(hWnd, menu, size - 1, menuProxy);

						if (rectangle is Rectangle)
						{
							Rectangle r = (Rectangle) rectangle;
							// A zero width or height means the item has no usable place on screen,
							// so it is not clicked.
							if (r.Width != 0 && r.Height != 0)
							{
								Point p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
								Screen.Get().Click(MouseModifiers.Left(), p);
								System.Threading.Thread.Sleep(Win32Layer.GetMenuShowDelay());
							}
						}

						children = GetMenuChildren(hWnd, menu, menuProxy);
					}

					ProxyTestObject[]	netChildren = null;

					// Child proxies are fetched only when properties are wanted, and are passed
					// down so each child node can read its own properties by position.
					if (includeProperties) {
						netChildren = GetChildren(menuProxy);
					}
					// add subitems
					for (int j = 0; j < children.Length; j++) {
						// Null entries are skipped, but j still counts them, so each recursive
						// call keeps the item's real position in the submenu.
						if (children[j] != null) {
							// Separators get their node from the proxy, not from a recursive call.
							if (this.proxy.IsSeparator(children[j])) {
								alChildren.Add(this.proxy.GetNode(node, includeProperties));
							} else if (!IsExpandMenuItem(children[j])) {
								alChildren.Add(GetNode(children[j], node, includeProperties, IntPtr.Zero, menu, j, menuProxy, netChildren));
							}
						}
					}
					// The node keeps no children array when every entry was skipped.
					int numOfChildren = alChildren.Count;
					if (numOfChildren > 0) {
						ITestDataTreeNode[] tree = new ITestDataTreeNode[numOfChildren];
						Array items = alChildren.ToArray();
						for (int i = 0; i < numOfChildren; i++) {
							tree[i] = (ITestDataTreeNode) items.GetValue(i);
						}
						node.SetChildren(tree);
					}
				}
				return node;
			}

			/// <summary>
			/// Returns true when the item's rectangle equals or overlaps any earlier sibling's,
			/// which GetNode reads as a menu not yet laid out; the first item and a non-Rectangle
			/// value always give false.
			/// </summary>
			private bool IsRectSameAsPreviousSibling(IntPtr hWnd, IntPtr hMenu, int menuItemPos, ProxyTestObject parentProxy, object rectangle)
			{
				bool same = false;
				if (rectangle != null && rectangle is Rectangle)
				{
					Rectangle currentRect = (Rectangle) rectangle;
					for(int index = 0 ; rectangle != null && index < menuItemPos ; index++)
					{
						object siblingRect = GetMenuItemRect(hWnd, hMenu, index, parentProxy);
						// IntersectsWith needs a real overlap: a sibling spanning y 20 to 40 and
						// an item spanning y 40 to 60 only touch, so they do not count as the
						// same.
						if (rectangle.Equals(siblingRect) || (siblingRect is Rectangle && currentRect.IntersectsWith((Rectangle) siblingRect)))
						{
							same = true;
							break;
						}
					}
				}
				return same;
			}

		}

		/// <summary>
		/// Returns the screen point of the item named by a subitem path, switching channel first
		/// when needed.
		/// </summary>
		public static object GetSubitem(MenuCommon proxy, Subitem item) {
			if (baseChannel.IsCurrentChannel()) {
				return baseChannel.Send(new GetSubitemAction(proxy, item));
			} else {
				throw new ChannelSwitchException(new GetSubitemAction(proxy, item));
			}
		}

		private class GetSubitemAction : BaseMenuActions {
			private Subitem item;

			public GetSubitemAction(MenuCommon proxy, Subitem item) : base(proxy) {
				this.item = item;
			}

			/// <summary>
			/// Converts the resolved rectangle to its centre, for example (10, 0) of size 40 by 20
			/// gives (30, 10); no rectangle ends in SubitemNotFoundException.
			/// </summary>
			public override object Send() {
				object rectangle = GetSubitemRectangle(item);
				if (rectangle is Rectangle) {
					Rectangle r = (Rectangle) rectangle;
					return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
				} else {
					throw new SubitemNotFoundException(item);
				}
			}

			/// <summary>
			/// Walks a List path from the top menu, opening each item except the last, and returns
			/// the last item's rectangle; an unresolved path leaves the result null and throws
			/// SubitemNotFoundException.
			/// </summary>
			protected object GetSubitemRectangle(Subitem item) {
				IntPtr hWnd = GetHWnd();
				object rectangle = null;
				object menuItemRect = null;
				// A bare Location resolves to no rectangle, so it ends in SubitemNotFoundException
				// below.
				if (item is Location) {
					// no rectangle is resolved for a location
				} else if (item is List) {
					object[] subItems = ((List) item).GetSubitems();
					IntPtr	menu = GetMenu(hWnd);
					// For a menu named "System" the items come from the system menu proxy and the
					// window handle is cleared, so positions are looked up by text through the
					// proxy.
					ProxyTestObject 	useProxy = (GetDescriptiveName().Equals("System")) ? FindSystemMenuProxy(this.proxy) : this.proxy;
					hWnd = (GetDescriptiveName().Equals("System")) ? IntPtr.Zero : hWnd;

					for (int j = 0; j < subItems.Length; j++) {
						if (!(subItems[j] is Location)) {
							// Location elements inside the list are skipped without moving down a
							// level.
							int idx = GetMenuItemPosition(subItems[j], hWnd, menu, useProxy);
							// An index past the end comes back as -1 and ends the walk with no
							// rectangle.
							if (idx < 0) {
								break;
							}
							menuItemRect = GetMenuItemRect(hWnd, menu, idx, useProxy);
							if (menuItemRect is Rectangle) {
								Rectangle r = (Rectangle) menuItemRect;
								// expand all the but the last subMenu item
								if (j < subItems.Length - 1) {
									// Each level is opened before the next element is looked up,
									// because the next position and rectangle are read from the
									// submenu just opened.
									ExpandItem(hWnd, menu, idx, useProxy, r);
									// The submenu's proxy is read first and the new proxy is
									// passed when the submenu handle is looked up; after the first
									// level the window handle is no longer used.
									useProxy = useProxy == null ? null : (ProxyTestObject) GetSubMenu(IntPtr.Zero, idx, useProxy);
									menu = (menu == IntPtr.Zero) ? IntPtr.Zero : (IntPtr) GetSubMenu(menu, idx, useProxy);
									hWnd = IntPtr.Zero;
									// With neither a handle nor a proxy left there is nothing to
									// search at the next level, so the walk stops and the path is
									// not found.
									if ( menu == IntPtr.Zero && useProxy == null ) {
										{
											break;
										}
									}
								} else {
									// The last element's rectangle is the result and is not
									// expanded.
									rectangle = r;
									break;
								}
							}
						}
					}
				} else {
					throw new UnsupportedSubitemException(item);
				}
				if (rectangle == null) {
					throw new SubitemNotFoundException(item);
				}
				return rectangle;
			}
		}

		/// <summary>
		/// Builds test data rooted at a single menu item rather than a whole menu, reusing GetNode
		/// for the item and its submenus.
		/// </summary>
		private class GetMenuItemTestDataAction : GetTestDataAction {
			public GetMenuItemTestDataAction(String testDataType, MenuCommon proxy) : base(testDataType, proxy) {
			}

			/// <summary>
			/// Finds the item's position among its parent menu's children by matching raw name and
			/// screen rectangle, then builds one node from that position.
			/// </summary>
			protected override ITestDataTreeNodes GetRootNodes(bool includeProperties) {
				// get info about menu item to add, find out its position in its parent menu
				IntPtr windowHandle = GetHWnd();
				// The window is brought to the front before any item is located or clicked.
				proxy.BringWindowToFront();

				ArrayList alRootNodes = new ArrayList(80);

				IntPtr hMenu = GetMenu(windowHandle);

				// A separator yields a single separator node with no lookup of its position.
				if (proxy.IsSeparator(this)) {
					alRootNodes.Add(proxy.GetNode(null, includeProperties));
				} else {
					int	item = -1;

					// Get the menu who this proxy is attached
					ProxyTestObject parentMenuPTO = GetParent(proxy);

					// Get the children of this parent only to get the position in its parent
					ProxyTestObject[] children = GetChildren(parentMenuPTO);

					// find this proxy in the children
					if (children != null) {
						for (int i = 0; i < children.Length; i++) {
							if (children[i] is MenuitemProxy) {
								new GetTestDataAction("",(MenuitemProxy) children[i]);
								// String == compares text and Rectangle == compares position and
								// size, so an item matches only when both its name and its exact
								// on-screen rectangle equal this proxy's.
								if (GetNameOrClass((MenuitemProxy)children[i]) == GetNameOrClass() &&
									GetScreenRectangle(((MenuitemProxy)children[i])) == GetScreenRectangle())  {
									item = i;
									break;
								}
							}
						}
					}

					// An item not found among its parent's children cannot be given a position, so
					// no data is built.
					if (item == -1) {
						throw new UnableToPerformActionException();
					}

					// Get the menu text
					object itemName = MenuBarLayer.GetMenuItemText(hMenu, (uint) item, true);
					// The window's menu text at that position is preferred; a null or empty text
					// falls back to the proxy's raw name.
					if ((itemName == null) || (itemName.Equals(String.Empty))) {
						itemName = GetNameOrClass();
					}

					// Passing the parent's children lets GetNode read this item's properties at
					// the same position.
					alRootNodes.Add(GetNode((String) itemName, null, includeProperties, windowHandle, hMenu, item, parentMenuPTO, children));

					if (parentMenuPTO is MenubarProxy) {
						Rectangle	rect = ((GuiProxy) parentMenuPTO).GetScreenRectangle();
						object rectangle = GetMenuItemRect(windowHandle, hMenu, item, parentMenuPTO);
						// For an item on a menu bar, its centre is clicked after the node is
						// built, converted to menu-bar coordinates: bar at (0, 30) and item at
						// (50, 30) of size 40 by 20 gives (70, 10).
						if (rectangle is Rectangle) {
							Rectangle r = (Rectangle) rectangle;
							((GuiProxy) parentMenuPTO).Click(new Point(r.X - rect.X + r.Width / 2, r.Y - rect.Y + r.Height / 2));
						}
					}

				}
				// Copies the ArrayList into a typed array, logging each node on the "channel"
				// debug channel.
				ITestDataTreeNode[] nodeArray = new TestDataTreeNode[alRootNodes.Count];
				Array a = alRootNodes.ToArray();
				for (int i = 0; i < a.Length; i++) {
					nodeArray[i] = (ITestDataTreeNode) a.GetValue(i);
					debug.Debug("nodes[" + i +"] is: " + nodeArray[i].GetNode().ToString());
				}
				ITestDataTreeNodes nodes = new TestDataTreeNodes(nodeArray);

				// Logs the node text followed directly by the node count, with no separator
				// between them.
				debug.Debug("test nodes is: " + nodes.ToString() + nodes.GetNodeCount().ToString());
				return nodes;
			}
		}
	}
}
