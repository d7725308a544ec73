using System.Diagnostics;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// What the operating system tells of its processes.
	/// </summary>
	public class OperatingSystem
	{
		/// <summary>
		/// The name of the process with that id (without .exe).
		/// </summary>
		public static string GetProcessName(int processId)
		{
			return Process.GetProcessById(processId).ProcessName;
		}
	}
}
