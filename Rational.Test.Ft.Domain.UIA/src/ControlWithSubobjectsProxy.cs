/*
 * Turns actions on parts of a UI Automation control (clicks, double clicks, drags, hovers and
 * mouse moves) into screen coordinates and sends them to the screen channel. Subitems are located
 * by FindSubItemElement, and a null result surfaces as SubitemNotFoundException. The public point
 * queries ready the control, find the subitem element, scroll it into view, then take either the
 * rectangle centre or an offset from its top-left corner. That point must lie inside the element's
 * clipped on-screen rectangle. Overloads without modifiers or delay default to
 * MouseModifiers.Left() or 0.0 seconds and forward to the fuller overload.
 */
using System.Windows.Automation;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using System.Drawing;
using System;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// Summary description for ControlWithSubobjectsProxy.
	/// </summary>
	public class ControlWithSubobjectsProxy : AutomationElementProxy, IGraphicalSubitem
	{
        /// <summary>
        /// Passes the domain and the wrapped automation element straight to AutomationElementProxy;
        /// this class adds no fields of its own.
        /// </summary>
        public ControlWithSubobjectsProxy( UIATestDomainImplementation domain, object theTestObject)
            : base(domain, theTestObject)
		{
		}


        /// <summary>
        /// Here it always returns null after an optional debug warning, so every subitem point or
        /// rectangle query on this class throws SubitemNotFoundException. Subclasses supply the
        /// real lookup by overriding this.
        /// </summary>
        protected virtual AutomationElement FindSubItemElement( Subitem subitem )
        {
            if ( FtDebug.DEBUG )
            {
                debug.warning( "ControlWithSubobjectsProxy, FindSubItemElement called, returning nothing for : " + subitem + " : " + myTestObject.Current.ControlType.ProgrammaticName );
            }
            return null;
        }


        /// <summary>
        /// Always reports that test objects of this proxy should be mapped.
        /// </summary>
        public override bool ShouldBeMapped()
        {
            return true;
        }


        /// <summary>
        /// Scripts see these controls as GuiSubitemTestObject, which exposes the subitem overloads
        /// below.
        /// </summary>
        public override string GetTestObjectClassName()
        {
            return "GuiSubitemTestObject";
        }



        #region IGraphicalSubitem implementation
        /// <summary>
        /// Steps run in order: ready the control, resolve the subitem, bring it into view, then
        /// measure. The point returned is the centre of the subitem's rectangle.
        /// </summary>
        public virtual System.Drawing.Point GetScreenPoint( Subitem subitem )
		{
			GetObjectReadyForAction();
            if ( FtDebug.DEBUG ) debug.debug( "get screen point for subitem" );
            AutomationElement subitemElement = this.FindSubItemElement( subitem );
            if ( subitemElement == null )
            {
                throw new SubitemNotFoundException( subitem );
            }
			ScrollIntoView(subitemElement);//to ensure rectangle is determined correctly.
			return GetScreenPoint( subitemElement );
		}


        /// <summary>
        /// The offset is relative to the subitem's top-left corner, not the control's. For example,
        /// a rectangle at (100,50) with size 40x20 and pt (5,5) gives (105,55).
        /// </summary>
        public virtual System.Drawing.Point GetScreenPoint( Subitem subitem, System.Drawing.Point pt )
        {
            GetObjectReadyForAction();
            if ( FtDebug.DEBUG ) debug.debug( "get screen point for subitem pt : " + pt );
            AutomationElement subitemElement = this.FindSubItemElement( subitem );
            if ( subitemElement == null )
            {
                throw new SubitemNotFoundException( subitem );
            }
            ScrollIntoView(subitemElement);//to ensure rectangle is determined correctly.
            return this.GetScreenPoint( subitemElement, pt );
        }  


        /// <summary>
        /// Throws UnableToPerformActionException when the offset point falls outside the visible
        /// part of the subitem. With the rectangle (100,50,40,20), pt (50,5) gives x 150, which
        /// lies beyond the right edge at 140, so it fails.
        /// </summary>
        protected Point GetScreenPoint( AutomationElement subitemElement, Point pt )
        {
            System.Drawing.Rectangle r = GetScreenRectangle( subitemElement );
            if ( FtDebug.DEBUG ) debug.Debug( "ControlWithSubobjectsProxy, GetScreenPoint, pt, subitem Rect : " + r );
            Point p = new Point( r.X + pt.X, r.Y + pt.Y );
            if ( !IsPointInObject( subitemElement, p ) )
            {
                if ( FtDebug.DEBUG ) debug.warning( "ControlWithSubobjectsProxy, GetScreenPoint pt, No point found for subobject : " + subitemElement.Current.ControlType.ProgrammaticName );
                throw new UnableToPerformActionException( "No point found for subobject" );
            }
            return p;
        }


        /// <summary>
        /// Integer division truncates the centre. A rectangle (100,50,40,20) gives (120,60), and a
        /// width of 41 still gives an x of 120.
        /// </summary>
        protected Point GetScreenPoint( AutomationElement subitemElement )
        {
            System.Drawing.Rectangle r = GetScreenRectangle( subitemElement );
            if ( FtDebug.DEBUG ) debug.debug( "GetScreenPoint, subitem Rect : " + r );
            // The centre is checked against the clipped rectangle, so a subitem that is partly
            // hidden can still fail even though it was found.
            Point p = new Point( r.X + r.Width / 2, r.Y + r.Height / 2 );
             
            if ( !IsPointInObject( subitemElement, p ) )
            {
                if ( FtDebug.DEBUG ) debug.warning( "ControlWithSubobjectsProxy, GetScreenPoint, No point found for subobject : " + subitemElement.Current.ControlType.ProgrammaticName );
                throw new UnableToPerformActionException( "No point found for subobject" );
            }
            return p;
        }
        

        /// <summary>
        /// Unlike the point queries, this does not scroll the subitem into view, so the rectangle
        /// may describe an element that is currently scrolled out.
        /// </summary>
        public virtual System.Drawing.Rectangle GetScreenRectangle( Subitem subitem )
		{
			GetObjectReadyForAction();
            if ( FtDebug.DEBUG ) debug.debug( "GetScreenRectangle, subitem : " + subitem );
            AutomationElement subitemElement = this.FindSubItemElement( subitem );
            if ( subitemElement == null )
            {
                throw new SubitemNotFoundException( subitem );
            }
            return GetScreenRectangle( subitemElement );
	}


		/// <summary>
		/// Returns null for every subitem in this class.
		/// </summary>
		public virtual object GetSubitem( Subitem subitem )
		{
			return null;
		}
		
        /// <summary>
        /// Single click at an offset inside the subitem, done as NClick with a count of 1.
        /// </summary>
        public void Click(MouseModifiers modifiers, Subitem subitem, System.Drawing.Point pt)
        {
			NClick(1, modifiers, subitem, pt, false);
		}


        public void Click(Subitem subitem, System.Drawing.Point pt)
        {
            this.Click(MouseModifiers.Left(), subitem, pt);
		}


        /// <summary>
        /// Single click at the subitem's centre, done as NClick with a count of 1.
        /// </summary>
        public virtual void Click( MouseModifiers modifiers, Subitem subitem)
        {
			NClick(1, modifiers, subitem, false);
		}


        public virtual void Click(Subitem subitem)
        {
			Click(MouseModifiers.Left(), subitem);
		}


        /// <summary>
        /// Double click at an offset inside the subitem, done as NClick with a count of 2.
        /// </summary>
        public void DoubleClick(MouseModifiers modifiers, Subitem subitem, System.Drawing.Point pt)
        {
			NClick(2, modifiers, subitem, pt, false);
		}


        public void DoubleClick(Subitem subitem, System.Drawing.Point pt)
        {
			DoubleClick(MouseModifiers.Left(), subitem, pt);
		}


        public virtual void DoubleClick(MouseModifiers modifiers, Subitem subitem)
        {
			NClick(2, modifiers, subitem, false);
		}


        public virtual void DoubleClick(Subitem subitem)
        {
			DoubleClick(MouseModifiers.Left(), subitem);
		}


        /// <summary>
        /// Both endpoints are resolved before the mouse moves, so a missing or hidden subitem at
        /// either end throws and no drag happens.
        /// </summary>
        public void Drag(MouseModifiers modifiers, Subitem subitem1, System.Drawing.Point pt1, Subitem subitem2, System.Drawing.Point pt2)
        {
            if ( FtDebug.DEBUG ) debug.debug("public void Drag(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, System.Drawing.Point pt1, Rational.Test.Ft.Script.Subitem subitem2, System.Drawing.Point pt2)");
			System.Drawing.Point startPt = GetScreenPoint(subitem1, pt1);
			System.Drawing.Point endPt = GetScreenPoint(subitem2, pt2);
			
			BaseChannelScreen.Drag(modifiers, startPt, endPt);
		}


        public void Drag(Subitem subitem1, System.Drawing.Point pt1, Subitem subitem2, System.Drawing.Point pt2)
        {
			Drag(MouseModifiers.Left(), subitem1, pt1, subitem2, pt2);
		}


        /// <summary>
        /// Drags from the centre of one subitem to the centre of another. Here the channel call
        /// also receives this proxy and null, unlike the offset overload.
        /// </summary>
        public virtual void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
        {
            if ( FtDebug.DEBUG ) debug.debug("public virtual void Drag(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, Rational.Test.Ft.Script.Subitem subitem2)");
			System.Drawing.Point startPt = GetScreenPoint(subitem1);
			System.Drawing.Point endPt = GetScreenPoint(subitem2);
			
			BaseChannelScreen.Drag(modifiers, startPt, endPt, this, null);
		}


        public virtual void Drag(Subitem subitem1, Subitem subitem2)
        {
			Drag(MouseModifiers.Left(), subitem1, subitem2);
		}


        /// <summary>
        /// Makes a short drag across the subitem's centre, two pixels on each axis. For the
        /// rectangle (100,50,40,20) it goes from (119,59) to (121,61). A zero width or height does
        /// nothing except log a warning. This path skips the scroll and visibility check of
        /// GetScreenPoint.
        /// </summary>
        public virtual void Drag(MouseModifiers modifiers, Subitem subitem)
        {
			Rectangle r = this.GetScreenRectangle( subitem );
			if (r.Width != 0 && r.Height != 0)
			{
				base.Drag(modifiers, new Point(r.Left + (r.Width / 2) - 1, r.Top + (r.Height / 2) - 1), new Point(r.Left + (r.Width / 2) + 1, r.Top + (r.Height / 2) + 1));
			}
			else
			{
                if ( FtDebug.DEBUG ) debug.warning( "Drag, subitem rect is 0 : " + subitem + " " + r );
			}
		}


        public virtual void Drag(Subitem subitem)
        {
			Drag(MouseModifiers.Left(), subitem);
		}


        /// <summary>
        /// Only the start is tied to the subitem; screenPt is an absolute screen coordinate and is
        /// passed to LLDragMouse unchecked.
        /// </summary>
        public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
		{
            Point startPt = GetScreenPoint( subitem, subitemPt );
			LLDragMouse(modifiers, startPt, screenPt);
		}


        public void DragToScreenPoint(Subitem subitem, Point subitemPt, Point screenPt)
		{
			DragToScreenPoint(MouseModifiers.Left(),subitem, subitemPt, screenPt);
		}


        /// <summary>
        /// Starts at the subitem's centre and ends at an absolute screen point.
        /// </summary>
        public void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point screenPt)
		{
            Point startPt = GetScreenPoint( subitem );
			LLDragMouse(modifiers, startPt, screenPt);
		}


        public void DragToScreenPoint(Subitem subitem, Point screenPt)
        {
            DragToScreenPoint(MouseModifiers.Left(), subitem, screenPt);
        }


        public void Hover(Subitem subitem, System.Drawing.Point pt)
        {
			Hover(0.0, subitem, pt);
		}


        public virtual void Hover(Subitem subitem)
        {
			Hover(0.0, subitem);
		}


        /// <summary>
        /// GetScreenPoint already checked the point against the subitem element. The one-argument
        /// IsPointInObject then checks it again before the hover, and a failure throws
        /// UnableToPerformActionException.
        /// </summary>
        public void Hover(double secondDelay, Subitem subitem, System.Drawing.Point pt)
        {
            if ( FtDebug.DEBUG ) debug.debug("Hover on " + subitem);
			System.Drawing.Point p = GetScreenPoint( subitem, pt );
			if (IsPointInObject( p ))
			{
                if ( FtDebug.DEBUG ) debug.debug("point in object.");
                BaseChannelScreen.Hover(secondDelay, p);
			}
			else
			{
                if ( FtDebug.DEBUG ) debug.warning( "ControlWithSubobjectsProxy, Hover pt, No point found for subobject : " + subitem );
                throw new UnableToPerformActionException( "No point found for subobject" );
            }
		}

        /// <summary>
        /// Same as the offset hover, but starts from the subitem's centre. The shorter overloads
        /// pass a delay of 0.0 seconds.
        /// </summary>
        public virtual void Hover(double secondDelay, Subitem subitem)
        {
            if (FtDebug.DEBUG) debug.debug("Hover on " + subitem);
            System.Drawing.Point startPt = GetScreenPoint(subitem);
            if (IsPointInObject(startPt))
            {
                if (FtDebug.DEBUG) debug.debug("point in object.");
                BaseChannelScreen.Hover(secondDelay, startPt);
            }
            else
            {
                if (FtDebug.DEBUG) debug.warning("ControlWithSubobjectsProxy, Hover, No point found for subobject : " + subitem);
                throw new UnableToPerformActionException("No point found for subobject");
            }
        }


        public virtual void MouseMove(Subitem subitem)
		{
			MouseMove(MouseModifiers.Left(), subitem);
		}


		/// <summary>
		/// Moves the pointer to the subitem's centre with the given modifiers. It adds no second
		/// check beyond the one GetScreenPoint already makes.
		/// </summary>
		public virtual void MouseMove(MouseModifiers modifiers, Subitem subitem)
		{
			Point p = GetScreenPoint(subitem);
			BaseChannelScreen.MouseMove(modifiers, p);
		}


        public void MouseMove(Subitem subitem, System.Drawing.Point subitemPt)
		{
			MouseMove(MouseModifiers.Left(), subitem, subitemPt);
		}


        /// <summary>
        /// Moves the pointer to an offset inside the subitem; the offset is checked against the
        /// subitem's clipped rectangle before the move.
        /// </summary>
        public void MouseMove(MouseModifiers modifiers, Subitem subitem, System.Drawing.Point pt)
		{
			Point p = GetScreenPoint(subitem, pt);
			BaseChannelScreen.MouseMove(modifiers, p);
		}



		#endregion


		/// <summary>
		/// An offscreen element always gives false. Otherwise Rectangle.Contains includes the left
		/// and top edges and excludes the right and bottom, so for (100,50,40,20) the point
		/// (140,60) is outside.
		/// </summary>
		public bool IsPointInObject( AutomationElement element, Point pt )
		{
            if ( FtDebug.DEBUG ) debug.debug( "ControlWithSubobjectsProxy, IsPointInObject : " + element.Current.ControlType.ProgrammaticName + " " + 
                                                element.Current.IsOffscreen.ToString() + " " + pt );
            if ( IsShowing( element ) )
            {
                return GetClippedScreenRectangle(element).Contains(pt);
            }
            return false;
		}


		/// <summary>
		/// Relies only on the element's IsOffscreen property, read through its cached Current view.
		/// </summary>
		public bool IsShowing( AutomationElement element )
		{
            return !element.Current.IsOffscreen;
        }


		/// <summary>
		/// The click count goes to BaseChannelScreen.NClick unchanged, so 1 is a click and 2 a
		/// double click. The point is resolved and then checked through the one-argument
		/// IsPointInObject before any click is sent.
		/// </summary>
		protected virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt, bool needComeback)
		{
            if ( FtDebug.DEBUG ) debug.debug("NClick on " + subitem);
			Point p = GetScreenPoint(subitem, pt);
			if (IsPointInObject( p ))
			{
                if ( FtDebug.DEBUG ) debug.debug("point in object.");
                BaseChannelScreen.NClick(clickCount, modifiers, p);
			}
			else
			{
                if ( FtDebug.DEBUG ) debug.warning( "ControlWithSubobjectsProxy, NClick pt, No point found for subobject : " + subitem );
				throw new UnableToPerformActionException("No point found for subobject");
			}
		}


        /// <summary>
        /// Centre-point form of the same click path, using the one-argument GetScreenPoint.
        /// </summary>
        protected virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, bool needComeback)
		{
            if ( FtDebug.DEBUG ) debug.debug("NClick on " + subitem);
			Point p = GetScreenPoint(subitem);
			if (IsPointInObject( p ))
			{
                if ( FtDebug.DEBUG ) debug.debug("point in object.");
                BaseChannelScreen.NClick(clickCount, modifiers, p);
			}
			else
			{
                if ( FtDebug.DEBUG ) debug.warning( "ControlWithSubobjectsProxy, NClick, No point found for subobject : " + subitem);
				throw new UnableToPerformActionException("No point found for subobject");
			}
		}


        /// <summary>
        /// Public entry that passes false for needComeback.
        /// </summary>
        public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem)
		{
			NClick(clickCount, modifiers, subitem, false);
		}


        /// <summary>
        /// Public offset entry that passes false for needComeback.
        /// </summary>
        public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			NClick(clickCount, modifiers, subitem, pt, false);
		}


        /// <summary>
        /// Both offset endpoints are resolved first, so a failure at either end throws before the
        /// channel starts the click-drag.
        /// </summary>
        public void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
        {
            if ( FtDebug.DEBUG ) debug.debug("public void NClickDrag(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, System.Drawing.Point pt1, Rational.Test.Ft.Script.Subitem subitem2, System.Drawing.Point pt2)");
			System.Drawing.Point startPt = GetScreenPoint(subitem1, pt1);
			System.Drawing.Point endPt = GetScreenPoint(subitem2, pt2);
			BaseChannelScreen.NClickDrag(clickCount, modifiers, startPt, endPt);
		}


        /// <summary>
        /// Click-drag between the centres of two subitems, with both ends resolved before the
        /// channel is called.
        /// </summary>
        public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
        {
            if ( FtDebug.DEBUG ) debug.debug("public virtual void NClickDrag(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, Rational.Test.Ft.Script.Subitem subitem2)");
			System.Drawing.Point startPt = GetScreenPoint(subitem1);
			System.Drawing.Point endPt = GetScreenPoint(subitem2);
			BaseChannelScreen.NClickDrag(clickCount, modifiers, startPt, endPt);
		}


        /// <summary>
        /// The start point is an offset inside the subitem; the end is an absolute screen point
        /// handed to the channel as given.
        /// </summary>
        public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
		{
            if (FtDebug.DEBUG) debug.debug("public void NClickDragToScreenPoint(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point subitemPt, System.Drawing.Point screenPt)");
            Point startPt = GetScreenPoint( subitem, subitemPt );
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, startPt, screenPt);
		}


        /// <summary>
        /// Same as the offset form, but starts from the subitem's centre.
        /// </summary>
        public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point screenPt)
		{
            if (FtDebug.DEBUG) debug.debug("public void NClickDragToScreenPoint(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point screenPt)");
            Point startPt = GetScreenPoint(subitem);
			BaseChannelScreen.NClickDragToScreenPoint(clickCount, modifiers, startPt, screenPt);
        }
	}
}
