using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Sys;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.Start
{
	/// <summary>
	/// The start of the tool: loads the domains of domains.txt into the running test context
	/// (each with its proxy list, Name.proxies, when there is one), starts the application under
	/// test, then plays back a script and prints its log, or records the user's mouse actions as
	/// script lines until the application closes.
	/// </summary>
	public class Program
	{
		private static bool domainsLoaded;
		private static Hashtable applications = new Hashtable();

		public static int Main(string[] args)
		{
			ArrayList rest = new ArrayList(args);
			string app = null;
			int appIndex = rest.IndexOf("-app");
			if (appIndex >= 0 && appIndex + 1 < rest.Count)
			{
				app = (string)rest[appIndex + 1];
				rest.RemoveRange(appIndex, 2);
			}
			if (rest.Count >= 3 && (string)rest[0] == "-playback")
			{
				int result = Playback((string)rest[1], (string)rest[2], app, (string[])rest.GetRange(3, rest.Count - 3).ToArray(typeof(string)));
				if (app != null && Application.OpenForms.Count > 0)
					((Form)Application.OpenForms[0]).Invoke(new MethodInvoker(Application.Exit));
				return result;
			}
			if (rest.Count == 1 && (string)rest[0] == "-record")
				return Record(app, Console.Out);
			Console.Error.WriteLine("usage: ft -playback <script.dll> <ScriptClass> [-app <aut.exe>] [args]\n       ft -record [-app <aut.exe>]");
			return 2;
		}

		/// <summary>
		/// Calls TestMain(object[] args) of the script class; 0 when it ran through with no failed
		/// verification point, 1 otherwise.
		/// </summary>
		public static int Playback(string scriptPath, string scriptClass, string app, string[] scriptArgs)
		{
			LoadDomains();
			StartApplication(app);
			TestLog.Clear();
			TestLog.LogInfo("playback of " + scriptClass);
			try
			{
				Type type = Assembly.LoadFrom(scriptPath).GetType(scriptClass, true);
				type.GetMethod("TestMain").Invoke(Activator.CreateInstance(type), new object[] { scriptArgs });
			}
			catch (TargetInvocationException e)
			{
				TestLog.LogInfo("script failed: " + e.InnerException);
				return 1;
			}
			TestLog.LogInfo(TestLog.GetFailures() == 0 ? "playback passed" : "playback failed: " + TestLog.GetFailures() + " verification point(s) failed");
			return TestLog.GetFailures() == 0 ? 0 : 1;
		}

		/// <summary>
		/// Writes the script lines of what the user does: the steps that domains recording through
		/// their own events (SAP) report as they come, the mouse actions on the application's
		/// forms until the application has closed them all, and on Windows the mouse actions on the
		/// other domains' windows (without an application, until standard input ends).
		/// </summary>
		public static int Record(string app, TextWriter output)
		{
			LoadDomains();
			ActionRecorderEventService recorder = new ActionRecorderEventService(output);
			recorder.Start();
			ServiceBroker.GetServiceBroker().ProvideService(typeof(IActionRecorderEventService).FullName, recorder);
			HookRecorder hookRecorder = new HookRecorder(output);
			try
			{
				hookRecorder.Start();
			}
			catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
			{
				Console.Error.WriteLine(Message.Fmt("recorder.no_mouse_hook"));
				hookRecorder = null;
			}
			Thread application = StartApplication(app);
			foreach (TestDomainImplementation domain in TestContext.GetRunningTestContext().GetDomainImplementations())
			{
				if (domain.GetDomainProxy() != null)
					domain.GetDomainProxy().PrepareDomainsForRecording();
			}
			if (hookRecorder != null && app == null)
				Console.In.ReadToEnd();
			Form form = FormOf(application);
			if (form == null)
			{
				if (hookRecorder != null)
					hookRecorder.Flush();
				return 0;
			}
			NetRecorder mouseRecorder = new NetRecorder((NetTestDomainImplementation)TestContext.GetRunningTestContext().FindDomainImplementation("Net"), output);
			form.Invoke(new MethodInvoker(delegate { Application.AddMessageFilter(mouseRecorder); }));
			application.Join();
			Application.RemoveMessageFilter(mouseRecorder);
			mouseRecorder.Flush();
			if (hookRecorder != null)
				hookRecorder.Flush();
			recorder.Stop();
			return 0;
		}

		private static void LoadDomains()
		{
			if (domainsLoaded)
				return;
			foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "domains.txt")))
			{
				if (line.Trim().Length == 0 || line.StartsWith("#"))
					continue;
				TestDomainImplementation domain;
				try
				{
					domain = (TestDomainImplementation)Activator.CreateInstance(Type.GetType(line.Trim(), true));
				}
				catch (Exception e) when (e is TypeLoadException || e is IOException)
				{
					// A domain whose host is missing here (UI Automation on Mono): the others go on.
					Console.Error.WriteLine("domain " + line.Trim() + " not loaded: " + e.Message);
					continue;
				}
				string proxies = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, domain.GetName() + ".proxies");
				if (File.Exists(proxies))
					domain.RegisterProxies(Proxy2.ReadProxyList(proxies).GetEnumerator());
				TestContext.GetRunningTestContext().AddDomainImplementation(domain);
			}
			domainsLoaded = true;
		}

		/// <summary>
		/// Runs the .NET application's Main in this process on its own UI thread (once, while it
		/// runs), and waits until it shows a form, or its Main has returned (an application that
		/// hands the tool its host, as the SAP GUI stand-in does).
		/// </summary>
		private static Thread StartApplication(string app)
		{
			if (app == null)
				return null;
			Thread application = (Thread)applications[app];
			if (application == null || !application.IsAlive)
			{
				MethodInfo main = Assembly.LoadFrom(app).EntryPoint;
				application = new Thread(delegate () { main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { new string[0] }); });
				application.SetApartmentState(ApartmentState.STA);
				application.IsBackground = true;
				application.Start();
				applications[app] = application;
			}
			while (application.IsAlive && FormOf(application) == null)
				Thread.Sleep(50);
			return application;
		}

		/// <summary>
		/// The application's shown form (one that runs on its thread), or null.
		/// </summary>
		private static Form FormOf(Thread application)
		{
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				if (form.Visible && form.Invoke(new Func<Thread>(delegate { return Thread.CurrentThread; })) == application)
					return form;
			}
			return null;
		}
	}
}
