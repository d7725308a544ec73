using System;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;
using System.Drawing;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{

    /// Proxy class for the Menupopup object type.

    [SupportsAttribute(SupportLevel.DISTRIBUTED)]
    public class MenupopupProxy : MenuCommon
	{
		// ===========================
        // CONSTRUCTORS / DESTRUCTOR
        // ===========================

		/// Constructor
		public MenupopupProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}

		// ===========================
	    // PUBLIC METHODS
		// ===========================

		public override bool ShouldBeMapped()
		{
            return true;
        }

		public override String GetRole()
		{
            return "PopupMenu";
		}

        /// <summary>Process the <see cref="IMouseActionInfo"/> object.</summary>
        ///
        /// <param name="action">an instance of <see cref="IMouseActionInfo"/> object</param>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {            
            // For a system popup while the menubar is hidden, the base class handles the action
            // directly, skipping the forwarding below.
            if (GetDescriptiveName().Equals("System"))
            {
                WinProxy menubar = GetMenubarProxy();
                if (menubar != null)
                {
                    if (!((IWinControl)menubar.GetObject()).Visible)
                    {
                        // you get references to system menu only from the menubar
                        base.ProcessMouseEvent(action);
                        return;
                    }
                }                
            }
            // Forwarding order: the nearest enclosing menu item or popup first, then a menubar
            // that is not iconified, and only then the base class.
            WinProxy next = GetNextMenuItemOrPopup();
            if (next != null)
            {
                next.ProcessMouseEvent(action);
                return;
            }
            WinProxy menubarParent = GetMenubarProxy();
            if (menubarParent != null && !((IWinControl) menubarParent.GetObject()).IsIconified)
            {
                menubarParent.ProcessMouseEvent(action);
                return;
            }
            base.ProcessMouseEvent(action);
        }

        /// <summary>
        /// Walks accessible parents until it finds a menu item or popup proxy. It stops with null
        /// as soon as an ancestor has no proxy or there is no further parent.
        /// </summary>
        private WinProxy GetNextMenuItemOrPopup()
        {
            IWinControl controlOrParent = (IWinControl) GetObject();
            IWinControl parentWnd = controlOrParent.AccessibleParent;
            ProxyTestObject parentProxyObj = domain.GetProxy(parentWnd, channel);
            while (parentProxyObj != null)
            {
                if (parentProxyObj is MenuitemProxy || parentProxyObj is MenupopupProxy)
                {
                    break;
                }

                parentWnd = parentWnd.AccessibleParent;
                parentProxyObj = parentWnd == null ? null : domain.GetProxy(parentWnd, channel);                
            }
            return (WinProxy)parentProxyObj;
        }

        /// <summary>Drag from a point on one subitem to a point on another subitem.  Mouse-down is first performed on the first subitem, then dragged to the second subitem, before releasing the mouse button at that point.</summary>
        ///
        /// <param name="modifiers"><a href="{@docRoot}/RationalTestScriptEditor/BasisLibrary/MouseModifiers_Overview.htm">MouseModifiers</a> during this verification point </param>
        /// <param name="subitem1">the subitem on which to mouse-down </param>
        /// <param name="pt1">specified point where the mouse-down is performed.   The point values are relative to the top-left corner of subitem1, or if null, the center of subitem1.</param>
        /// <param name="subitem2">the subitem to drag the mouse to before releasing it.  You cannot drag to a point on another menu.</param>
        /// <param name="pt2">specified point where the mouse is to be dragged before releasing.  The point values are relative to the top-left corner of subitem2, or if null, the center of subitem2.
        /// </param>
        /// <example>
        /// The following sample code performs an action while dragging the mouse over popup menus.
        /// <code>menuitem1.Drag(MouseModifiers.LeftButton, new Text("File"), null, new Text("New..."), null);
        /// myObject.MenuSelect(menuitem1, menuitem2);
        /// verifyMenu(menuitem2);
        /// menuitem2.Drag(MouseModifiers.LeftButton, new Text("New..."), null, new Text("Project"), new Point(0, 0));
        /// myObject.MenuSelect(menuitem1, menuitem2); // close the menu
        /// </code>
        /// </example>
        protected override void Drag(MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
		{
			IntPtr menuHandle1 = IntPtr.Zero;
			IntPtr menuHandle2 = IntPtr.Zero;
			if (subitem1 != null)
			{
                menuHandle1 = GetSubMenuHandle(subitem1);
			}
			if (subitem2 != null)
			{
                menuHandle2 = GetSubMenuHandle(subitem2);
			}
			// Both subitems must lie on the same menu handle. A null subitem counts as zero, so a
			// single null subitem fails whenever the other has a real handle.
			if (menuHandle1 != menuHandle2)
			{
				throw new UnableToPerformActionException();
			}
			// A null point means the subitem's center; otherwise the point is an offset from the
			// subitem's top-left corner.
			Point fromPoint = (pt1 == null) ? GetScreenPoint(subitem1) : GetScreenPoint(subitem1, (Point) pt1);
			Point toPoint = (pt2 == null) ? GetScreenPoint(subitem2) : GetScreenPoint(subitem2, (Point) pt2);
			BaseChannelScreen.Drag(modifiers, fromPoint, toPoint);

        }

        /// <summary>
		/// Do a multi click drag from a point on one subitem to a point on another subitem.
		/// Mouse-down is first performed on the first subitem, then dragged to the second subitem, 
		/// before releasing the mouse button at that point.
		/// </summary>
        /// <param name="clickCount"><a href="{@docRoot}/BasisLibrary/ClickType_Overview.htm">ClickType.Single or Double</a> </param>
		/// <param name="modifiers">
		/// <a href="{@docRoot}/BasisLibrary/MouseModifiers_Overview.htm">
		/// MouseModifiers
		/// </a>
		/// during this verification point
		/// </param>
		/// <param name="subitem1">the subitem on which to mouse-down</param>
		/// <param name="pt1">
		/// specified point where the mouse-down is performed.
		/// The point values are relative to the top-left corner of subitem1, or if null, the center of subitem1.
		/// </param>
		/// <param name="subitem2">the subitem to drag the mouse to before releasing it.  You cannot drag to a point on another menu.</param>
		/// <param name="pt2">
		/// specified point where the mouse is to be dragged before releasing.
		/// The point values are relative to the top-left corner of subitem2, or if null, the center of subitem2.
		/// </param>
		protected override void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
		{
			IntPtr menuHandle1 = IntPtr.Zero;
			IntPtr menuHandle2 = IntPtr.Zero;
			if (subitem1 != null)
			{
                menuHandle1 = GetSubMenuHandle(subitem1);
			}
			if (subitem2 != null)
			{
                menuHandle2 = GetSubMenuHandle(subitem2);
			}
			// Same rule as Drag: both ends of the drag must be on one menu handle.
			if (menuHandle1 != menuHandle2)
			{
				throw new UnableToPerformActionException();
			}
			Point fromPoint = (pt1 == null) ? GetScreenPoint(subitem1) : GetScreenPoint(subitem1, (Point) pt1);
			Point toPoint = (pt2 == null) ? GetScreenPoint(subitem2) : GetScreenPoint(subitem2, (Point) pt2);
			BaseChannelScreen.NClickDrag(clickCount, modifiers, fromPoint, toPoint);
		}

		public override IntPtr GetHWnd()
		{
			return GetHWnd(this);
		}

        public override String[] GetMenuChildren(IntPtr hWnd, IntPtr hMenu, ProxyTestObject proxy)
		{
            String[] childNames = base.GetMenuChildren(hWnd, hMenu, proxy);
			// When the base lookup yields null, names are taken from the child proxies. Zero-sized
			// children become null entries so that indexes stay aligned.
			if (childNames == null)
			{
                ProxyTestObject[] childProxies = proxy.GetChildren();
                if (childProxies != null)
                {
                    childNames = new String[childProxies.Length];
                    for (int i = 0; i < childProxies.Length; i++)
                    {
                        Rectangle r = ((IWinControl)childProxies[i].GetObject()).Rectangle;
                        // if the width and height of the rectangle is zero it is a seperator
                        if (r.Width == 0 && r.Height == 0)
                        {
                            childNames[i] = null;
                            continue;
                        }
                        childNames[i] = ((IWinControl)childProxies[i].GetObject()).GetUsableName();
                    }
                }
			}
			return childNames;
		}

        public override IntPtr GetMenu(IntPtr hWnd)
		{            
			// The handle always comes from the system menu popup of the window, whatever this
			// popup is.
			return MenuBarLayer.GetSystemMenuPopup(hWnd);
		}

	}
}
