using System.Diagnostics;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// What the operating system tells of its processes.
	/// </summary>
	public class OperatingSystem
	{
		/// <summary>
		/// The value of a registry path "HKEY_...\Key\...\ValueName", as text.
		/// </summary>
		public static string GetRegistryValue(string path)
		{
			int separator = path.LastIndexOf('\\');
			object value = Microsoft.Win32.Registry.GetValue(path.Substring(0, separator), path.Substring(separator + 1), null);
			if (value == null)
				throw new NoSuchRegistryKeyException(path);
			return value.ToString();
		}

		/// <summary>
		/// The name of the process with that id (without .exe).
		/// </summary>
		public static string GetProcessName(int processId)
		{
			return Process.GetProcessById(processId).ProcessName;
		}
	}
}
