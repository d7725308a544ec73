using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    #region Implementation of NonClientSubobject Class
    /// <summary>
    /// Provides implementation for all nonclient subobjects that need to be supported.
    /// </summary>
    public abstract class NonClientSubobject
    {
        /// <summary>
        /// The control the nonclient subobject is on.
        /// </summary>
        protected IWinControl window;

        /// <summary>
        /// Points to the window handle.
        /// </summary>
        protected IntPtr hwnd;

        /// <summary>
        /// Stores the control the nonclient subobject is on.
        /// </summary>
        /// <param name="window">IWinControl object.</param>
        public NonClientSubobject(IWinControl window)
        {
            // Only the control is stored here; the handle field stays zero, so subclasses must use
            // whichever one their constructor set.
            this.window = window;
        }

        /// <summary>
        /// Stores the Handle of the window the nonclient subobject is on.
        /// </summary>
        /// <param name="Hwnd">Window handle.</param>
        public NonClientSubobject(IntPtr Hwnd)
        {
            // Only the handle is stored here; the window field stays null.
            this.hwnd = Hwnd;
        }
    }
    #endregion

    /// <summary>
    /// Provides implementation to get the ScrollBar information.
    /// </summary>
    public class NCScrollBar : NonClientSubobject
    {
        #region Constants and Enums
        #region STATE_SYSTEM_Constants
        /// <summary>
        /// These match the accessibility state bits reported in the scrollbar's state array.
        /// </summary>
        private const int STATE_SYSTEM_INVISIBLE = 0x00008000;
        private const int STATE_SYSTEM_OFFSCREEN = 0x00010000;
        private const int STATE_SYSTEM_UNAVAILABLE = 0x00000001;
        #endregion

        #region ScrollBarComponent Enum
        /// <summary>
        ///  Enumeration to indicate the component of the ScrollBar on which a mouseaction needs to be performed.
        /// </summary>
        public enum ScrollBarComponent
        {
            /// <summary>
            /// Neither the thumb nor the arrows
            /// </summary>
            None,
            /// <summary>
            /// Up arrow for a vertical ScrollBar
            /// </summary>
            TopArrow,
            /// <summary>
            /// Thumb that scrolls proportionately on the ScrollBar's track
            /// </summary>
            Thumb,
            /// <summary>
            /// Down arrow for a vertical ScrollBar
            /// </summary>
            BottomArrow,
            /// <summary>
            /// Left arrow for a horizontal ScrollBar
            /// </summary>
            LeftArrow,
            /// <summary>
            /// Right arrow for a horizontal ScrollBar
            /// </summary>
            RightArrow
        }
        #endregion
        #endregion

        #region Private Variable Declarations

        private bool isVerticalScrollBar = false;

        #endregion

        #region Implementation of Properties
        /// <summary>
        /// Stores the ScrollBarInfo object.
        /// </summary>
        protected Win32Layer.ScrollBarInfo scrollBarInfo;

        /// <summary>
        /// Stores the ScrollInfo object.
        /// </summary>
        protected Win32Layer.ScrollInfo scrollInfo;

        /// <summary>
        /// Arrow sizes come from system metrics, read once per process and shared by every
        /// instance.
        /// </summary>
        private static int scrollArrowWidth;
        private static int scrollArrowHeight;

        static NCScrollBar()
        {
            // The -1 values are overwritten by the metric calls right below.
            scrollArrowWidth = -1;
            scrollArrowHeight = -1;
            // Vertical scrollbar width. This is same as the syetem metrix for CXVSCROLL.
            scrollArrowWidth = Win32Layer.GetSystemMetrics(2);
            // Horizontal scrollbar height. This is same as the syetem metrix  for CYHSCROLL.
            scrollArrowHeight = Win32Layer.GetSystemMetrics(3);
        }
        #endregion

        #region Public Methods and Properties
        /// <summary>
        /// Gets the minimum scrollbar position.
        /// </summary>
        public int Minimum
        {
            get
            {
                return scrollInfo.nMin;
            }
        }

        /// <summary>
        /// Gets the maximum scrollbar position.
        /// </summary>
        public int Maximum
        {
            get
            {
                return scrollInfo.nMax;
            }
        }

        /// <summary>
        /// Gets the page size of the scrollbar.
        /// </summary>
        public uint PageSize
        {
            get
            {
                return scrollInfo.nPage;
            }
        }

        /// <summary>
        /// Gets the thumb postion.
        /// </summary>
        public int Positon
        {
            get
            {
                return scrollInfo.nPos;
            }
        }

        /// <summary>
        /// Returns true if the scrollbar is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                // The first state entry describes the whole bar. The bar counts as visible only
                // when none of the invisible, offscreen or unavailable bits is set.
                return (scrollBarInfo.rgstate[0]
                        & (STATE_SYSTEM_INVISIBLE
                        | STATE_SYSTEM_OFFSCREEN
                        | STATE_SYSTEM_UNAVAILABLE)) == 0;
            }
        }

        /// <summary>
        /// If the scrollbar is vertical or horizontal.
        /// </summary>
        public bool IsVertical
        {
            get
            {
                return this.isVerticalScrollBar;
            }
        }

        /// <summary>
        /// The thumbs bounding rectangle.
        /// </summary>
        public Rectangle Thumb
        {
            get
            {
                // The thumb offsets are relative to the bar. For example, a bar top of 200 with a
                // thumb top of 20 and a thumb bottom of 60 gives y = 220 and height = 40. The
                // width is the system arrow width.
                if (this.isVerticalScrollBar)
                {
                    return new Rectangle(
                        scrollBarInfo.rectScrollBar.left,
                        scrollBarInfo.rectScrollBar.top + scrollBarInfo.xyThumbTop,
                        NCScrollBar.scrollArrowWidth,
                        scrollBarInfo.xyThumbBottom - scrollBarInfo.xyThumbTop);
                }
                else
                {
                    // On a horizontal bar the same offsets run along x. Math.Abs keeps the width
                    // non-negative. The height is the system arrow height.
                    return new Rectangle(
                        scrollBarInfo.rectScrollBar.left + scrollBarInfo.xyThumbTop,
                        scrollBarInfo.rectScrollBar.top,
                        Math.Abs(scrollBarInfo.xyThumbBottom - scrollBarInfo.xyThumbTop),
                        NCScrollBar.scrollArrowHeight);
                }
            }
        }

        /// <summary>
        /// Bounding rectangle of the top arrow for a vertical scrollbar.
        /// </summary>
        public Rectangle TopArrow
        {
            get
            {
                // The arrow sits at the bar's top-left corner and is sized from system metrics,
                // not from the bar's actual size.
                return new Rectangle(
                    scrollBarInfo.rectScrollBar.left,
                    scrollBarInfo.rectScrollBar.top,
                    NCScrollBar.scrollArrowWidth,
                    NCScrollBar.scrollArrowHeight);
            }
        }

        /// <summary>
        /// Bounding rectangle of the left arrow for a horizontal scrollbar.
        /// </summary>
        public Rectangle LeftArrow
        {
            get
            {
                // Same rectangle as TopArrow; the two differ only in which orientation they are
                // used for.
                return new Rectangle(
                    scrollBarInfo.rectScrollBar.left,
                    scrollBarInfo.rectScrollBar.top,
                    NCScrollBar.scrollArrowWidth,
                    NCScrollBar.scrollArrowHeight);
            }
        }

        /// <summary>
        /// Bounding rectangle of the bottom arrow for a vertical scrollbar.
        /// </summary>
        public Rectangle BottomArrow
        {
            get
            {
                // Anchored to the bar's bottom edge. For example, bottom = 500 with an arrow
                // height of 17 gives y = 483.
                return new Rectangle(
                        scrollBarInfo.rectScrollBar.left,
                        scrollBarInfo.rectScrollBar.bottom - NCScrollBar.scrollArrowHeight,
                        NCScrollBar.scrollArrowWidth,
                        NCScrollBar.scrollArrowHeight);
            }
        }

        /// <summary>
        /// Bounding rectangle of the right arrow for a horizontal scrollbar.
        /// </summary>
        public Rectangle RightArrow
        {
            get
            {
                // Anchored to the bar's right edge. For example, right = 800 with an arrow width
                // of 17 gives x = 783.
                return new Rectangle(
                        scrollBarInfo.rectScrollBar.right - NCScrollBar.scrollArrowWidth,
                        scrollBarInfo.rectScrollBar.top,
                        NCScrollBar.scrollArrowWidth,
                        NCScrollBar.scrollArrowHeight);
            }
        }

        /// <summary>
        ///  Bounding rectangle of the scrollbar.
        /// </summary>
        public Rectangle ScreenRect
        {
            get
            {
                // Converts the edge coordinates of the bar into width and height. For example,
                // left 10 and right 110 give a width of 100.
                return new Rectangle(
                        scrollBarInfo.rectScrollBar.left,
                        scrollBarInfo.rectScrollBar.top,
                        scrollBarInfo.rectScrollBar.right - scrollBarInfo.rectScrollBar.left,
                        scrollBarInfo.rectScrollBar.bottom - scrollBarInfo.rectScrollBar.top);
            }
        }
        #endregion

        #region Public Method Implementations
        /// <summary>
        /// Constructor of <c>NCScrollBar</c> class.
        /// </summary>
        /// <param name="control">A Scrollbar control (for example; Table Vertical Scrollbar.)</param>
        /// <param name="vertical">Pass true if vertical scrollbar.</param>
        public NCScrollBar(IWinControl control, bool vertical) : base(control)
        {
            this.isVerticalScrollBar = vertical;

            this.scrollBarInfo = new Win32Layer.ScrollBarInfo();
            // The state array is allocated before the size is taken, so the marshalled size and
            // cbSize match what GetScrollBarInfo expects.
            this.scrollBarInfo.rgstate = new int[6];
            // cbSize has to be filled in before the call; the Win32 structure calls depend on it.
            this.scrollBarInfo.cbSize = Marshal.SizeOf(this.scrollBarInfo);
            Win32Layer.GetScrollBarInfo(window.HWND, (uint)(vertical
                        ? Win32Layer.OBJID_VSCROLL : Win32Layer.OBJID_HSCROLL), ref scrollBarInfo);

            this.scrollInfo = new Win32Layer.ScrollInfo();
            // As with the bar info, the size is set before the query runs.
            this.scrollInfo.cbSize = (uint)Marshal.SizeOf(this.scrollInfo);
            // SIF_ALL: range, page, position and track position
            this.scrollInfo.fMask = 0x17;
            Win32Layer.GetScrollInfo(window.HWND, vertical ? Win32Layer.SB_VERT : Win32Layer.SB_HORZ, ref this.scrollInfo);
        }

        /// <summary>
        /// Constructor of <c>NCScrollBar</c> class.
        /// </summary>
        /// <param name="Hwnd">Handle to the window</param>
        /// <param name="vertical">True if vertical scrollbar</param>
        public NCScrollBar(IntPtr Hwnd, bool vertical) : base(Hwnd)
        {
            this.isVerticalScrollBar = vertical;

            this.scrollBarInfo = new Win32Layer.ScrollBarInfo();
            this.scrollBarInfo.rgstate = new int[6];
            this.scrollBarInfo.cbSize = Marshal.SizeOf(this.scrollBarInfo);
            // Same sequence as the control constructor, but it queries the stored handle.
            Win32Layer.GetScrollBarInfo(this.hwnd, (uint)(vertical
                        ? Win32Layer.OBJID_VSCROLL : Win32Layer.OBJID_HSCROLL), ref this.scrollBarInfo);

            this.scrollInfo = new Win32Layer.ScrollInfo();
            this.scrollInfo.cbSize = (uint)Marshal.SizeOf(this.scrollInfo);
            // SIF_ALL: range, page, position and track position
            this.scrollInfo.fMask = 0x17;
            Win32Layer.GetScrollInfo(this.hwnd, vertical ? Win32Layer.SB_VERT : Win32Layer.SB_HORZ, ref this.scrollInfo);
        }

        /// <summary>
        /// Determine if a point is within one of the bounding rectanges of the scrollbar's components.
        /// </summary>
        /// <param name="screenPoint">Screen point</param>
        /// <returns>Scrollbar component.</returns>
        public ScrollBarComponent HitTest(Point screenPoint)
        {
            // Arrows are tested before the thumb. A point on the vertical track below the thumb
            // also counts as the bottom arrow, while a point on the track above the thumb returns
            // None.
            if (isVerticalScrollBar)
            {
                if (TopArrow.Contains(screenPoint))
                {
                    return ScrollBarComponent.TopArrow;
                }
                else if (BottomArrow.Contains(screenPoint)
                    || (screenPoint.Y > Thumb.Bottom))
                {
                    //- Workaround:
                    //- Point lies beyond the LastRecord because the Datacontrol
                    //- has extra space at the bottm of it which is not included in
                    //- the scrollbar Rect.
                    //- Dragging down by pressing the leftbutton on floating
                    //- point does not work, hence returing the Bottom arrow rectangle
                    //- Same applies for the rightmost record too.
                    return ScrollBarComponent.BottomArrow;
                }
            }
            else
            {
                // A horizontal bar has no equivalent of the below-thumb rule; a point on its track
                // outside the thumb returns None.
                if (LeftArrow.Contains(screenPoint))
                {
                    return ScrollBarComponent.LeftArrow;
                }
                else if (RightArrow.Contains(screenPoint))
                {
                    return ScrollBarComponent.RightArrow;
                }
            }
            if (Thumb.Contains(screenPoint))
            {
                return ScrollBarComponent.Thumb;
            }
            return ScrollBarComponent.None;
        }
        #endregion
    }
}
