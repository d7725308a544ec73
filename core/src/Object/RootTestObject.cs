using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// The test object above all others: its children are the top-level objects of every domain,
	/// where a script's search by properties can start.
	/// </summary>
	public class RootTestObject : TestObject
	{
		private RootTestObject() : base(new TestObjectReference(new RootProxy()))
		{
		}

		public static RootTestObject GetRootTestObject()
		{
			return new RootTestObject();
		}

		private class RootProxy : ProxyTestObject
		{
			public RootProxy() : base(null)
			{
			}

			public override ProxyTestObject[] GetChildren()
			{
				return (ProxyTestObject[])TestContext.GetRunningTestContext().GetTopLevelProxies().ToArray(typeof(ProxyTestObject));
			}
		}
	}
}
