/*
 * Wraps a WPF frame that is reached as a sub-item. Each window operation is sent to the proxy by
 * name through InvokeProxyWithGuiDelay, with any arguments packed into an object array. The class
 * keeps no state of its own. Because it extends WpfGuiSubitemTestObject, it also inherits the
 * SetState overloads, which WpfFrameTestObject lacks.
 */
using System;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Object.Interfaces.WPF {
public class WpfFrameSubitemTestObject : WpfGuiSubitemTestObject, IFrame, IWpfGraphical {
		/// <summary>
		/// Each constructor passes its arguments to the base unchanged and adds no checks.
		/// </summary>
		public WpfFrameSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) {}
		public WpfFrameSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) {}
		public WpfFrameSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) {}
		public WpfFrameSubitemTestObject(TestObjectReference reference) : base(reference) {}
		public WpfFrameSubitemTestObject(TestObject obj) : base(obj) {}

		public virtual void Maximize() {
				InvokeProxyWithGuiDelay("maximize");
			}
			
		public virtual void ContextHelp() {
				InvokeProxyWithGuiDelay("contextHelp");
			}
			
		public virtual Boolean IsIconified() {
				object returnValue = InvokeProxyWithGuiDelay("isIconified");
				return (System.Boolean)returnValue;
			}
			
		public virtual void Minimize() {
				InvokeProxyWithGuiDelay("minimize");
			}
			
		public virtual void Close() {
				// A TargetGoneException from the close call is swallowed, so closing a frame that
				// is already gone ends quietly, while any other exception still propagates.
				try {
					InvokeProxyWithGuiDelay("close");
				} catch (Rational.Test.Ft.TargetGoneException) {
				}
			}
			
		public virtual void Resize(Int32 width, Int32 height) {
				object[] args={width, height};
				InvokeProxyWithGuiDelay("resize", "(II)", args);
			}
			
		public virtual void Restore() {
				InvokeProxyWithGuiDelay("restore");
			}
			
		public virtual void Move(Point screenPt) {
				InvokeProxyWithGuiDelay("move", "(L.Point;)", new object[]{screenPt});
			}
		}
}
