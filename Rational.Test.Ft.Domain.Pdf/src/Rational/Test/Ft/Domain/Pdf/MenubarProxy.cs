/*
 * Maps a window's menu bar as a test object with role "MenuBar" and carries out drags on it. Drag
 * and NClickDrag first resolve each endpoint's menu handle and compare it with the window's
 * top-level menu. They go on only if one endpoint lies on that bar and the other is on the bar too
 * or in one of its direct popups. They then convert both endpoints to screen points and pass the
 * gesture to BaseChannelScreen. GetMenuChildren falls back to the proxy's child objects when the
 * base class finds no names.
 */
namespace Rational.Test.Ft.Domain.Pdf
{
    using System;
    using System.Drawing;
    using Rational.Test.Ft;
    using Rational.Test.Ft.Script;
    using Rational.Test.Ft.Sys;
    using Rational.Test.Ft.Sys.Graphical;
    using Point = System.Drawing.Point;

    [Supports(11), Supports(12)]
    public class MenubarProxy : MenuCommon
    {
        public MenubarProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
        {
        }

        public override bool ShouldBeMapped()
        {
            return true;
        }

        public override string GetRole()
        {
            return "MenuBar";
        }

        /// <summary>
        /// A null subitem leaves its handle at IntPtr.Zero, so it never matches the bar handle on
        /// its own.
        /// </summary>
        protected override void Drag(MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
        {
            IntPtr hWnd = this.GetHWnd(null);
            IntPtr hMenu = MenuBarLayer.GetMenu(hWnd);
            IntPtr subMenuHandle = IntPtr.Zero;
            IntPtr hSubMenu = IntPtr.Zero;
            if (subitem1 != null)
            {
                subMenuHandle = this.GetSubMenuHandle(subitem1);
            }
            if (subitem2 != null)
            {
                hSubMenu = this.GetSubMenuHandle(subitem2);
            }
            // At least one endpoint must be on the top-level bar; a drag between two popups, or
            // with both subitems null, is rejected.
            if ((subMenuHandle != hMenu) && (hSubMenu != hMenu))
            {
                throw new UnableToPerformActionException();
            }
            // This runs only when exactly one endpoint is on the bar. The other endpoint's menu
            // must then be a direct popup of the bar. For example, dragging from the bar to an
            // item in the popup with handle X makes X the target, and the loop below must find a
            // top-level index whose submenu is X.
            if (((subMenuHandle == hMenu) && (subMenuHandle != hSubMenu)) || ((hSubMenu == hMenu) && (subMenuHandle != hSubMenu)))
            {
                IntPtr targetMenu;
                if (subMenuHandle == hMenu)
                {
                    targetMenu = hSubMenu;
                }
                else
                {
                    targetMenu = subMenuHandle;
                }
                // If the bar has zero items, the loop leaves subMenu at IntPtr.Zero, so only a
                // Zero target passes.
                int menuItemCount = MenuBarLayer.GetMenuItemCount(hMenu);
                IntPtr subMenu = IntPtr.Zero;
                for (int i = 0; i < menuItemCount; i++)
                {
                    subMenu = MenuBarLayer.GetSubMenu(hMenu, i);
                    if (subMenu == targetMenu)
                    {
                        break;
                    }
                }
                // If the scan ends without a match, subMenu holds the last item's submenu, which
                // differs from the target.
                if (subMenu != targetMenu)
                {
                    throw new UnableToPerformActionException();
                }
            }
            // An explicit point is unboxed to Point and placed relative to its subitem; without
            // one, the subitem's default screen point is used.
            Point pA = (pt1 == null) ? this.GetScreenPoint(subitem1) : this.GetScreenPoint(subitem1, (Point) pt1);
            BaseChannelScreen.Drag(modifiers, pA, (pt2 == null) ? this.GetScreenPoint(subitem2) : this.GetScreenPoint(subitem2, (Point) pt2));
        }

        /// <summary>
        /// The endpoint validation is the same as in Drag; clickCount is passed through unchanged
        /// to the screen-level gesture.
        /// </summary>
        protected override void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, object pt1, Subitem subitem2, object pt2)
        {
            IntPtr hWnd = this.GetHWnd(null);
            IntPtr hMenu = MenuBarLayer.GetMenu(hWnd);
            IntPtr subMenuHandle = IntPtr.Zero;
            IntPtr hSubMenu = IntPtr.Zero;
            if (subitem1 != null)
            {
                subMenuHandle = this.GetSubMenuHandle(subitem1);
            }
            if (subitem2 != null)
            {
                hSubMenu = this.GetSubMenuHandle(subitem2);
            }
            if ((subMenuHandle != hMenu) && (hSubMenu != hMenu))
            {
                throw new UnableToPerformActionException();
            }
            if (((subMenuHandle == hMenu) && (subMenuHandle != hSubMenu)) || ((hSubMenu == hMenu) && (subMenuHandle != hSubMenu)))
            {
                IntPtr targetMenu;
                if (subMenuHandle == hMenu)
                {
                    targetMenu = hSubMenu;
                }
                else
                {
                    targetMenu = subMenuHandle;
                }
                int menuItemCount = MenuBarLayer.GetMenuItemCount(hMenu);
                IntPtr subMenu = IntPtr.Zero;
                for (int i = 0; i < menuItemCount; i++)
                {
                    subMenu = MenuBarLayer.GetSubMenu(hMenu, i);
                    if (subMenu == targetMenu)
                    {
                        break;
                    }
                }
                if (subMenu != targetMenu)
                {
                    throw new UnableToPerformActionException();
                }
            }
            Point pA = (pt1 == null) ? this.GetScreenPoint(subitem1) : this.GetScreenPoint(subitem1, (Point) pt1);
            BaseChannelScreen.NClickDrag(clickCount, modifiers, pA, (pt2 == null) ? this.GetScreenPoint(subitem2) : this.GetScreenPoint(subitem2, (Point) pt2));
        }
        /// <summary>
        /// The parameterless form resolves the same handle as GetHWnd(null), which the drag methods
        /// use.
        /// </summary>
        public override IntPtr GetHWnd()
        {
            return this.GetHWnd(null);
        }

