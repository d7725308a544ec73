using System;
using System.Collections;

namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The log of a playback: each line is written out as it comes and kept; failed
	/// verification points are counted.
	/// </summary>
	public class TestLog
	{
		private static ArrayList lines = new ArrayList();
		private static int failures;

		public static void Clear()
		{
			lines.Clear();
			failures = 0;
		}

		public static void LogInfo(string line)
		{
			lines.Add(line);
			Console.WriteLine(line);
		}

		public static void LogTestResult(string headline, bool passed, string detail)
		{
			if (!passed)
				failures++;
			LogInfo("VP " + headline + (passed ? " passed: " : " FAILED: ") + detail);
		}

		public static string[] GetLines()
		{
			return (string[])lines.ToArray(typeof(string));
		}

		public static int GetFailures()
		{
			return failures;
		}
	}
}
