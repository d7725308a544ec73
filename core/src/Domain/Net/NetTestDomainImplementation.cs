using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The .NET (WinForms) domain. Its top-level objects are the application's open forms. Each
	/// object gets the proxy its proxy list names for its class or, failing that, for its nearest
	/// base class; the proxy is made with (domain, channel, object) and kept for the object.
	/// </summary>
	public class NetTestDomainImplementation : TestDomainImplementation
	{
		private static Hashtable channels = new Hashtable();

		private Hashtable proxyClasses = new Hashtable();

		public NetTestDomainImplementation() : base("Net")
		{
		}

		public override void RegisterProxies(IEnumerator proxies)
		{
			while (proxies.MoveNext())
			{
				Proxy2 proxy = (Proxy2)proxies.Current;
				foreach (string hostClass in proxy.GetClasses())
					proxyClasses[hostClass] = Type.GetType(proxy.GetProxy(), true);
			}
		}

		public override IEnumerator GetTopLevelObjects()
		{
			return new ArrayList(Application.OpenForms).GetEnumerator();
		}

		public override ProxyTestObject GetProxy(object theObject)
		{
			Control control = theObject as Control;
			return GetProxy(theObject, control != null ? GetUsableChannel(control.Handle) : TestContext.GetBaseChannel());
		}

		public ProxyTestObject GetProxy(object theObject, IChannel channel)
		{
			if (theObject == null)
				return null;
			ProxyTestObject proxy = TestContext.GetRunningTestContext().GetRegisteredObjects().FindObject(theObject);
			if (proxy != null)
				return proxy;
			Type type = theObject.GetType();
			while (!proxyClasses.Contains(type.FullName))
				type = type.BaseType;
			proxy = (ProxyTestObject)Activator.CreateInstance((Type)proxyClasses[type.FullName], new object[] { this, channel, theObject });
			proxy.RegisterTransiently();
			return proxy;
		}

		/// <summary>
		/// The channel of the thread that owns the window, one for each such thread.
		/// </summary>
		public static ThreadChannel GetUsableChannel(IntPtr hwnd)
		{
			Control control = Control.FromHandle(hwnd);
			int threadId = control != null && control.InvokeRequired ? (int)control.Invoke(new Func<int>(CurrentThreadId)) : CurrentThreadId();
			lock (channels)
			{
				if (!channels.Contains(threadId))
					channels[threadId] = new ThreadChannel(hwnd, threadId);
				return (ThreadChannel)channels[threadId];
			}
		}

		private static int CurrentThreadId()
		{
			return Thread.CurrentThread.ManagedThreadId;
		}
	}
}
