using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The .NET (WinForms) domain. Its top-level objects are the application's open forms and their
	/// shown context menus. Each object gets the proxy its proxy list names for its class or,
	/// failing that, for its nearest base class; the proxy is made with (domain, channel, object)
	/// and kept for the object. A proxy class is loaded when an object first needs it, so a list
	/// entry whose assembly cannot load here (WPF's proxies without WPF) leaves the other objects'
	/// proxies alone.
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
					proxyClasses[hostClass] = proxy.GetProxy();
			}
		}

		public override IEnumerator GetTopLevelObjects()
		{
			ArrayList objects = new ArrayList(Application.OpenForms);
			foreach (Form form in Application.OpenForms)
				AddShownContextMenus(form, objects);
			return objects.GetEnumerator();
		}

		/// <summary>
		/// Adds the shown context menus of the control and of the controls below it, top-level
		/// windows that are not forms.
		/// </summary>
		private static void AddShownContextMenus(Control control, ArrayList objects)
		{
			if (control.ContextMenuStrip != null && control.ContextMenuStrip.Visible && !objects.Contains(control.ContextMenuStrip))
				objects.Add(control.ContextMenuStrip);
			foreach (Control child in control.Controls)
				AddShownContextMenus(child, objects);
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
			proxy = (ProxyTestObject)Activator.CreateInstance(Type.GetType((string)proxyClasses[type.FullName], true), new object[] { this, channel, theObject });
			proxy.RegisterTransiently();
			return proxy;
		}

		/// <summary>
		/// The handles of all top-level windows.
		/// </summary>
		public static IntPtr[] GetTopLevelWindows()
		{
			return (IntPtr[])Win32Layer.GetTopLevelWindows().ToArray(typeof(IntPtr));
		}

		/// <summary>
		/// What stands for the window of another technology that a control hosts: this domain's
		/// proxy when the window is a WinForms control's, else a reference by which the domain that
		/// owns the window finds it (.window).
		/// </summary>
		public ProxyTestObject[] GetCrossDomainProxies(IntPtr hwnd)
		{
			Control control = Control.FromHandle(hwnd);
			if (control != null)
				return new ProxyTestObject[] { GetProxy(control) };
			DescribedObjectReference described = new DescribedObjectReference("CrossDomainContainer");
			described.SetProperty(".window", hwnd.ToInt64());
			return new ProxyTestObject[] { described };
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
