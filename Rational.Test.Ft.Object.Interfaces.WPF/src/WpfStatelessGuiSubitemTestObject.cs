/*
 * Exposes mouse actions and position queries on one subitem of a WPF control, each forwarded by
 * name to the inherited proxy call. Every action method boxes its arguments into an object array
 * and passes it, with a method name and a descriptor listing the argument types in the same order,
 * to InvokeProxyWithGuiDelay. The query methods call InvokeProxy instead and cast its result.
 * Overloads taking System.Drawing.Point wrap each point in a DPoint and delegate to the DPoint
 * overload. Several DPoint overloads without modifiers supply MouseModifiers.Left(), so many entry
 * points end in the same few proxy calls.
 */
using System;
using System.Drawing;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
namespace Rational.Test.Ft.Object.Interfaces.WPF
{
	
	/// <summary>{@link WpfStatelessGuiSubitemTestObject WpfStatelessGuiSubitemTestObject} 
	/// supports actions on stateless WPF GUI subitems.
	/// 
	/// </summary>
	/// <seealso cref="Rational.Test.Ft.Object.Interfaces.WPF.WpfStatelessGuiSubitemTestObject">
	/// </seealso>
	public class WpfStatelessGuiSubitemTestObject:WpfGuiTestObject, IWpfGraphicalSubitem
	{
		
