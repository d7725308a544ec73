using System;
using System.Collections;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// A mouse action as the recorder builds it. Its proxy sees it in each state in turn: at the
	/// press (DOWN), at the release before the application handles it (UP), after the application
	/// has handled the release (AFTER_UP), and when the mouse rests (HOVER).
	/// </summary>
	public class MouseActionInfo : IMouseActionInfo
	{
		public const int MOUSE_EVENT_INDETERMINATE = 0;
		public const int MOUSE_EVENT_DOWN = 1;
		public const int MOUSE_EVENT_UP = 2;
		public const int MOUSE_EVENT_AFTER_UP = 4;
		public const int MOUSE_EVENT_HOVER = 8;

		private ArrayList events = new ArrayList();
		private int eventState = MOUSE_EVENT_INDETERMINATE;
		private int clickCount;
		private int dragDistance;
		private MethodSpecification methodSpecification;
		private int mouseEventFilter;

		/// <summary>
		/// An action of the given click count; it is a drag once an event lies farther than the
		/// drag distance from the first.
		/// </summary>
		public MouseActionInfo(int clickCount, int dragDistance)
		{
			this.clickCount = clickCount;
			this.dragDistance = dragDistance;
		}

		public void AddEvent(IMouseEventInfo mouseEvent)
		{
			events.Add(mouseEvent);
		}

		public void SetEventState(int eventState)
		{
			this.eventState = eventState;
		}

		public int GetEventState()
		{
			return eventState;
		}

		public int GetEventCount()
		{
			return events.Count;
		}

		public IMouseEventInfo GetEventInfo(int index)
		{
			return (IMouseEventInfo)events[index];
		}

		public int GetClickCount()
		{
			return clickCount;
		}

		public bool IsDrag()
		{
			IMouseEventInfo first = GetEventInfo(0);
			foreach (IMouseEventInfo mouseEvent in events)
				if (Math.Abs(mouseEvent.GetX() - first.GetX()) > dragDistance || Math.Abs(mouseEvent.GetY() - first.GetY()) > dragDistance)
					return true;
			return false;
		}

		public void SetActionMethodSpecification(MethodSpecification methodSpecification)
		{
			this.methodSpecification = methodSpecification;
		}

		public MethodSpecification GetActionMethodSpecification()
		{
			return methodSpecification;
		}

		public MethodSpecification GetDropPointMethodSpecification()
		{
			IMouseEventInfo last = GetEventInfo(events.Count - 1);
			return MethodSpecification.ScriptMethod("new Point", last.GetX(), last.GetY());
		}

		public void SetMouseEventFilter(int mouseEventFilter)
		{
			this.mouseEventFilter = mouseEventFilter;
		}
	}
}
