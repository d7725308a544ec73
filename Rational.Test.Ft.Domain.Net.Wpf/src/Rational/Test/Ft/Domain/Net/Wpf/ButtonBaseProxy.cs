/*
 * Represents WPF buttons as test objects with the Button role and decides how multi-click and drag
 * gestures on them are recorded. Because GetActionArgs returns no arguments, recorded steps carry
 * point data only where SetMultiClickAction supplies a fallback.
 */
using System.Collections;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Value = Rational.Test.Ft.Value;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using System.Windows.Automation;
using System.Windows.Forms;
using Rational.Test.Ft.Script;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// SpyDefinition for System.Windows.Controls.Primitives.ButtonBase
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class ButtonBaseProxy	:	ContentControlProxy
	{
		public ButtonBaseProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "Button";
		}

		/// <summary>
		/// An empty list, never null, so callers that test for Count==0 fall back to default or
		/// computed point arguments.
		/// </summary>
		protected override ArrayList GetActionArgs(Point point)
		{
			ArrayList args=new ArrayList();
			return args;
		}

		/// <summary>
		/// Stores the chosen method name in currentMethod and builds its arguments; a gesture that
		/// starts outside the button yields null and leaves currentMethod unchanged.
		/// </summary>
		protected override ArrayList SetMultiClickAction(IMouseActionInfo action,int clicks, int modifiers, bool isDrag, Point firstPoint, Point lastPoint)
		{
			if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName+".SetMultiClickAction"
				+ " firstPoint=" + firstPoint
				+ " secondPoint=" + lastPoint);

			ArrayList args = null;
			bool isObjectMoved =IsObjectMoved(lastPoint);
			if (isDrag && !isObjectMoved) {
				bool pointCheckResult=IsPointInObject(firstPoint);
				// The non-short-circuit & always tests the last point too, while pointCheckResult
				// alone still decides the next branch when the drag ends outside the button.
				bool result = pointCheckResult & IsPointInObject(lastPoint);
				if (result) {
					currentMethod = "nClickDrag";
					args = SetDownPointArgs();
					if (args==null || args.Count==0)
						args = GetDefaultActionArgs(firstPoint);
					ArrayList secondPointArgs = GetActionArgs(lastPoint);
					// With GetActionArgs empty this fallback always runs, so the end point is
					// encoded by GetDefaultActionArgs.
					if (secondPointArgs==null || secondPointArgs.Count==0)
						secondPointArgs= GetDefaultActionArgs(lastPoint);

					int size = secondPointArgs!=null?secondPointArgs.Count:0;
					for (int i=0; i < size; ++i)
						args.Add(secondPointArgs[i]);
					if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("record as simple object based nClickDrag");
				} else if (pointCheckResult) {
					if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName+".SetMultiClickAction - about to call GetDropPointMethodSpecification()");
					currentMethod = "nClickDragToScreenPoint";
					args = SetDownPointArgs();
					args.Add(action.GetDropPointMethodSpecification());
				} else {
					if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("firstpoint is not within object!");
				}
			} else if ((isDrag) && (isObjectMoved)) {
				if (FtDebug.DEBUG) UIElementProxy.debug.Verbose(GetType().FullName+".SetMultiClickAction - about to call GetMethodSpecForPoint()");
				currentMethod = "nClickDragToScreenPoint";
				args = SetDownPointArgs();
				ProxyTestObject testObjectAtPoint=GetProxyAtPoint(lastPoint);
				// When the button moved during the drag, the drop point is described relative to
				// whatever object now lies under it.
				args.Add(((FrameworkElementProxy)testObjectAtPoint).GetMethodSpecForPoint(lastPoint));
			} else if (!isDrag && IsPointInObject(firstPoint)) {
				if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("record as simple object based NClick");
				currentMethod="nClick";				
				args=GetActionArgs(firstPoint);
				// Example: a click at screen (120, 45) on a button whose pre-down rectangle starts
				// at (100, 40) records DPoint(20, 5).
				if (args.Count==0)
					// ddt is not representing the point correctly
					args.Add(new DPoint(firstPoint.X-PredownScreenRect.Left, firstPoint.Y-PredownScreenRect.Top));
			} else {
				if (FtDebug.DEBUG) UIElementProxy.debug.Verbose("firstpoint is not within object!");		
		}
			// On the branches that leave args null, no action is recorded.
			if (args == null)
				return null;
			if (modifiers != 0) {
				args.Insert(0,new MouseModifiers(modifiers));
		}
			// Inserting at 0 after the modifiers yields the order clicks, modifiers, points, e.g.
			// [2, MouseModifiers, DPoint(20, 5)] for a modified double click.
			args.Insert(0, clicks);
			return args;
		}
	}
}
