/*
 * Gives PDF tooltip windows their own proxy, whose mouse handling looks past the tooltip. It finds
 * the native window under the action's first event point and asks that window's accessibility
 * object for the child at the same point. The whole action then goes to that child's proxy, or to
 * the inherited handling when no window, child or proxy is found.
 */
using System;
using System.Drawing;

using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Interfaces.Pdf;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;


namespace Rational.Test.Ft.Domain.Pdf {

	[Supports(TestObject.TOOLTIP)]
	public class TooltipProxy : MappableProxy {

		public TooltipProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
			: base(domain, channel, theTestObject) {
		}

		////////////////////////////////////////////////////////////////////////
		//
		// For some reason ToolTips with focus don't generate mouse events.
		// Maybe it's because they have a NULLREGION.
		//
		////////////////////////////////////////////////////////////////////////
		public override void ProcessMouseEvent(IMouseActionInfo action) {
			ProxyTestObject childProxy = null;

			// Only the first event's coordinates pick the target, even when the action holds
			// several events; the same point feeds both the native window lookup and the child
			// lookup.
			IMouseEventInfo mouseEvent = action.GetEventInfo(0);
			IntPtr partialHWND = Win32Layer.WindowFromPoint(new Test.Ft.Sys.Graphical.Point { x = mouseEvent.GetX(), y = mouseEvent.GetY() });
			IWinControl tempControl = AccessibilityObject.GetAccessibilityObject(partialHWND);
			if (tempControl != null) {
				System.Drawing.Point p = new System.Drawing.Point(mouseEvent.GetX(), mouseEvent.GetY());
				IWinControl childControl = tempControl.GetChildAtPoint(p);
				if (childControl != null) {
					childProxy = domain.GetProxy(childControl, channel);
				}
			}

			if (childProxy != null) {
				childProxy.ProcessMouseEvent(action);
			} else {
				base.ProcessMouseEvent(action);
			}							 
		} 
	}
}
