using System.Diagnostics;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// A named debug trace of the tool, written to the trace listeners (on Mono,
	/// MONO_TRACE_LISTENER=Console.Error shows it).
	/// </summary>
	public class FtDebug
	{
		/// <summary>
		/// Whether debug messages are built at all; callers test it before costly messages.
		/// </summary>
		public static bool DEBUG = true;

		private string name;

		public FtDebug(string name)
		{
			this.name = name;
		}

		public void Error(string message)
		{
			Write("error", message);
		}

		public void Error(string message, params object[] args)
		{
			Write("error", args.Length == 0 ? message : string.Format(message, args));
		}

		public void Warning(string message)
		{
			Write("warning", message);
		}

		public void Warning(string message, params object[] args)
		{
			Write("warning", args.Length == 0 ? message : string.Format(message, args));
		}

		/// <summary>
		/// A message with the stack trace of the exception.
		/// </summary>
		public void StackTrace(string message, System.Exception e)
		{
			Write("error", message + "\n" + e.StackTrace);
		}

		public void StackTrace(string message, System.Exception e, DebugTrace.MessageLevel level)
		{
			StackTrace(message, e);
		}

		public void Debug(string message)
		{
			Write("debug", message);
		}

		/// <summary>
		/// A message with format arguments; with none, the message is written as it is.
		/// </summary>
		public void Debug(string message, params object[] args)
		{
			Write("debug", args.Length == 0 ? message : string.Format(message, args));
		}

		public void debug(string message, params object[] args)
		{
			Debug(message, args);
		}

		public void Trace(string message)
		{
			Write("trace", message);
		}

		public void Verbose(string message)
		{
			Write("verbose", message);
		}

		public void Verbose(string message, params object[] args)
		{
			Write("verbose", args.Length == 0 ? message : string.Format(message, args));
		}

		public void verbose(string message, params object[] args)
		{
			Verbose(message, args);
		}

		public void fatal(string message)
		{
			Write("fatal", message);
		}

		public void warning(string message)
		{
			Warning(message);
		}

		public void error(string message)
		{
			Error(message);
		}

		private void Write(string level, string message)
		{
			System.Diagnostics.Trace.WriteLine(message, name + " " + level);
		}
	}
}
