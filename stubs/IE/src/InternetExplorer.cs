// Stand-in for Internet Explorer: the browser showing a Siebel page, and its start.
using System;
using System.Reflection;
using Interop.cascomLib;
using mshtml;

namespace Interop.Shdocvw
{
	/// <summary>
	/// A top-level browser (with no window of its own) showing a Siebel page: a frameset of a
	/// visible frame for the application and a hidden one (height 0) whose S_CAS object element
	/// holds the Siebel automation server.
	/// </summary>
	public class InternetExplorer : IWebBrowser2, DWebBrowserEvents2_Event
	{
		private const string Url = "http://localhost/callcenter_enu/start.swe";
		/// <summary>
		/// Where the Siebel listener is: its own assembly, or the Siebel domain's when it is built into it.
		/// </summary>
		private static readonly string[] listenerAssemblies = { "Rational.Test.Ft.Domain.Siebel.Internal", "Rational.Test.Ft.Domain.Siebel" };
		private const string ListenerClass = "Rational.Test.Ft.Domain.Siebel.Internal.SiebelCASListener";

		private readonly HTMLDocumentClass page = new HTMLDocumentClass();

		/// <summary>
		/// The browser, loading the page whose S_CAS object is the automation server given.
		/// </summary>
		public InternetExplorer(ISSCASAutomation automation)
		{
			HTMLDocumentClass hidden = new HTMLDocumentClass();
			hidden.Add(new HTMLObjectElementClass("S_CAS", automation));
			page.AddFrame("_sweclient", 600, new HTMLDocumentClass());
			page.AddFrame("_swecas", 0, hidden);
		}

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public object Document
		{
			get { return page; }
		}

		public int HWND
		{
			get { return 0; }
		}

		public bool TopLevelContainer
		{
			get { return true; }
		}

		public int Left
		{
			get { return 0; }
		}

		public int Top
		{
			get { return 0; }
		}

		/// <summary>
		/// Plays the part COM plays for the Siebel domain in Internet Explorer: opens the browser on
		/// the Siebel page of the application.txt beside Interop.cascomLib, creates the Siebel
		/// listener (the browser helper object) and hands it the browser as its site
		/// (IInfestSiebel.InfestSiebel), and raises DocumentComplete once the page has loaded.
		/// Without the Siebel domain there is no listener, and nothing is done. The browser is
		/// the one of the Interop.Shdocvw the listener was built against (another copy of this
		/// program, when the two were loaded from different folders).
		/// </summary>
		public static void Main(string[] args)
		{
			Assembly siebel = null;
			Type listenerType = null;
			foreach (string name in listenerAssemblies)
			{
				try
				{
					siebel = Assembly.Load(name);
					listenerType = siebel.GetType(ListenerClass, true);
					break;
				}
				catch (Exception)
				{
				}
			}
			if (listenerType == null)
			{
				return;
			}
			AssemblyName shdocvw = Array.Find(siebel.GetReferencedAssemblies(), delegate (AssemblyName name) { return name.Name == typeof(InternetExplorer).Assembly.GetName().Name; });
			Assembly browserAssembly = shdocvw == null ? typeof(InternetExplorer).Assembly : Assembly.Load(shdocvw);
			if (browserAssembly != typeof(InternetExplorer).Assembly)
			{
				browserAssembly.EntryPoint.Invoke(null, new object[] { args });
				return;
			}
			InternetExplorer browser = new InternetExplorer(new SSCASAutomationClass());
			object listener = Activator.CreateInstance(listenerType);
			Type infest = listenerType.GetInterface("IInfestSiebel");
			try
			{
				infest.GetMethod("InfestSiebel").Invoke(listener, new object[] { browser });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine("The Siebel listener failed to install: " + e.InnerException.Message);
			}
			browser.Complete();
		}

		/// <summary>
		/// The page and its frames have loaded: raises DocumentComplete for the browser.
		/// </summary>
		internal void Complete()
		{
			page.Complete();
			DWebBrowserEvents2_DocumentCompleteEventHandler complete = DocumentComplete;
			if (complete != null)
			{
				object url = Url;
				complete(this, ref url);
			}
		}
	}
}
