using System.Diagnostics;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// What kind of .NET application the process the tool runs in hosts: an XBAP runs in
	/// PresentationHost, a Silverlight application in its out-of-browser launcher (sllauncher) or
	/// in a browser that has loaded Silverlight's core (agcore.dll).
	/// </summary>
	public class NetInfest
	{
		public static bool IsXBAPApp()
		{
			return string.Compare(Process.GetCurrentProcess().ProcessName, "PresentationHost", true) == 0;
		}

		public static bool IsSilverlightApp()
		{
			Process process = Process.GetCurrentProcess();
			if (string.Compare(process.ProcessName, "sllauncher", true) == 0)
				return true;
			foreach (ProcessModule module in process.Modules)
			{
				if (string.Compare(module.ModuleName, "agcore.dll", true) == 0)
					return true;
			}
			return false;
		}
	}
}
