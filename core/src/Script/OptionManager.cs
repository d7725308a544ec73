using System;
using System.Collections;

namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// Playback options by name; an option never set reads as its default, or 0. By default a
	/// GUI action waits 0.3 s for the application to take the input.
	/// </summary>
	public class OptionManager
	{
		private static Hashtable options = new Hashtable { { "rt.time.delay_after_gui_action", 0.3 } };

		public static void SetOption(string name, object value)
		{
			options[name] = value;
		}

		public static double GetDouble(string name)
		{
			return Convert.ToDouble(options[name] ?? 0);
		}

		/// <summary>
		/// The value set for the option, or null.
		/// </summary>
		public static object GetOption(string name)
		{
			return options[name];
		}
	}
}
