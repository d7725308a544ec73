using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a control made of subitems (items, cells, headers, panels ...). Each subitem
	/// action finds the subitem (FindSubitem, given by the subclass), brings it into view, and acts
	/// at its centre or at a point relative to it; recording names the subitems under the mouse.
	/// </summary>
	public class ControlWithSubobjectsProxy : ControlProxy, ISubitem
	{
		/// <summary>
		/// The rectangle of a subitem that is not on screen.
		/// </summary>
		protected static readonly Rectangle NullRectangle = Rectangle.Empty;

		/// <summary>
		/// Whether the drag being recorded goes from one subitem to another of this object.
		/// </summary>
		protected bool DragMethod;

		public ControlWithSubobjectsProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "GuiSubitemTestObject";
		}

		/// <summary>
		/// The subitem's information (its rectangle in client coordinates, its parts), or null
		/// when there is no such subitem. This base knows no subitems.
		/// </summary>
		protected virtual SubitemInfo FindSubitem(Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		public virtual object GetSubitem(Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		public virtual Rectangle GetSubitemRect(SubitemInfo info)
		{
			return info.GetSubitemRect();
		}

		protected virtual Rectangle GetSubitemRect(Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		/// <summary>
		/// The subitem's rectangle on screen, clipped to what is visible; NullRectangle when none
		/// of it is.
		/// </summary>
		public virtual Rectangle GetClippedSubitemRect(SubitemInfo info)
		{
			Rectangle rect = GetSubitemRect(info);
			if (info.IsClientSubitem())
				rect.Intersect(GetClientRectangle());
			rect = RectangleToScreen(rect);
			rect.Intersect(GetClippedScreenRectangle());
			return rect.Width == 0 || rect.Height == 0 ? NullRectangle : rect;
		}

		/// <summary>
		/// Scrolls the subitem into view and gives its visible rectangle on screen. This base
		/// does not scroll.
		/// </summary>
		public virtual Rectangle ScrollIntoView(SubitemInfo info)
		{
			return GetClippedSubitemRect(info);
		}

		/// <summary>
		/// The screen point at pt inside the subitem once scrolled into view, or Point.Empty when
		/// it is not visible.
		/// </summary>
		protected virtual Point ScrollIntoView(SubitemInfo info, Point pt)
		{
			Rectangle visible = ScrollIntoView(info);
			Point point = RectangleToScreen(GetSubitemRect(info)).Location;
			point.Offset(pt);
			return visible.Contains(point) ? point : Point.Empty;
		}

		protected virtual bool CanScrollIntoView(SubitemInfo info1, SubitemInfo info2)
		{
			return false;
		}

		protected virtual bool CanScrollIntoView(SubitemInfo info1, Point pt1, SubitemInfo info2, Point pt2)
		{
			return false;
		}

		/// <summary>
		/// The point to act at in a visible subitem rectangle: its centre.
		/// </summary>
		protected Point FindSubitemPoint(SubitemInfo info, Rectangle rect)
		{
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}

		/// <summary>
		/// The client point at pt inside the subitem; an empty pt is the subitem's centre.
		/// </summary>
		protected Point CheckPointInSubitem(SubitemInfo info, ref Point pt)
		{
			Rectangle rect = GetSubitemRect(info);
			if (pt.IsEmpty)
				pt = new Point(rect.Width / 2, rect.Height / 2);
			return new Point(rect.X + pt.X, rect.Y + pt.Y);
		}

		/// <summary>
		/// Whether the subitem is a part of a scroll bar, which acts even when off screen; the
		/// subitems of .NET controls are not.
		/// </summary>
		protected bool IsScrollSubitem(SubitemInfo info)
		{
			return false;
		}

		private SubitemInfo FindExistingSubitem(Subitem subitem)
		{
			SubitemInfo info = FindSubitem(subitem);
			if (info == null)
				throw new SubitemNotFoundException(subitem);
			return info;
		}

		public virtual Rectangle GetScreenRectangle(Subitem subitem)
		{
			return GetClippedSubitemRect(FindExistingSubitem(subitem));
		}

		/// <summary>
		/// The centre of the subitem on screen, scrolled into view when it is not visible.
		/// </summary>
		public virtual Point GetScreenPoint(Subitem subitem)
		{
			SubitemInfo info = FindExistingSubitem(subitem);
			Rectangle rect = GetClippedSubitemRect(info);
			if (rect.Width == 0 || rect.Height == 0)
				rect = ScrollIntoView(info);
			if (rect.Width == 0 || rect.Height == 0)
				throw new UnableToPerformActionException("No point found for subobject");
			return FindSubitemPoint(info, rect);
		}

		/// <summary>
		/// The screen point at pt inside the subitem, scrolled into view when it is not visible.
		/// </summary>
		public virtual Point GetScreenPoint(Subitem subitem, Point pt)
		{
			SubitemInfo info = FindExistingSubitem(subitem);
			Point point = PointToScreen(CheckPointInSubitem(info, ref pt));
			if (GetClippedSubitemRect(info).Contains(point))
				return point;
			point = ScrollIntoView(info, pt);
			if (point.IsEmpty)
				throw new UnableToPerformActionException("No point found for subobject");
			return point;
		}

		public virtual void Click(Subitem subitem)
		{
			Click(MouseModifiers.Left(), subitem);
		}

		public virtual void Click(MouseModifiers modifiers, Subitem subitem)
		{
			Click(modifiers, subitem, false);
		}

		public virtual void Click(MouseModifiers modifiers, Subitem subitem, bool needComeback)
		{
			GetObjectReadyForAction();
			BaseChannelScreen.NClick(1, modifiers, GetScreenPoint(subitem), needComeback);
		}

		public virtual void Click(MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			NClick(1, modifiers, subitem, pt);
		}

		public virtual void DoubleClick(Subitem subitem)
		{
			DoubleClick(MouseModifiers.Left(), subitem);
		}

		public virtual void DoubleClick(MouseModifiers modifiers, Subitem subitem)
		{
			GetObjectReadyForAction();
			BaseChannelScreen.DoubleClick(modifiers, GetScreenPoint(subitem));
		}

		public virtual void DoubleClick(MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			NClick(2, modifiers, subitem, pt);
		}

		public virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem)
		{
			GetObjectReadyForAction();
			BaseChannelScreen.NClick(clickCount, modifiers, GetScreenPoint(subitem));
		}

		public virtual void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			GetObjectReadyForAction();
			BaseChannelScreen.NClick(clickCount, modifiers, GetScreenPoint(subitem, pt));
		}

		public virtual void Drag(Subitem subitem)
		{
			Drag(MouseModifiers.Left(), subitem);
		}

		/// <summary>
		/// A drag needs two ends; subclasses whose subitems hold both (a header edge and its new
		/// place) take it.
		/// </summary>
		public virtual void Drag(MouseModifiers modifiers, Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		public virtual void Drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
		{
			GetObjectReadyForAction();
			BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem1), GetScreenPoint(subitem2));
		}

		public virtual void Drag(MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
		{
			GetObjectReadyForAction();
			BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem1, pt1), GetScreenPoint(subitem2, pt2));
		}

		public virtual void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point screenPt)
		{
			GetObjectReadyForAction();
			BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem), screenPt);
		}

		public virtual void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
		{
			GetObjectReadyForAction();
			BaseChannelScreen.Drag(modifiers, GetScreenPoint(subitem, subitemPt), screenPt);
		}

		/// <summary>
		/// Clicks clickCount - 1 times, then presses once more and drags.
		/// </summary>
		public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
		{
			NClickDragOnScreen(clickCount, modifiers, GetScreenPoint(subitem1), GetScreenPoint(subitem2));
		}

		public virtual void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
		{
			NClickDragOnScreen(clickCount, modifiers, GetScreenPoint(subitem1, pt1), GetScreenPoint(subitem2, pt2));
		}

		public virtual void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point screenPt)
		{
			NClickDragOnScreen(clickCount, modifiers, GetScreenPoint(subitem), screenPt);
		}

		public virtual void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
		{
			NClickDragOnScreen(clickCount, modifiers, GetScreenPoint(subitem, subitemPt), screenPt);
		}

		private void NClickDragOnScreen(int clickCount, MouseModifiers modifiers, Point from, Point to)
		{
			GetObjectReadyForAction();
			if (clickCount > 1)
				BaseChannelScreen.NClick(clickCount - 1, modifiers, from);
			BaseChannelScreen.Drag(modifiers, from, to);
		}

		public virtual void Hover(Subitem subitem)
		{
			BaseChannelScreen.MouseMove(GetScreenPoint(subitem));
		}

		public virtual void Hover(Subitem subitem, Point pt)
		{
			BaseChannelScreen.MouseMove(GetScreenPoint(subitem, pt));
		}

		/// <summary>
		/// Rests the mouse on the subitem for the given seconds.
		/// </summary>
		public virtual void Hover(double secondDelay, Subitem subitem)
		{
			Hover(subitem);
			Transaction.Sleep((long)(secondDelay * 1000));
		}

		public virtual void Hover(double secondDelay, Subitem subitem, Point pt)
		{
			Hover(subitem, pt);
			Transaction.Sleep((long)(secondDelay * 1000));
		}

		public virtual void MouseMove(MouseModifiers modifiers, Subitem subitem)
		{
			BaseChannelScreen.MouseMove(GetScreenPoint(subitem));
		}

		public virtual void MouseMove(MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			BaseChannelScreen.MouseMove(GetScreenPoint(subitem, pt));
		}

		/// <summary>
		/// A drag from one subitem to another is recorded with both; otherwise as points.
		/// </summary>
		protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, Point nthPoint)
		{
			ArrayList args = GetScrollBarAndSubitemDragArgs(action, firstPoint, nthPoint);
			if (args == null)
				return base.SetDrag(action, modifiers, firstPoint, nthPoint);
			if (modifiers != MouseModifiers.LEFT)
				args.Insert(0, new MouseModifiers(modifiers));
			return args;
		}

		protected virtual ArrayList GetScrollBarAndSubitemDragArgs(IMouseActionInfo action, Point firstPoint, Point nthPoint)
		{
			ArrayList dragArgs = GetScrollBarAndSubitemFirstDragArgs(firstPoint);
			ArrayList secondDragArgs = GetScrollBarAndSubitemSecondDragArgs(nthPoint);
			if (dragArgs == null || secondDragArgs == null)
				return null;
			SetCurrentMethod(dragArgs, secondDragArgs);
			dragArgs.AddRange(secondDragArgs);
			return dragArgs;
		}

		/// <summary>
		/// The subitem under the drag's first point, as found at the press; null when there is
		/// none.
		/// </summary>
		protected ArrayList GetScrollBarAndSubitemFirstDragArgs(Point point)
		{
			ArrayList args = GetRecordedActionArgs(point);
			return args.Count > 0 && args[0] is Subitem ? new ArrayList(args) : null;
		}

		protected ArrayList GetScrollBarAndSubitemSecondDragArgs(Point point)
		{
			ArrayList args = GetActionArgs(point);
			return args.Count > 0 && args[0] is Subitem ? args : null;
		}

		/// <summary>
		/// Both ends are subitems of this object: an object based drag.
		/// </summary>
		protected void SetCurrentMethod(ArrayList firstArgs, ArrayList secondArgs)
		{
			DragMethod = true;
			currentMethod = "drag";
		}
	}
}
