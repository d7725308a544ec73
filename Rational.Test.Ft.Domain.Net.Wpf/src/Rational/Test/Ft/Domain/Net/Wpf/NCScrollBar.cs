/*
 * Wraps a WPF ScrollBar found inside a control and reports the screen rectangles of its parts.
 * There are two ways to locate the bar. One is a depth-first search of the visual tree for the
 * first visible bar with a given orientation. The other hit-tests a screen point and climbs visual
 * parents until it reaches a ScrollBar. The bar that is found is kept in one field, which the
 * orientation, visibility and geometry members all read. Arrow rectangles are the gap between the
 * bar's outer bounds and its Track bounds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    public class NCScrollBar
    {
        /// <summary>
        /// The located scroll bar, or null when no lookup found one. Only isVisible checks for
        /// null, so callers should confirm a bar exists before using the orientation or geometry
        /// members.
        /// </summary>
        private ScrollBar myTestobject; 
        private bool isVerticalScrollBar;


        /// <summary>
        /// Defaults to searching for a vertical scroll bar.
        /// </summary>
        public NCScrollBar(FrameworkElement control) : this(control, true){}

        public NCScrollBar(FrameworkElement control, bool isVert)
        {
            if(isVert == true)
            {
                isVerticalScrollBar = isVert;
            }
            // Leaves myTestobject null when the control contains no visible scroll bar of the
            // requested orientation.
            myTestobject = getScrollBar(control, isVert);
        }

        /// <summary>
        /// pt is in screen coordinates. If no ScrollBar lies under it, myTestobject stays null.
        /// </summary>
        public NCScrollBar(FrameworkElement control, Point pt)
        {
            HitTest(control,pt);
        }

        /// <summary>
        /// Maps the flag to an Orientation and keeps the search result only if it is a ScrollBar;
        /// otherwise it returns null.
        /// </summary>
        protected ScrollBar getScrollBar( FrameworkElement control, bool isVertical)
        {           
            ScrollBar scrollBar = null;
            Orientation orientation;
            Visual visual;
            if (isVertical)
                orientation = Orientation.Vertical;
            else
                orientation = Orientation.Horizontal;
            visual = GetDescendantScroll(control, orientation);
            if (visual != null && visual is ScrollBar)
                scrollBar = (ScrollBar)visual;
            return scrollBar; 
        }

        /// <summary>
        /// Pre-order, depth-first search that returns the first match in child-index order. Popups
        /// are followed through their Child property instead of the visual-children list. Any
        /// exception thrown during the walk is caught, and the value recorded so far is returned.
        /// </summary>
        public static Visual GetDescendantScroll(Visual control, Orientation direction)
        {
            Visual dependencyObject = null;

            try
            {
                if (control == null)
                    return null;
                // Compares the exact runtime type, so a class derived from ScrollBar is not
                // matched itself, though its children are still searched.
                if(control is FrameworkElement && ((control as FrameworkElement).GetType().Equals(typeof(ScrollBar))))
                {
                    // A bar with the wrong orientation, or one that is hidden, is not returned,
                    // but the search continues into its children.
                    if (((ScrollBar)control).Orientation.Equals(direction) && ((ScrollBar)control).IsVisible)
                        return control;
                }

                // Applies the control template before counting children, so templated parts such
                // as a ScrollViewer's bars exist in the visual tree.
                if (control is FrameworkElement) (control as FrameworkElement).ApplyTemplate();
                    
                // A Popup's content is reached through Child, so the search follows it explicitly.
                if (control is System.Windows.Controls.Primitives.Popup)
                    dependencyObject = GetDescendantScroll(((System.Windows.Controls.Primitives.Popup)control).Child, direction); 
                else
                {
                    int count = VisualTreeHelper.GetChildrenCount(control);
                    for (int i = 0; i < count; i++)
                    {
                        // The as-cast yields null for a non-Visual child, and the recursive call
                        // returns null for that child.
                        Visual visualBase = VisualTreeHelper.GetChild(control, i) as Visual;
                        dependencyObject = GetDescendantScroll(visualBase, direction);

                        // Stops at the first child subtree that yields a match, so earlier
                        // children take priority.
                        if (dependencyObject != null)
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return dependencyObject;
        }

        /// <summary>
        /// Converts the screen point to control-local coordinates, hit-tests, then walks up visual
        /// parents from the hit element. If nothing is hit, or no ScrollBar ancestor exists,
        /// myTestobject is left unchanged.
        /// </summary>
        public void HitTest(FrameworkElement cntl, Point pt)
        {
            //Convert the local control coordinate 
            Point localPt = cntl.PointFromScreen(pt);
            DependencyObject hitObject = null;

            HitTestResult hitTest = VisualTreeHelper.HitTest(cntl, localPt);

            if (hitTest != null)
            {
                hitObject = hitTest.VisualHit;
                // Climbs from the hit element, which may be a thumb or arrow inside the bar, until
                // it reaches the owning ScrollBar or the root.
                while (hitObject != null && !(hitObject is ScrollBar))
                {
                    hitObject = VisualTreeHelper.GetParent(hitObject);
                }

                if (hitObject is ScrollBar)
                {
                    myTestobject = (ScrollBar)hitObject;
                }
            }
        }


        /// <summary>
        /// Reads the orientation from the bar's Track rather than from the ScrollBar itself.
        /// </summary>
        public bool isVertical()
        {
            if (myTestobject.Track.Orientation.Equals(Orientation.Vertical))
                return true;
            else
                return false;
        }

        public bool isHorizontal()
        {
            if (myTestobject.Track.Orientation.Equals(Orientation.Horizontal))
                return true;
            else
                return false;
        }

        /// <summary>
        /// The only query that accepts a missing bar; it reports false in that case.
        /// </summary>
        public bool isVisible()
        {
            if (myTestobject != null)
            {
                if (myTestobject.IsVisible)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Screen origin and size are truncated to whole pixels. For example, origin (100.6, 50.2)
        /// with a size of 17x200 gives the rectangle (100, 50, 17, 200).
        /// </summary>
        public Rect ScreenRect
        {
            get
            {
                Point pt = myTestobject.PointToScreen(new Point(0, 0));
                Size size = myTestobject.RenderSize;
                Rect rect = new Rect((int)pt.X, (int)pt.Y, (int)size.Width, (int)size.Height);
                return rect;
            }
        }

        /// <summary>
        /// The Track is the area between the arrow buttons; the arrow rectangles below are derived
        /// from it.
        /// </summary>
        public Rect Track
        {
            get
            {
                Point pt = myTestobject.Track.PointToScreen(new Point(0, 0));
                Size size = myTestobject.Track.RenderSize;
                Rect rect = new Rect((int)pt.X, (int)pt.Y, (int)size.Width, (int)size.Height);
                return rect;
            }
        }

        /// <summary>
        /// The thumb's screen rectangle, located through the bar's Track.
        /// </summary>
        public Rect Thumb
        {
            get
            {                
                Point pt = myTestobject.Track.Thumb.PointToScreen(new Point(0, 0));
                Size size = myTestobject.Track.Thumb.RenderSize;
                Rect rect = new Rect((int)pt.X, (int)pt.Y, (int)size.Width, (int)size.Height);
                return rect;
            }
        }

        /// <summary>
        /// Runs from the bar's top edge down to the Track's top edge, using the Track's width. For
        /// example, a bar top at 50 and a track top at 67 give a height of 17.
        /// </summary>
        public Rect TopArrow
        {
            get
            {
                Point pt = myTestobject.PointToScreen(new Point(0, 0));
                Size size = myTestobject.Track.RenderSize;
                Rect rect = new Rect((int)pt.X, (int)pt.Y, (int)size.Width, (int)(Track.Top - pt.Y));
                return rect;
            }            
        }

        /// <summary>
        /// Starts at the Track's bottom-left corner and extends to the bar's bottom edge. For
        /// example, a track bottom at 233 and a bar bottom at 250 give a height of 17.
        /// </summary>
        public Rect BottomArrow
        {
            get
            {
                Point pt = new Point(Track.Left, Track.Bottom);
                Size size = myTestobject.Track.RenderSize;
                Rect rect = new Rect((int)pt.X, (int)pt.Y, (int)size.Width, (int)(ScreenRect.Bottom - Track.Bottom));
                return rect;
            }
        }

        /// <summary>
        /// The horizontal counterpart of TopArrow: it spans from the bar's left edge to the Track's
        /// left edge, using the Track's height.
        /// </summary>
        public Rect LeftArrow
        {
            get
            {
                Point pt = myTestobject.PointToScreen(new Point(0, 0));
                Size size = myTestobject.Track.RenderSize;                
                Rect rect = new Rect((int)pt.X, (int)pt.Y, (int)(Track.Left - pt.X), (int)size.Height);
                return rect;
            }
        }

        /// <summary>
        /// Starts at the Track's top-right corner and extends to the bar's right edge, using the
        /// Track's height.
        /// </summary>
        public Rect RightArrow
        {
            get
            {
                Point pt = new Point(Track.Right, Track.Top);
                Size size = myTestobject.Track.RenderSize;
                Rect rect = new Rect((int)pt.X, (int)pt.Y, (int)(ScreenRect.Right - Track.Right), (int)size.Height);
                return rect;
            }
        }
    }
}