        public override string[] GetMenuChildren(IntPtr hWnd, IntPtr hMenu, ProxyTestObject proxy)
        {
            string[] menuChildren = base.GetMenuChildren(hWnd, hMenu, proxy);
            // The fallback runs only when the base lookup returns null and a proxy is available.
            if ((menuChildren == null) && (proxy != null))
            {
                ProxyTestObject[] children = proxy.GetChildren();
                if (children != null)
                {
                    menuChildren = new string[children.Length];
                    for (int i = 0; i < children.Length; i++)
                    {
                        Rectangle rectangle = ((IWinControl) children[i].GetObject()).Rectangle;
                        // A child whose width and height are both zero gets a null entry instead
                        // of being skipped, so each name keeps its child's index. For example,
                        // three children where the second is 0×0 yield {name, null, name}. A child
                        // that is only zero in width still gets its name.
                        if ((rectangle.Width == 0) && (rectangle.Height == 0))
                        {
                            menuChildren[i] = null;
                        }
                        else
                        {
                            menuChildren[i] = ((IWinControl) children[i].GetObject()).GetUsableName();
                        }
                    }
                }
            }
            return menuChildren;
        }

        public override IntPtr GetMenu(IntPtr hWnd)
        {
            // The comparison is an exact, case-sensitive match, so only the descriptive name
            // "System" switches to the window's system menu popup.
            if (this.GetDescriptiveName().Equals("System"))
            {
                return MenuBarLayer.GetSystemMenuPopup(hWnd);
            }
            return MenuBarLayer.GetMenu(hWnd);
        }
    }
}
