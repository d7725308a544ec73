using Point = System.Drawing.Point;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// A test object on screen: its actions wait the GUI delay option after the proxy call.
	/// </summary>
	public class GuiTestObject : TestObject
	{
		public const string DELAY_AFTER_GUI_ACTION = "rt.time.delay_after_gui_action";

		public GuiTestObject(SpyMappedTestObject mappedObject) : base(mappedObject)
		{
		}

		public GuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		public GuiTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public GuiTestObject(TestObjectReference reference) : base(reference)
		{
		}

		public GuiTestObject(TestObject obj) : base(obj)
		{
		}

		protected internal object InvokeProxyWithGuiDelay(string method)
		{
			return InvokeProxyWithGuiDelay(method, null, null);
		}

		protected internal virtual object InvokeProxyWithGuiDelay(string method, string methodSignature, object[] args)
		{
			object result = InvokeProxy(method, methodSignature, args);
			Transaction.Sleep((long)(OptionManager.GetDouble(DELAY_AFTER_GUI_ACTION) * 1000));
			return result;
		}

		// The actions the recorders print for an object at a point of it (relative to the object; a
		// screen point where the name says so), each on the proxy's method of that name.
		public void click()
		{
			InvokeProxyWithGuiDelay("click");
		}

		public void click(Point pt)
		{
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.Point;)", new object[] { MouseModifiers.Left(), pt });
		}

		public void click(MouseModifiers modifiers)
		{
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;)", new object[] { modifiers });
		}

		public void click(MouseModifiers modifiers, Point pt)
		{
			InvokeProxyWithGuiDelay("click", "(L.MouseMods;L.Point;)", new object[] { modifiers, pt });
		}

		public void doubleClick()
		{
			InvokeProxyWithGuiDelay("doubleClick");
		}

		public void doubleClick(Point pt)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.Point;)", new object[] { MouseModifiers.Left(), pt });
		}

		public void doubleClick(MouseModifiers modifiers)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;)", new object[] { modifiers });
		}

		public void doubleClick(MouseModifiers modifiers, Point pt)
		{
			InvokeProxyWithGuiDelay("doubleClick", "(L.MouseMods;L.Point;)", new object[] { modifiers, pt });
		}

		/// <summary>
		/// Presses a button, as the SAP recorder prints it for a SAP button.
		/// </summary>
		public void Press()
		{
			InvokeProxyWithGuiDelay("Press");
		}

		/// <summary>
		/// Gives the object the focus, as the SAP recorder prints it for any SAP component.
		/// </summary>
		public void SetFocus()
		{
			InvokeProxyWithGuiDelay("SetFocus");
		}

		/// <summary>
		/// Opens the object's context menu, as the SAP recorder prints it for any SAP component.
		/// </summary>
		public void ShowContextMenu()
		{
			InvokeProxyWithGuiDelay("ShowContextMenu");
		}

		public void hover()
		{
			InvokeProxyWithGuiDelay("hover");
		}

		public void hover(Point pt)
		{
			InvokeProxyWithGuiDelay("hover", "(L.Point;)", new object[] { pt });
		}

		public void drag()
		{
			InvokeProxyWithGuiDelay("drag");
		}

		public void drag(MouseModifiers modifiers)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;)", new object[] { modifiers });
		}

		public void drag(Point pt1, Point pt2)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.Point;L.Point;)", new object[] { MouseModifiers.Left(), pt1, pt2 });
		}

		public void drag(MouseModifiers modifiers, Point pt1, Point pt2)
		{
			InvokeProxyWithGuiDelay("drag", "(L.MouseMods;L.Point;L.Point;)", new object[] { modifiers, pt1, pt2 });
		}

		public void dragToScreenPoint(Point screenPt)
		{
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.Point;)", new object[] { screenPt });
		}

		public void dragToScreenPoint(Point objectPt, Point screenPt)
		{
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.Point;L.Point;)", new object[] { objectPt, screenPt });
		}

		public void dragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt)
		{
			InvokeProxyWithGuiDelay("dragToScreenPoint", "(L.MouseMods;L.Point;L.Point;)", new object[] { modifiers, objectPt, screenPt });
		}

		public void nClick(int clickCount, MouseModifiers modifiers, Point pt)
		{
			InvokeProxyWithGuiDelay("nClick", "(IL.MouseMods;L.Point;)", new object[] { clickCount, modifiers, pt });
		}

		public void nClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2)
		{
			InvokeProxyWithGuiDelay("nClickDrag", "(IL.MouseMods;L.Point;L.Point;)", new object[] { clickCount, modifiers, pt1, pt2 });
		}

		public void nClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt)
		{
			InvokeProxyWithGuiDelay("nClickDragToScreenPoint", "(IL.MouseMods;L.Point;L.Point;)", new object[] { clickCount, modifiers, objectPt, screenPt });
		}

		/// <summary>
		/// The test object of the domain that finds the container's described object, or the
		/// container when none does.
		/// </summary>
		protected TestObject GetDescribedObject(CrossDomainContainer container)
		{
			ProxyTestObject described = container.GetReference().GetProxy();
			ProxyTestObject proxy = DescribedObject.FindInDomains(described);
			return proxy == described ? container : Create(proxy);
		}

		protected TestObject[] GetDescribedObjects(TestObject[] objects)
		{
			TestObject[] result = new TestObject[objects.Length];
			for (int i = 0; i < objects.Length; i++)
				result[i] = objects[i] is CrossDomainContainer ? GetDescribedObject((CrossDomainContainer)objects[i]) : objects[i];
			return result;
		}
	}
}
