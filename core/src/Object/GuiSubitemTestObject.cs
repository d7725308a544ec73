/*
 * Mouse and state actions on one or two subitems of a control, optionally at a point within a
 * subitem or ending at a screen point. Every method passes a proxy method name, a signature whose
 * entries match the argument array in order, and the arguments to
 * GuiTestObject.InvokeProxyWithGuiDelay. That call finds a mapped object anew, retries up to ten
 * times while the object or subitem is not found, and then waits the GUI delay option. Every
 * method is void, so any proxy result is dropped.
 */
using System.Drawing;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A test object whose parts (subitems) a script acts on.
	/// </summary>
	public class GuiSubitemTestObject : GuiTestObject
	{
		/// <summary>
		/// These constructors mirror TestObject's: a mapped object, with an optional anchor and
		/// flags, is found again on each call, while a reference or a copied object keeps what it
		/// holds.
		/// </summary>
		public GuiSubitemTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public GuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public GuiSubitemTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public GuiSubitemTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public GuiSubitemTestObject(TestObject obj) : base(obj)
		{
		}

		/// <summary>
		/// Sends no modifiers: the signature names the subitem alone, so the proxy overload that
		/// takes just a Subitem is chosen.
		/// </summary>
		public void click(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new object[] { subitem });
		}

		public void doubleClick(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.script.Subitem;)", new object[] { subitem });
		}

		/// <summary>
		/// MouseModifiers.Left() fills the leading modifier slot, so this call reaches the same
		/// proxy overload as drag(modifiers, subitem).
		/// </summary>
		public void drag(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;)", new object[] { MouseModifiers.Left(), subitem });
		}

		/// <summary>
		/// The subitem1 and subitem2 arguments keep the order the signature declares, so swapping
		/// them reverses the drag.
		/// </summary>
		public void drag(Subitem subitem1, Subitem subitem2)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;L.script.Subitem;)", new object[] { MouseModifiers.Left(), subitem1, subitem2 });
		}

		/// <summary>
		/// Sets the subitem's state by the given Action; this is the one proxy call in this class
		/// that takes an Action.
		/// </summary>
		public void setState(Action action, Subitem subitem)
		{
			InvokeProxyWithGuiDelay("setState", "(L.script.Action;L.script.Subitem;)", new object[] { action, subitem });
		}

		// The actions the recorders print for a subitem, at a point of it where one is given.
		public void click(MouseModifiers modifiers, Subitem subitem)
		{
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.script.Subitem;)", new object[] { modifiers, subitem });
		}

		/// <summary>
		/// Uses the same overload as the three-argument click below, with MouseModifiers.Left()
		/// supplied; the modifiers must come first in the array.
		/// </summary>
		public void click(Subitem subitem, Point pt)
		{
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.script.Subitem;L.Point;)", new object[] { MouseModifiers.Left(), subitem, pt });
		}

		public void click(MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.script.Subitem;L.Point;)", new object[] { modifiers, subitem, pt });
		}

		public void doubleClick(MouseModifiers modifiers, Subitem subitem)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.script.Subitem;)", new object[] { modifiers, subitem });
		}

		public void doubleClick(Subitem subitem, Point pt)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.script.Subitem;L.Point;)", new object[] { MouseModifiers.Left(), subitem, pt });
		}

		public void doubleClick(MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.script.Subitem;L.Point;)", new object[] { modifiers, subitem, pt });
		}

		public void hover(Subitem subitem)
		{
			InvokeProxyWithGuiDelay("hover", "(L.script.Subitem;)", new object[] { subitem });
		}

		/// <summary>
		/// Unlike click and drag, the hover signatures carry no MouseMods entry, so no modifiers
		/// are added here.
		/// </summary>
		public void hover(Subitem subitem, Point pt)
		{
			InvokeProxyWithGuiDelay("hover", "(L.script.Subitem;L.Point;)", new object[] { subitem, pt });
		}

		public void drag(MouseModifiers modifiers, Subitem subitem)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;)", new object[] { modifiers, subitem });
		}

		public void drag(MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;L.script.Subitem;)", new object[] { modifiers, subitem1, subitem2 });
		}

		/// <summary>
		/// Each point follows its own subitem, both in the array and in the signature: subitem1,
		/// pt1, then subitem2, pt2.
		/// </summary>
		public void drag(Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;L.Point;L.script.Subitem;L.Point;)", new object[] { MouseModifiers.Left(), subitem1, pt1, subitem2, pt2 });
		}

		public void drag(MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.script.Subitem;L.Point;L.script.Subitem;L.Point;)", new object[] { modifiers, subitem1, pt1, subitem2, pt2 });
		}

		public void dragToScreenPoint(Subitem subitem, Point screenPt)
		{
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.MouseMods;L.script.Subitem;L.Point;)", new object[] { MouseModifiers.Left(), subitem, screenPt });
		}

		public void dragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point screenPt)
		{
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.MouseMods;L.script.Subitem;L.Point;)", new object[] { modifiers, subitem, screenPt });
		}

		/// <summary>
		/// subitemPt and screenPt are both Points, so only their order in the array tells them
		/// apart: the subitem point first, then the screen point.
		/// </summary>
		public void dragToScreenPoint(Subitem subitem, Point subitemPt, Point screenPt)
		{
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.MouseMods;L.script.Subitem;L.Point;L.Point;)", new object[] { MouseModifiers.Left(), subitem, subitemPt, screenPt });
		}

		public void dragToScreenPoint(MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
		{
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.MouseMods;L.script.Subitem;L.Point;L.Point;)", new object[] { modifiers, subitem, subitemPt, screenPt });
		}

		public void nClick(int clickCount, MouseModifiers modifiers, Subitem subitem)
		{
			InvokeProxyWithGuiDelay("nClick", "(IL.MouseMods;L.script.Subitem;)", new object[] { clickCount, modifiers, subitem });
		}

		public void nClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point pt)
		{
			InvokeProxyWithGuiDelay("nClick", "(IL.MouseMods;L.script.Subitem;L.Point;)", new object[] { clickCount, modifiers, subitem, pt });
		}

		public void nClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Subitem subitem2)
		{
			InvokeProxyWithGuiDelay("nClickDrag", "(IL.MouseMods;L.script.Subitem;L.script.Subitem;)", new object[] { clickCount, modifiers, subitem1, subitem2 });
		}

		public void nClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, Point pt1, Subitem subitem2, Point pt2)
		{
			InvokeProxyWithGuiDelay("nClickDrag", "(IL.MouseMods;L.script.Subitem;L.Point;L.script.Subitem;L.Point;)", new object[] { clickCount, modifiers, subitem1, pt1, subitem2, pt2 });
		}

		public void nClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point screenPt)
		{
			InvokeProxyWithGuiDelay("nClickDragToScreenPoint", "(IL.MouseMods;L.script.Subitem;L.Point;)", new object[] { clickCount, modifiers, subitem, screenPt });
		}

		/// <summary>
		/// Ends at a screen point instead of a second subitem; none of the n-click forms has an
		/// overload that defaults the modifiers.
		/// </summary>
		public void nClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, Point subitemPt, Point screenPt)
		{
			InvokeProxyWithGuiDelay("nClickDragToScreenPoint", "(IL.MouseMods;L.script.Subitem;L.Point;L.Point;)", new object[] { clickCount, modifiers, subitem, subitemPt, screenPt });
		}
	}
}
