using System;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// Options of the tool's installation, read from the options of the running test.
	/// </summary>
	public class FtInstallOptions
	{
		/// <summary>
		/// The option as a number, or the default when it is not set.
		/// </summary>
		public static int GetIntOption(string name, int defaultValue)
		{
			object value = OptionManager.GetOption(name);
			return value == null ? defaultValue : Convert.ToInt32(value);
		}

		/// <summary>
		/// The current user's registry key of the tool's settings (HKCU), where the domains keep
		/// theirs.
		/// </summary>
		public static string GetPelmevanRegistryKey()
		{
			return "Software\\Rational\\Test\\Ft";
		}

		/// <summary>
		/// The option as a flag, or the default when it is not set.
		/// </summary>
		/// <summary>
		/// The option's value as text, or null when it is not set.
		/// </summary>
		public static string GetOption(string name)
		{
			object value = OptionManager.GetOption(name);
			return value == null ? null : value.ToString();
		}

		public static bool GetBooleanOption(string name, bool defaultValue)
		{
			object value = OptionManager.GetOption(name);
			return value == null ? defaultValue : Convert.ToBoolean(value);
		}
	}
}
