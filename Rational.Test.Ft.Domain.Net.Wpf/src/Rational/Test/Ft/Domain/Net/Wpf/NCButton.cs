/*
 * Models the title-bar parts of a WPF window as objects that report a type, a Location and a
 * rectangle in window coordinates: the close, maximize, minimize, help and system-menu buttons and
 * the caption. GetButton maps a Win32 hit-test code to the matching subclass and falls back to a
 * plain NCButton of type Unknown. Border sizes are measured by sending WM_NCHITTEST to the window
 * one pixel at a time until the result stops being a border. Button rectangles are then laid out
 * from those borders using the system caption button size. Which buttons exist is kept in static
 * flags shared by every instance, so a setter called on one object changes the layout computed by
 * all of them.
 */
using System;
using System.Windows.Interop;
using System.Windows;
using System.Drawing;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys.Graphical;
using NonClientObject = Rational.Test.Ft.Sys.Graphical.Win32Layer.NonClientObject;
using Size = System.Windows.Size;
using Rect = System.Windows.Rect;
using Window = System.Windows.Window;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Base type for title-bar parts; its own Type, Location and ClientRect are Unknown, null and
    /// Rect.Empty, and each subclass overrides all three.
    /// </summary>
    public class NCButton : WpfNonClientSubobject
    {
        protected static int buttonWidth = -1;
        protected static int buttonHeight = -1;

        /// <summary>
        /// Win32 message that asks a window which of its parts lies under a screen point.
        /// </summary>
        private const int WM_NCHITTEST = 0x84;

        /**
         * Types of standard buttons
         */
        public enum NCButtonType : uint
        {
            Unknown = 0,
            Close = 1,
            Maximize,
            Minimize,
            Restore,
            Caption,
            SystemMenu,
            HelpButton
        };

        /// <summary>
        /// Shared by all instances and every window; the Set methods below write these, and
        /// ButtonNumber and the caption layout read them.
        /// </summary>
        public static bool haveMaxMinButton = true;
        public static bool haveSysMenuButton = true;
        public static bool haveCloseButton = true;
        public static bool haveHelpButton = true;

        public NonClientObject buttonType;
        /// <summary>
        /// Hit-test codes without a dedicated subclass, such as the border codes, produce a plain
        /// NCButton.
        /// </summary>
        public static NCButton GetButton(Window window, NonClientObject type)
        {
            switch (type)
            {
                case NonClientObject.HTCLOSE:
                    return new NCClose(window);
                case NonClientObject.HTMAXIMIZE:
                    return new NCMaximize(window);
                case NonClientObject.HTMINBUTTON:
                    return new NCMinimize(window);
                case NonClientObject.HTCAPTION:
                    return new NCCaption(window);
                case NonClientObject.HTSYSMENU:
                    return new NCSystemMenu(window);
                case NonClientObject.HTHELP:
                    return new NCHelp(window);

            }

            return new NCButton(window);

        }

        public void SetMaxMinButtonInfo(Boolean visible)
        {
            haveMaxMinButton = visible;
        }

        public void SetSystemMenu(Boolean visible)
        {
            haveSysMenuButton = visible;
        }
        public void SetCloseButton(Boolean visible)
        {
            haveCloseButton = visible;
        }

        public void SetHelpButton(Boolean visible)
        {
            haveHelpButton = visible;
        }

        
        /// <summary>
        /// Counts the caption buttons, with maximize and minimize counted as a pair; with every
        /// flag set the total is 5, and without the help button it is 4.
        /// </summary>
        public virtual int ButtonNumber
        {
            get
            {
                return (haveMaxMinButton ? 2 : 0) + (haveSysMenuButton ? 1 : 0) + (haveCloseButton ? 1 : 0)+(haveHelpButton?1:0);

            }
        }

        public virtual bool SysMenuButton
        {
            get
            {
                return haveSysMenuButton;
            }
        }
        public NCButton(Window window) : base(window)
        {
            
        }
        public virtual NCButtonType Type
        {
            get
            {
                return NCButtonType.Unknown;
            }
        }
        public virtual Location Location
        {
            get
            {
                return null;
            }

        }
        public virtual System.Windows.Rect ClientRect
        {
            get
            {
                return Rect.Empty;
            }
        }




        /// <summary>
        /// Packs the point into lParam with x in the low 16 bits and y in the high 16 bits, so
        /// (100, 50) becomes 100 + 50 * 65536 = 3276900, and returns the window's hit-test code for
        /// that point.
        /// </summary>
        protected NonClientObject GetNonClientObject(System.Drawing.Point screenPt)
        {
            WindowInteropHelper helper = new WindowInteropHelper(window);
            return (NonClientObject)Win32Layer.SendMessage(helper.Handle, WM_NCHITTEST, 0, screenPt.X + (screenPt.Y << 16));


        }
        /// <summary>
        /// Walks down from the middle of the top edge while the hit test reports top border, then
        /// steps back one row; if rows Top to Top+3 are border and Top+4 is not, the result is 3,
        /// and it is -1 when the starting point is not border at all.
        /// </summary>
        public virtual double UpperBorderHeight
        {
            get
            {
                System.Drawing.Point ptTop = new System.Drawing.Point((int)window.Left + (int)window.RenderSize.Width / 2, (int)window.Top);
                System.Drawing.Point ptMov = ptTop;
                NonClientObject type = GetNonClientObject(ptMov);
                while ((type == NonClientObject.HTTOP || type == NonClientObject.HTBORDER))
                {
                    ptMov.Y++;
                    type = GetNonClientObject(ptMov);
                }
                ptMov.Y = ptMov.Y - 1;
                return ptMov.Y - ptTop.Y;
            }
        }

        /// <summary>
        /// Walks right from a point 6 pixels below the top of the left edge while the hit test
        /// reports border, then steps back one column; if columns Left to Left+3 are border, the
        /// result is 3.
        /// </summary>
        public virtual int LeftBorderWidth
        {
            get
            {
                System.Drawing.Point ptLeft = new System.Drawing.Point((int)window.Left, (int)window.Top+6);
                System.Drawing.Point ptMov = ptLeft;
                NonClientObject type = GetNonClientObject(ptMov);
                while ((type == NonClientObject.HTTOPLEFT || type == NonClientObject.HTBORDER))
                {
                    ptMov.X++;
                    type = GetNonClientObject(ptMov);
                }
                ptMov.X = ptMov.X - 1;
                return ptMov.X - ptLeft.X;
            }
        }

        /// <summary>
        /// Walks left from the window's last column while the hit test reports border, then steps
        /// forward to the innermost border column and measures from the right edge; with Left 100,
        /// width 500 and columns 596 to 599 as border, the loop stops at 595, moves to 596 and
        /// returns 600 - 596 = 4.
        /// </summary>
        public virtual int RightBorderWidth
        {
            get
            {
                System.Drawing.Point ptRight = new System.Drawing.Point((int)(window.Left + window.RenderSize.Width -1), (int)window.Top+6);
                System.Drawing.Point ptMov = ptRight;
                NonClientObject type = GetNonClientObject(ptMov);
                while ((type == NonClientObject.HTTOPRIGHT || type == NonClientObject.HTBORDER))
                {
                    ptMov.X--;
                    type = GetNonClientObject(ptMov);
                }
                ptMov.X = ptMov.X + 1;
                return (int)(window.Left + window.RenderSize.Width - ptMov.X);
            }
        }


    }
    public class NCClose : NCButton
    {
        public NCClose(Window window) : base(window)
        {
        }
        public override NCButtonType Type
        {
            get
            {
                return NCButtonType.Close;
            }
        }
        public override Location Location
        {
            get
            {
                return Location.GetCloseButton();
            }
        }

        /// <summary>
        /// Places the button one caption-button width in from the right border and one pixel below
        /// the top border; with width 500, right border 4 and button width 36, x is 460.
        /// </summary>
        public override System.Windows.Rect ClientRect
        {
            get
            {
                Size buttonSize = new Size(SystemParameters.WindowCaptionButtonWidth, SystemParameters.WindowCaptionButtonHeight);
                double x = window.RenderSize.Width - (RightBorderWidth + buttonSize.Width);
                double y = UpperBorderHeight + 1;
                return new System.Windows.Rect(x, y, buttonSize.Width, buttonSize.Height);
            }
        }
    }
    public class NCMaximize : NCButton
    {
        public NCMaximize(Window window) : base(window)
        {
        }

        public override NCButtonType Type
        {
            get
            {
                return NCButtonType.Maximize;
            }
        }
        public override Location Location
        {
            get
            {
                return Location.GetMaximizeButton();
            }
        }

        public override System.Windows.Rect ClientRect
        {
            get
            {
                Size buttonSize = new Size(SystemParameters.WindowCaptionButtonWidth, SystemParameters.WindowCaptionButtonHeight);
                // Maximize sits second from the right, two button widths in from the right border.
                double x = window.RenderSize.Width - (RightBorderWidth + buttonSize.Width * 2);
                double y = UpperBorderHeight + 1;
                return new System.Windows.Rect(x, y, buttonSize.Width, buttonSize.Height);
            }
        }
    }
    public class NCMinimize : NCButton
    {
        public NCMinimize(Window window) : base(window)
        {
        }
        public override NCButtonType Type
        {
            get
            {
                return NCButtonType.Minimize;
            }
        }
        public override Location Location
        {
            get
            {
                return Location.GetMinimizeButton();
            }
        }
        public override System.Windows.Rect ClientRect
        {
            get
            {
                Size buttonSize = new Size(SystemParameters.WindowCaptionButtonWidth, SystemParameters.WindowCaptionButtonHeight);
                // Minimize sits third from the right, three button widths in from the right
                // border.
                double x = window.RenderSize.Width - (RightBorderWidth + buttonSize.Width * 3);
                double y = UpperBorderHeight + 1;
                return new System.Windows.Rect(x, y, buttonSize.Width, buttonSize.Height);
            }
        }
    }
    public class NCCaption : NCButton
    {
        public NCCaption(Window window) : base(window)
        {
        }
        public override NCButtonType Type
        {
            get
            {
                return NCButtonType.Caption;
            }
        }
        public override Location Location
        {
            get
            {
                return Location.GetCaption();
            }
        }
        /// <summary>
        /// The caption starts after the left border, plus one button width when the system-menu
        /// flag is set, plus one pixel; its width is what remains after both borders and
        /// ButtonNumber buttons. With width 500, left 3, right 4, button width 36 and all five
        /// buttons, x is 40 and the width is 500 - (180 + 3 + 4) = 313.
        /// </summary>
        public override System.Windows.Rect ClientRect
        {
            get
            {
                Size buttonSize = new Size(SystemParameters.WindowCaptionButtonWidth, SystemParameters.WindowCaptionButtonHeight);
                double leftWidth = LeftBorderWidth;
                double rightWidth = RightBorderWidth;
                int number = ButtonNumber;
                double x = leftWidth + (SysMenuButton ? buttonSize.Width : 0) + 1;
                double y = UpperBorderHeight + 1;
                return new System.Windows.Rect(x, y, window.RenderSize.Width - (buttonSize.Width * number + leftWidth + rightWidth), buttonSize.Height);
            }
        }
    }
    public class NCSystemMenu : NCButton
    {
        public NCSystemMenu(Window window) : base(window)
        {
        }
        public override NCButtonType Type
        {
            get
            {
                return NCButtonType.SystemMenu;
            }
        }
        public override Location Location
        {
            get
            {
                return Location.GetSystemMenu();
            }
        }
        /// <summary>
        /// The system-menu button sits at the far left, one pixel inside the left border.
        /// </summary>
        public override System.Windows.Rect ClientRect
        {
            get
            {
                Size buttonSize = new Size(SystemParameters.WindowCaptionButtonWidth, SystemParameters.WindowCaptionButtonHeight);
                double x = LeftBorderWidth;
                double y = UpperBorderHeight + 1;
                return new System.Windows.Rect(x + 1, y, buttonSize.Width, buttonSize.Height);
            }
        }
    }
    public class NCHelp : NCButton
    {
        public NCHelp(Window window) : base(window)
        {
        }
        public override NCButtonType Type
        {
            get
            {
                return NCButtonType.HelpButton;
            }
        }
        public override Location Location
        {
            get
            {
                return Location.GetContextHelpButton();
            }
        }
        public override System.Windows.Rect ClientRect
        {
            get
            {
                Size buttonSize = new Size(SystemParameters.WindowCaptionButtonWidth, SystemParameters.WindowCaptionButtonHeight);
                // Uses the same horizontal offset as the maximize button, two button widths in
                // from the right border.
                double x = window.RenderSize.Width - (RightBorderWidth + buttonSize.Width * 2);
                double y = UpperBorderHeight + 1;
                return new System.Windows.Rect(x, y, buttonSize.Width, buttonSize.Height);
            }
        }
    }

}
