/*
 * Makes one subitem of a parent SubitemProxy act as a proxy of its own. Each mouse action and
 * screen-geometry query is forwarded to the parent together with the stored subitem.
 * SetMappableParent must be called before use. Without a parent, the forwarding methods throw
 * UnableToPerformActionException. A SubitemNotFoundException from the parent is turned into that
 * same exception. The proxy reports no children, and its clipping and hit tests are built from the
 * rectangle the parent reports for the subitem.
 */
using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;
using System.Drawing;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary>
    /// This proxy wraps an association between a subitem and its mappable parent (e.g. WinProxy or 
    /// FtBrowserProxy), thereby hiding the subitem and it's associated parent from the
    /// controller (i.e. the AbstractScript).
    /// 
    /// When GuiSubitemTestObject has subitems, it constructs this type of proxy when
    /// needed - calls to proxy's public methods are delegated to the GuiSubitemTestObject parent
    /// via its associated ControllerDriver.
    /// 
    /// It should only be constructed and used it far as specific controllers' script drivers, and 
    /// nowhere else.
    /// </summary>
    public class SubitemObjectProxy : GuiProxy
    {
        // Note that this can't extend SubitemProxy as it has no need for the subitem
        // operators since it is useless to have a subitem of a subitem
        private SubitemProxy parent = null;
        /// <summary>
        /// Passed to the parent on every forwarded call. It stays null until SetSubitem runs, and
        /// nothing here checks it before use.
        /// </summary>
        private Subitem item = null;

        /// <summary>
        /// The constructor leaves both parent and subitem unset, so the two setters below are
        /// needed before any action or query.
        /// </summary>
        public SubitemObjectProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
        {
        }

        public void SetSubitem(Subitem item)
        {
            this.item = item;
        }

        public void SetMappableParent(SubitemProxy parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Turning SubitemNotFoundException into UnableToPerformActionException gives callers one
        /// failure type, whether the parent is missing or the subitem can no longer be found. Other
        /// exceptions from the parent pass through unchanged.
        /// </summary>
        public override void Click(MouseModifiers modifiers)
        {
            if (parent != null)
            {
                try
                {
                    parent.Click(modifiers, item);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// Same forwarding as the plain Click, with the point passed along to the parent unchanged.
        /// </summary>
        public override void Click(MouseModifiers modifiers, Point pt)
        {
            if (parent != null)
            {
                try
                {
                    parent.Click(modifiers, item, pt);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// Double-click forwarding follows the same pattern: no parent, or a missing subitem, both
        /// end in UnableToPerformActionException.
        /// </summary>
        public override void DoubleClick(MouseModifiers modifiers)
        {
            if (parent != null)
            {
                try
                {
                    parent.DoubleClick(modifiers, item);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        public override void DoubleClick(MouseModifiers modifiers, Point pt)
        {
            if (parent != null)
            {
                try
                {
                    parent.DoubleClick(modifiers, item, pt);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// With no points given, the stored subitem is passed as both start and end, so the drag
        /// begins and ends on this same subitem.
        /// </summary>
        public override void Drag(MouseModifiers modifiers)
        {
            if (parent != null)
            {
                try
                {
                    parent.Drag(modifiers, item, item);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// Both points are tied to the same subitem, so the drag runs from pt1 to pt2 within this
        /// one subitem.
        /// </summary>
        public override void Drag(MouseModifiers modifiers, Point pt1, Point pt2)
        {
            if (parent != null)
            {
                try
                {
                    parent.Drag(modifiers, item, pt1, item, pt2);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// Only the start is tied to the subitem. screenPt is handed on as it is, as a point on the
        /// screen.
        /// </summary>
        public override void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt)
        {
            if (parent != null)
            {
                try
                {
                    parent.DragToScreenPoint(modifiers, item, objectPt, screenPt);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// The delay in seconds and the point are passed through untouched.
        /// </summary>
        public override void Hover(double secondDelay, Point pt)
        {
            if (parent != null)
            {
                try
                {
                    parent.Hover(secondDelay, item, pt);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        public override void MouseMove(MouseModifiers modifiers, Point pt)
        {
            if (parent != null)
            {
                try
                {
                    parent.MouseMove(modifiers, item, pt);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// clickCount is passed on without any range check, so its limits are left to the parent.
        /// </summary>
        public override void NClick(int clickCount, MouseModifiers modifiers, Point pt)
        {
            if (parent != null)
            {
                try
                {
                    parent.NClick(clickCount, modifiers, item, pt);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// As with Drag, the same subitem is used for both ends. The parent receives the click
        /// count along with both points.
        /// </summary>
        public override void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2)
        {
            if (parent != null)
            {
                try
                {
                    parent.NClickDrag(clickCount, modifiers, item, pt1, item, pt2);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// Only the start point is tied to the subitem; the drag ends at the given screen point.
        /// </summary>
        public override void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt)
        {
            if (parent != null)
            {
                try
                {
                    parent.NClickDragToScreenPoint(clickCount, modifiers, item, objectPt, screenPt);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        /// <summary>
        /// Returns the parent's screen point for the stored subitem. The local is assigned only on
        /// the success path, because every other path throws.
        /// </summary>
        public override Point GetScreenPoint()
        {
            Point pt;

            if (parent != null)
            {
                try
                {
                    pt = parent.GetScreenPoint(item);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }


            return pt;
        }

        /// <summary>
        /// Maps a point given relative to this subitem through the parent, which knows where the
        /// subitem lies.
        /// </summary>
        public override Point GetScreenPoint(Point pt)
        {
            Point rt;

            if (parent != null)
            {
                try
                {
                    rt = parent.GetScreenPoint(item, pt);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }


            return rt;
        }

        /// <summary>
        /// This rectangle is what the clipping and hit tests below depend on. With no parent it
        /// throws, and so do they.
        /// </summary>
        public override Rectangle GetScreenRectangle()
        {
            Rectangle rect;

            if (parent != null)
            {
                try
                {
                    rect = parent.GetScreenRectangle(item);
                }
                catch (SubitemNotFoundException)
                {
                    throw new UnableToPerformActionException();
                }
            }
            else
            {
                throw new UnableToPerformActionException();
            }

            return rect;
        }

        public override object GetChildAtPoint(Point pt)
        {
            // Always null, so hit testing never goes below this subitem.
            return null;
        }

        public override Rectangle GetClippedScreenRectangle()
        {
            // Intersects this subitem's rectangle with the parent's clipped one. For example, a
            // subitem at (0,0,100,20) inside a parent clipped to (0,10,50,50) gives (0,10,50,10).
            // Rectangle.Intersect gives Rectangle.Empty when the two do not overlap.
            if (parent != null)
            {
                Rectangle myOwnRectangle = GetScreenRectangle();
                Rectangle parentsClippedRectangle = parent.GetClippedScreenRectangle();
                return Rectangle.Intersect(parentsClippedRectangle, myOwnRectangle);
            }
            else
            {
                throw new UnableToPerformActionException();
            }
        }

        public override bool IsPointInObject(Point pt)
        {
            // Uses the unclipped rectangle, so a point in a part cut off by the parent's clipping
            // still counts as inside. Rectangle.Contains leaves out the right and bottom edges:
            // (0,0,100,20) contains (99,19) but not (100,0).
            return GetScreenRectangle().Contains(pt);
        }
    }
}
