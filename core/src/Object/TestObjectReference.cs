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
				return System.Array.ConvertAll(resultProxies, p => p != null ? TestObject.Create(p) : null);
			return resultProxy != null ? TestObject.Create(resultProxy) : result;
		}
	}
}
