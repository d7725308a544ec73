using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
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

		/// <summary>
		/// The test object of the domain that finds the container's described object, or the
		/// container when none does.
		/// </summary>
		protected TestObject GetDescribedObject(CrossDomainContainer container)
		{
			DescribedObject described = (DescribedObject)container.GetReference().GetProxy();
			foreach (TestDomainImplementation domain in TestContext.GetRunningTestContext().GetDomainImplementations())
			{
				ProxyTestObject proxy = domain.getDescribedObject(described);
				if (proxy != null)
					return Create(proxy);
			}
			return container;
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
