namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// One script call of a proxy method, run on the proxy's channel.
	/// </summary>
	public class ProxyMethodRunnable : ChannelRunnable
	{
		private ProxyTestObject proxy;
		private string method;
		private string methodSignature;
		private object[] args;

		public ProxyMethodRunnable(ProxyTestObject proxy, string method, string methodSignature, object[] args)
		{
			this.proxy = proxy;
			this.method = method;
			this.methodSignature = methodSignature;
			this.args = args;
		}

		public override object Send()
		{
			return proxy.InvokeMethod(method, methodSignature, args);
		}
	}
}