		/// <summary>
		/// The five constructors only forward to the matching WpfGuiTestObject constructor; the
		/// class declares no fields, so any state it uses lives in the base.
		/// </summary>
		public WpfStatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject):base(mappedObject)
		{
		}
		public WpfStatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor):base(mappedObject, anchor)
		{
		}
		public WpfStatelessGuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags):base(mappedObject, anchor, scriptCommandFlags)
		{
		}
		public WpfStatelessGuiSubitemTestObject(TestObjectReference ref_Renamed):base(ref_Renamed)
		{
		}
		public WpfStatelessGuiSubitemTestObject(TestObject obj):base(obj)
		{
		}
		
		public  void  Click(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// The DPoint argument picks the DPoint overload by its parameter type, so this call
			// does not recurse; the modifiers pass through unchanged.
			Click(modifiers, subitem, new DPoint(pt));
		}
		
		public  void  Click(Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// Goes through Click(Subitem, DPoint), which adds MouseModifiers.Left(), so a click
			// with a bare Point reaches the proxy as a three-argument left click.
			Click(subitem, new DPoint(pt));
		}
		
		public  virtual void  Click(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem)
		{
			// With no point, only the modifiers and the subitem are sent; the descriptor lists the
			// same two arguments in the same order as the array.
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.script.Subitem;)", new System.Object[]{modifiers, subitem});
		}
		
		public  virtual void  Click(Rational.Test.Ft.Script.Subitem subitem)
		{
			// Unlike Click(Subitem, DPoint), this overload adds no MouseModifiers.Left(): the
			// subitem is sent alone under a one-argument descriptor.
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new System.Object[]{subitem});
		}
		
		public  void  DoubleClick(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			DoubleClick(modifiers, subitem, new DPoint(pt));
		}
		
		public  void  DoubleClick(Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// Follows the same chain as Click: DoubleClick(Subitem, DPoint) fills in
			// MouseModifiers.Left() before the proxy call.
			DoubleClick(subitem, new DPoint(pt));
		}
		
		public  virtual void  DoubleClick(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem};
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.script.Subitem;)", args_Renamed);
		}
		
		public  virtual void  DoubleClick(Rational.Test.Ft.Script.Subitem subitem)
		{
			System.Object[] args_Renamed = new System.Object[]{subitem};
			InvokeProxyWithGuiDelay("doubleClick", "(L.script.Subitem;)", args_Renamed);
		}
		
		public  void  Drag(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, System.Drawing.Point pt1, Rational.Test.Ft.Script.Subitem subitem2, System.Drawing.Point pt2)
		{
			// Each point is converted separately, and the pairing is kept: pt1 goes with subitem1
			// and pt2 with subitem2 in the final argument order.
			Drag(modifiers, subitem1, new DPoint(pt1), subitem2, new DPoint(pt2));
		}
		
		public  void  Drag(Rational.Test.Ft.Script.Subitem subitem1, System.Drawing.Point pt1, Rational.Test.Ft.Script.Subitem subitem2, System.Drawing.Point pt2)
		{
			// For example, Drag(a, new Point(3, 4), b, new Point(10, 2)) ends as a proxy "drag"
			// call with Left(), a, a DPoint built from (3, 4), b, and a DPoint built from (10, 2).
			Drag(subitem1, new DPoint(pt1), subitem2, new DPoint(pt2));
		}
		
		public  virtual void  Drag(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, Rational.Test.Ft.Script.Subitem subitem2)
		{
			// Two-subitem drag without points: the array and the descriptor both hold modifiers,
			// subitem1 and subitem2, in that order.
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem1, subitem2};
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;L.script.Subitem;)", args_Renamed);
		}
		
		public  virtual void  Drag(Rational.Test.Ft.Script.Subitem subitem1, Rational.Test.Ft.Script.Subitem subitem2)
		{
			System.Object[] args_Renamed = new System.Object[]{subitem1, subitem2};
			InvokeProxyWithGuiDelay("drag", "(L.script.Subitem;L.script.Subitem;)", args_Renamed);
		}
		
		public  virtual void  Drag(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem)
		{
			// One-subitem drag: only a start subitem is sent, so the descriptor has a single
			// Subitem entry after the modifiers.
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem};
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;)", args_Renamed);
		}
		
		public  virtual void  Drag(Rational.Test.Ft.Script.Subitem subitem)
		{
			System.Object[] args_Renamed = new System.Object[]{subitem};
			InvokeProxyWithGuiDelay("drag", "(L.script.Subitem;)", args_Renamed);
		}
		
		public  void  DragToScreenPoint(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point subitemPt, System.Drawing.Point screenPt)
		{
			// Both points become DPoints and are passed in the same order, subitem point first and
			// screen point second.
			DragToScreenPoint(modifiers, subitem, new DPoint(subitemPt), new DPoint(screenPt));
		}
		
		public  void  DragToScreenPoint(Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point subitemPt, System.Drawing.Point screenPt)
		{
			DragToScreenPoint(subitem, new DPoint(subitemPt), new DPoint(screenPt));
		}
		
		public  void  DragToScreenPoint(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point screenPt)
		{
			// With only one Point, that point is sent as the screen target and no subitem point is
			// passed.
			DragToScreenPoint(modifiers, subitem, new DPoint(screenPt));
		}
		
		public  void  DragToScreenPoint(Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point screenPt)
		{
			// Ends in DragToScreenPoint(Subitem, DPoint), which sends no modifiers at all, whereas
			// the overload that also takes a subitem point supplies MouseModifiers.Left().
			DragToScreenPoint(subitem, new DPoint(screenPt));
		}
		
		public  System.Drawing.Point GetScreenPoint(Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// The conversion runs in both directions: the Point becomes a DPoint for the proxy
			// call, and the DPoint result is turned back into a Point with GetPoint(). A null
			// proxy result makes this throw instead of returning a point.
			DPoint ret = GetScreenPoint(subitem, new DPoint(pt));
			return ret.GetPoint();
		}
		
		public  virtual System.Drawing.Point GetScreenPoint(Rational.Test.Ft.Script.Subitem subitem)
		{
			// The proxy result is unboxed straight to System.Drawing.Point, so a null or
			// differently typed result throws rather than giving a default point. Like the other
			// queries, this uses InvokeProxy, not InvokeProxyWithGuiDelay.
			return (System.Drawing.Point) InvokeProxy("getScreenPoint", "(L.script.Subitem;)", new System.Object[]{subitem});
		}
		
		public  virtual System.Drawing.Rectangle GetScreenRectangle(Rational.Test.Ft.Script.Subitem subitem)
		{
			// Same pattern as GetScreenPoint(Subitem), but the result is unboxed to
			// System.Drawing.Rectangle.
			return (System.Drawing.Rectangle) InvokeProxy("getScreenRectangle", "(L.script.Subitem;)", new System.Object[]{subitem});
		}
		
		public  virtual System.Object GetSubitem(Rational.Test.Ft.Script.Subitem subitem)
		{
			// The proxy result is returned without a cast, so callers get whatever object the
			// proxy produces for the subitem and must check its type themselves.
			return InvokeProxy("getSubitem", "(L.script.Subitem;)", new System.Object[]{subitem});
		}
		
		public  void  Hover(Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// Routes to Hover(Subitem, DPoint), which sends no delay argument.
			Hover(subitem, new DPoint(pt));
		}
		
		public  virtual void  Hover(Rational.Test.Ft.Script.Subitem subitem)
		{
			System.Object[] args_Renamed = new System.Object[]{subitem};
			InvokeProxyWithGuiDelay("hover", "(L.script.Subitem;)", args_Renamed);
		}
		
		public  void  Hover(double secondDelay, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// Keeps secondDelay first, as the DPoint overload expects.
			Hover(secondDelay, subitem, new DPoint(pt));
		}
		
		public  virtual void  Hover(double secondDelay, Rational.Test.Ft.Script.Subitem subitem)
		{
			System.Object[] args_Renamed = new System.Object[]{secondDelay, subitem};
			// secondDelay is boxed as a double and placed ahead of the subitem, matching the
			// descriptor order.
			InvokeProxyWithGuiDelay("hover", "(DL.script.Subitem;)", args_Renamed);
		}
		
		public  virtual void  MouseMove(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// This Point wrapper is virtual, unlike most Point wrappers here. An override replaces
			// only this entry; the DPoint overload it calls is separate.
			MouseMove(modifiers, subitem, new DPoint(pt));
		}
		
		public  virtual void  MouseMove(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem};
			InvokeProxyWithGuiDelay("mouseMove", "(L.MouseMods;L.script.Subitem;)", args_Renamed);
		}
		
		public  void  MouseMove(Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point subitemPt)
		{
			// Sends no modifiers, because MouseMove(Subitem, DPoint) passes the subitem and point
			// alone.
			MouseMove(subitem, new DPoint(subitemPt));
		}
		
		public  virtual void  MouseMove(Rational.Test.Ft.Script.Subitem subitem)
		{
			System.Object[] args_Renamed = new System.Object[]{subitem};
			InvokeProxyWithGuiDelay("mouseMove", "(L.script.Subitem;)", args_Renamed);
		}
		
		public  void  NClick(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point pt)
		{
			// clickCount is passed on unchecked, so zero or negative counts reach the proxy as
			// given.
			NClick(clickCount, modifiers, subitem, new DPoint(pt));
		}
		
		public  void  NClickDrag(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, System.Drawing.Point pt1, Rational.Test.Ft.Script.Subitem subitem2, System.Drawing.Point pt2)
		{
			// Both points are converted, then clickCount stays first in the argument list of the
			// DPoint overload.
			NClickDrag(clickCount, modifiers, subitem1, new DPoint(pt1), subitem2, new DPoint(pt2));
		}
		
		public  virtual void  NClickDrag(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, Rational.Test.Ft.Script.Subitem subitem2)
		{
			// clickCount is boxed as an int and sent first, ahead of the modifiers.
			System.Object[] args_Renamed = new System.Object[]{clickCount, modifiers, subitem1, subitem2};
			InvokeProxyWithGuiDelay("nClickDrag", "(IL.MouseMods;L.script.Subitem;L.script.Subitem;)", args_Renamed);
		}
		
		public  virtual void  NClickDragToScreenPoint(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point subitemPt, System.Drawing.Point screenPt)
		{
			// Virtual Point wrapper; both points are converted before the DPoint form is called.
			NClickDragToScreenPoint(clickCount, modifiers, subitem, new DPoint(subitemPt), new DPoint(screenPt));
		}
		
		public  virtual void  NClickDragToScreenPoint(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, System.Drawing.Point screenPt)
		{
			// The single Point is the screen target; no subitem point is sent.
			NClickDragToScreenPoint(clickCount, modifiers, subitem, new DPoint(screenPt));
		}
		
		public  virtual DPoint GetScreenPoint(Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			// DPoint form of the screen-point query. GetScreenPoint(Subitem, Point) calls this
			// one, so overriding it changes both.
			return (DPoint) InvokeProxy("getScreenPoint", "(L.script.Subitem;L.DPoint;)", new System.Object[]{subitem, pt});
		}
		
		public  virtual void  Click(Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			// Fills in MouseModifiers.Left(), so Click(s, p) makes the same proxy call as
			// Click(MouseModifiers.Left(), s, p).
			Click(Rational.Test.Ft.Script.MouseModifiers.Left(), subitem, pt);
		}
		
		public  virtual void  Click(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem, pt};
			// Final step for the point-based clicks: every Point or DPoint click overload lands
			// here with three arguments.
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  DoubleClick(Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			// Supplies MouseModifiers.Left(), like Click(Subitem, DPoint).
			DoubleClick(Rational.Test.Ft.Script.MouseModifiers.Left(), subitem, pt);
		}
		
		public  virtual void  DoubleClick(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem, pt};
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  NClick(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			System.Object[] args_Renamed = new System.Object[]{clickCount, modifiers, subitem, pt};
			// NClick(int, MouseModifiers, Subitem, Point) lands here; no NClick overload in this
			// class omits the point or the modifiers.
			InvokeProxyWithGuiDelay("nClick", "(IL.MouseMods;L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  Drag(Rational.Test.Ft.Script.Subitem subitem1, DPoint pt1, Rational.Test.Ft.Script.Subitem subitem2, DPoint pt2)
		{
			// Supplies MouseModifiers.Left() so that a point-based drag without modifiers is sent
			// as a five-argument call.
			Drag(Rational.Test.Ft.Script.MouseModifiers.Left(), subitem1, pt1, subitem2, pt2);
		}
		
		public  virtual void  Drag(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, DPoint pt1, Rational.Test.Ft.Script.Subitem subitem2, DPoint pt2)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem1, pt1, subitem2, pt2};
			// The two subitem–point pairs are sent in start, end order; swapping them would
			// reverse the drag direction sent to the proxy.
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;L.DPoint;L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  NClickDrag(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem1, DPoint pt1, Rational.Test.Ft.Script.Subitem subitem2, DPoint pt2)
		{
			System.Object[] args_Renamed = new System.Object[]{clickCount, modifiers, subitem1, pt1, subitem2, pt2};
			// Six arguments in descriptor order: count, modifiers, then the start pair and the end
			// pair.
			InvokeProxyWithGuiDelay("nClickDrag", "(IL.MouseMods;L.script.Subitem;L.DPoint;L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  DragToScreenPoint(Rational.Test.Ft.Script.Subitem subitem, DPoint subitemPt, DPoint screenPt)
		{
			// This is the only DragToScreenPoint overload that adds MouseModifiers.Left(); the
			// two-argument form sends none.
			DragToScreenPoint(Rational.Test.Ft.Script.MouseModifiers.Left(), subitem, subitemPt, screenPt);
		}
		
		public  virtual void  DragToScreenPoint(Rational.Test.Ft.Script.Subitem subitem, DPoint screenPt)
		{
			System.Object[] args_Renamed = new System.Object[]{subitem, screenPt};
			// Sends no modifiers and no subitem point, only the subitem and the screen target.
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  DragToScreenPoint(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, DPoint screenPt)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem, screenPt};
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.MouseMods;L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  DragToScreenPoint(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, DPoint subitemPt, DPoint screenPt)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem, subitemPt, screenPt};
			// Full form: subitemPt comes before screenPt in both the array and the descriptor.
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.MouseMods;L.script.Subitem;L.DPoint;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  NClickDragToScreenPoint(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, DPoint screenPt)
		{
			System.Object[] args_Renamed = new System.Object[]{clickCount, modifiers, subitem, screenPt};
			// clickCount first, then modifiers, the subitem and the screen target; no subitem
			// point is sent.
			InvokeProxyWithGuiDelay("nClickDragToScreenPoint", "(IL.MouseMods;L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  NClickDragToScreenPoint(int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, DPoint subitemPt, DPoint screenPt)
		{
			System.Object[] args_Renamed = new System.Object[]{clickCount, modifiers, subitem, subitemPt, screenPt};
			InvokeProxyWithGuiDelay("nClickDragToScreenPoint", "(IL.MouseMods;L.script.Subitem;L.DPoint;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  MouseMove(Rational.Test.Ft.Script.Subitem subitem, DPoint subitemPt)
		{
			System.Object[] args_Renamed = new System.Object[]{subitem, subitemPt};
			// Sends the subitem and point without modifiers.
			InvokeProxyWithGuiDelay("mouseMove", "(L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  MouseMove(Rational.Test.Ft.Script.MouseModifiers modifiers, Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			System.Object[] args_Renamed = new System.Object[]{modifiers, subitem, pt};
			InvokeProxyWithGuiDelay("mouseMove", "(L.MouseMods;L.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  Hover(double secondDelay, Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			System.Object[] args_Renamed = new System.Object[]{secondDelay, subitem, pt};
			// Point-based hover with a delay: three arguments, with the delay first.
			InvokeProxyWithGuiDelay("hover", "(DL.script.Subitem;L.DPoint;)", args_Renamed);
		}
		
		public  virtual void  Hover(Rational.Test.Ft.Script.Subitem subitem, DPoint pt)
		{
			System.Object[] args_Renamed = new System.Object[]{subitem, pt};
			// Sends no delay argument, so any hover timing is left to the proxy's two-argument
			// "hover".
			InvokeProxyWithGuiDelay("hover", "(L.script.Subitem;L.DPoint;)", args_Renamed);
		}
	}
}
