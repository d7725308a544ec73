using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// Joins a script-side test object to its proxy; calls go through the proxy's channel.
	/// </summary>
	public class TestObjectReference
	{
		private ProxyTestObject proxy;

		public TestObjectReference(ProxyTestObject proxy)
		{
			this.proxy = proxy;
		}

		public ProxyTestObject GetProxy()
		{
			return proxy;
		}

		/// <summary>
		/// Runs the proxy method on the proxy's channel; a proxy it returns (or each of an array of
		/// proxies) comes back as a test object.
		/// </summary>
		public object InvokeProxy(string method, string methodSignature, object[] args)
		{
			object result = proxy.GetChannel().Send(new ProxyMethodRunnable(proxy, method, methodSignature, args));
			ProxyTestObject resultProxy = result as ProxyTestObject;
			ProxyTestObject[] resultProxies = result as ProxyTestObject[];
			if (resultProxies != null)
				return Create(resultProxies);
			return resultProxy != null ? TestObject.Create(resultProxy) : result;
		}

		/// <summary>
		/// The proxies' test objects, in an array of the nearest class they all are (so that a
		/// script may take it as an array of GuiTestObject, say).
		/// </summary>
		private static System.Array Create(ProxyTestObject[] proxies)
		{
			TestObject[] objects = System.Array.ConvertAll(proxies, p => p != null ? TestObject.Create(p) : null);
			System.Type common = null;
			foreach (TestObject testObject in objects)
				if (testObject != null)
					for (common = common ?? testObject.GetType(); !common.IsInstanceOfType(testObject); common = common.BaseType)
					{
					}
			System.Array array = System.Array.CreateInstance(common ?? typeof(TestObject), objects.Length);
			System.Array.Copy(objects, array, objects.Length);
			return array;
		}
	}
}
