/*
 * Resolves a screen point inside a tab control to the deepest visible window under it, so a hit
 * lands on a control in the page rather than on the tab control itself. GetChildAtPoint stores the
 * point and the tab control's bounds in fields, then enumerates windows under the parent through
 * the GetChildAtPointRET callback, which records each window that contains the point and fits
 * strictly inside the current bounds. It then repeats the search under each window it finds,
 * shrinking the bounds each time, until a pass finds nothing deeper. The three fields are scratch
 * state shared by GetChildAtPoint and the callback, so only one search may run at a time.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain;
using Win32Layer = Rational.Test.Ft.Sys.Graphical.Win32Layer;
using Rect = Rational.Test.Ft.Sys.Graphical.Rect;
using Message = Rational.Test.Ft.Util.Message;
using System.Drawing;

namespace Rational.Test.Ft.Domain.Pdf
{
    public class TabControlProxy : GenericProxy
    {
        /// <summary>
        /// Best match found so far; zero means no window has matched.
        /// </summary>
        private IntPtr subjectChildHwnd;
        /// <summary>
        /// Bounds a candidate must fit inside; it starts as the tab control's bounds and shrinks to
        /// each window found.
        /// </summary>
        private Rect subjectChildRect;
        private Point hitScreenPt;
        
        public TabControlProxy( PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject )
            : base(domain, channel, theTestObject)
        {
        }
	
        /// <summary>
        /// Enumeration callback that always returns true, so every window is visited and the last
        /// match in enumeration order wins.
        /// </summary>
        public bool GetChildAtPointRET(IntPtr childWindow, IntPtr param)
        {
            Rect childRect = new Rect();
            if(Win32Layer.IsWindowVisible(childWindow))
            {
                Win32Layer.GetWindowRect(childWindow, ref childRect);

                if(PtInRect(hitScreenPt, childRect) && RectInRect(subjectChildRect, childRect))
                {
                    subjectChildHwnd = childWindow;
                }
            }
            return true;
        }
		
        /// <summary>
        /// Uses strict comparisons, so a point on an edge is outside: with left 10 and right 20, X
        /// 10 fails and X 11 passes.
        /// </summary>
        private bool PtInRect(Point screenPt, Rect rect)
        {
            if ((rect.left < screenPt.X) && (rect.top < screenPt.Y) &&
                (rect.bottom > screenPt.Y) && (rect.right > screenPt.X))
            {
                return true;
            }
            return false;
        }
		
        /// <summary>
        /// True only when rect2 lies within rect1 and is not identical to it. With rect1
        /// (0,0,100,100), a rect2 of (0,0,100,50) passes but an equal rect2 fails, which keeps the
        /// current window from matching itself.
        /// </summary>
        private bool RectInRect(Rect rect1, Rect rect2)
        {
            if (rect2.top == rect1.top && rect2.left == rect1.left && rect2.bottom == rect1.bottom && rect2.right == rect1.right)
            {
                return false;
            }
            if (rect2.top >= rect1.top && rect2.left >= rect1.left && rect2.bottom <= rect1.bottom && rect2.right <= rect1.right)
            {
                return true;
            }
            return false;
        }
        
        public override object GetChildAtPoint(Point pt)
        {
            IWinControl mainWin = theTestObject;

            hitScreenPt = pt;
            // Cleared so that a match from an earlier call cannot leak into this one.
            subjectChildHwnd = IntPtr.Zero;
            System.Drawing.Rectangle bounds = mainWin.Rectangle;
            subjectChildRect = new Rect();
            subjectChildRect.left = bounds.Left;
            subjectChildRect.right = bounds.Right;
            subjectChildRect.top = bounds.Top;
            subjectChildRect.bottom = bounds.Bottom;

            IWinControl screen = mainWin.Parent;


            // Enumerating from the parent also reaches windows that lie over the tab control
            // without being its children. With no parent, or when the parent is the desktop, the
            // search is skipped.
            if(screen != null && screen.HWND != Win32Layer.GetDesktopWindow())
            {
                Win32Layer.EnumChildWindows(screen.HWND, new Win32Layer.EnumChildProc(GetChildAtPointRET), IntPtr.Zero);

                if (subjectChildHwnd != mainWin.HWND)
                {
                    Win32Object child = new Win32Object(subjectChildHwnd);

                    // Each pass narrows the bounds to the found window and searches its
                    // descendants, and it stops when a pass leaves the match unchanged.
                    while (true)
                    {
                        Win32Layer.GetWindowRect(subjectChildHwnd, ref subjectChildRect);
                        IntPtr temp = subjectChildHwnd;
                        Win32Layer.EnumChildWindows(subjectChildHwnd, new Win32Layer.EnumChildProc(GetChildAtPointRET), IntPtr.Zero);

                        if (subjectChildHwnd == temp) 
                            break;
                    }
                }
            }

            // A match is wrapped as a proxy by the domain; otherwise the base class resolves the
            // point.
            if (subjectChildHwnd.ToInt32() != 0)
            {
                Win32Object child = new Win32Object(subjectChildHwnd);

                return domain.GetProxy(child, channel);
            }
            return base.GetChildAtPoint(pt);

        }

	}
}
