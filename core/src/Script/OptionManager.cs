using System;
using System.Collections;

namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// Playback options by name; an option never set reads as 0.
	/// </summary>
	public class OptionManager
	{
		private static Hashtable options = new Hashtable();

		public static void SetOption(string name, object value)
		{
			options[name] = value;
		}

		public static double GetDouble(string name)
		{
			return Convert.ToDouble(options[name] ?? 0);
		}
	}
}
