using System;
using System.IO;
using System.Reflection;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Start
{
	/// <summary>
	/// The start of the tool: loads the domains of domains.txt into the running test context, then
	/// plays back a script and prints its log.
	/// </summary>
	public class Program
	{
		private static bool domainsLoaded;

		public static int Main(string[] args)
		{
			if (args.Length >= 3 && args[0] == "-playback")
			{
				string[] scriptArgs = new string[args.Length - 3];
				Array.Copy(args, 3, scriptArgs, 0, scriptArgs.Length);
				return Playback(args[1], args[2], scriptArgs);
			}
			Console.Error.WriteLine("usage: ft -playback <script.dll> <ScriptClass> [args]");
			return 2;
		}

		/// <summary>
		/// Calls TestMain(object[] args) of the script class; 0 when it ran through with no failed
		/// verification point, 1 otherwise.
		/// </summary>
		public static int Playback(string scriptPath, string scriptClass, string[] scriptArgs)
		{
			LoadDomains();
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

		private static void LoadDomains()
		{
			if (domainsLoaded)
				return;
			foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "domains.txt")))
				if (line.Trim().Length > 0 && !line.StartsWith("#"))
					TestContext.GetRunningTestContext().AddDomainImplementation((TestDomainImplementation)Activator.CreateInstance(Type.GetType(line.Trim(), true)));
			domainsLoaded = true;
		}
	}
}
