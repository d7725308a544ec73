/*
 * Gives a WPF GUI object its mouse and point operations. Each one builds an object array and a
 * type descriptor and forwards them to the proxy by name. The three query methods call InvokeProxy
 * and cast the result, while the input actions call InvokeProxyWithGuiDelay and return nothing.
 * Overloads that take a System.Drawing.Point wrap it in a DPoint and call the DPoint overload,
 * which makes the actual proxy call. No state is kept on this class.
 */
using System;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Object.Interfaces.WPF {
public class WpfGuiTestObject : WpfVisualTestObject, IWpfGraphical {
		public WpfGuiTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}
		public WpfGuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}
		public WpfGuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}
		public WpfGuiTestObject(TestObjectReference reference) : base(reference) {}
		public WpfGuiTestObject(TestObject obj) : base(obj) {}

		public virtual Point GetScreenPoint(DPoint pt) {
				object[] args={pt};
				// Unboxing to Point throws NullReferenceException on a null result and
				// InvalidCastException on a result of any other type.
				object returnValue = InvokeProxy("getScreenPoint", "(L.DPoint;)", args);
				return (System.Drawing.Point)returnValue;
			}
			
		public virtual Boolean IsPointInObject(DPoint pt) {
				object[] args={pt};
				object returnValue = InvokeProxy("isPointInObject", "(L.DPoint;)", args);
				return (System.Boolean)returnValue;
			}
			
		public virtual object GetChildAtPoint(DPoint pt) {
				// The cast to GuiTestObject lets null through but throws InvalidCastException for
				// any other type, even though the declared return type is object.
				return (GuiTestObject)InvokeProxy("getChildAtPoint", "(L.DPoint;)", new object[]{pt});
			}
			
		public virtual void Click(DPoint pt) {
				object[] args={pt};
				InvokeProxyWithGuiDelay("click", "(L.DPoint;)", args);
			}
			
		public virtual void Click(MouseModifiers modifiers, DPoint pt) {
				// In the descriptors, L.MouseMods; stands for the MouseModifiers argument and
				// L.DPoint; for a point, and their order must match the array.
				object[] args={modifiers, pt};
				InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.DPoint;)", args);
			}
			
		public virtual void DoubleClick(DPoint pt) {
				object[] args={pt};
				InvokeProxyWithGuiDelay("doubleClick", "(L.DPoint;)", args);
			}
			
		public virtual void DoubleClick(MouseModifiers modifiers, DPoint pt) {
				object[] args={modifiers, pt};
				InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.DPoint;)", args);
			}
			
		public virtual void NClick(Int32 clickCount, MouseModifiers modifiers, DPoint pt) {
				object[] args={clickCount, modifiers, pt};
				InvokeProxyWithGuiDelay("nClick", "(IL.MouseMods;L.DPoint;)", args);
			}
			
		public virtual void Drag(DPoint pt1, DPoint pt2) {
				object[] args={pt1, pt2};
				InvokeProxyWithGuiDelay("drag", "(L.DPoint;L.DPoint;)", args);
			}
			
		public virtual void Drag(MouseModifiers modifiers, DPoint pt1, DPoint pt2) {
				object[] args={modifiers, pt1, pt2};
				InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.DPoint;L.DPoint;)", args);
			}
			
		public virtual void NClickDrag(Int32 clickCount, MouseModifiers modifiers, DPoint pt1, DPoint pt2) {
				object[] args={clickCount, modifiers, pt1, pt2};
				InvokeProxyWithGuiDelay("nClickDrag", "(IL.MouseMods;L.DPoint;L.DPoint;)", args);
			}
			
		public virtual void DragToScreenPoint(DPoint screenPt) {
				object[] args={screenPt};
				InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.DPoint;)", args);
			}
			
		public virtual void DragToScreenPoint(DPoint objectPt, Point screenPt) {
				// Converts the screen Point to a DPoint and defers to the DPoint overload, so an
				// override of that overload also changes this one.
				DragToScreenPoint(objectPt, new DPoint(screenPt));
			}
			
		public virtual void DragToScreenPoint(DPoint objectPt, DPoint screenPt) {
				object[] args={objectPt, screenPt};
				InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.DPoint;L.DPoint;)", args);
			}
			
		public virtual void DragToScreenPoint(MouseModifiers modifiers, DPoint objectPt, Point screenPt) {
				DragToScreenPoint(modifiers, objectPt, new DPoint(screenPt));
			}
			
		public virtual void DragToScreenPoint(MouseModifiers modifiers, DPoint objectPt, DPoint screenPt) {
				object[] args={modifiers, objectPt, screenPt};
				InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.MouseMods;L.DPoint;L.DPoint;)", args);
			}
			
		public virtual void NClickDragToScreenPoint(Int32 clickCount, MouseModifiers modifiers, DPoint objectPt, Point screenPt) {
				// Uses the same Point-to-DPoint conversion as the other Point overloads, keeping
				// the click count and modifiers ahead of the points.
				NClickDragToScreenPoint(clickCount, modifiers, objectPt, new DPoint(screenPt));
			}
			
		public virtual void NClickDragToScreenPoint(Int32 clickCount, MouseModifiers modifiers, DPoint objectPt, DPoint screenPt) {
				object[] args={clickCount, modifiers, objectPt, screenPt};
				InvokeProxyWithGuiDelay("nClickDragToScreenPoint", "(IL.MouseMods;L.DPoint;L.DPoint;)", args);
			}
			
		public virtual void MouseMove(DPoint pt) {
				object[] args={pt};
				InvokeProxyWithGuiDelay("mouseMove", "(L.DPoint;)", args);
			}
			
		public virtual void MouseMove(MouseModifiers modifiers, DPoint pt) {
				object[] args={modifiers, pt};
				InvokeProxyWithGuiDelay("mouseMove", "(L.MouseMods;L.DPoint;)", args);
			}
			
		public virtual void Hover(DPoint pt) {
				object[] args={pt};
				InvokeProxyWithGuiDelay("hover", "(L.DPoint;)", args);
			}
			
		public virtual void Hover(Double secondDelay, DPoint pt) {
				// The D in the descriptor marks the double delay, which comes before the point, as
				// it does in the array.
				object[] args={secondDelay, pt};
				InvokeProxyWithGuiDelay("hover", "(DL.DPoint;)", args);
			}
		}
}
