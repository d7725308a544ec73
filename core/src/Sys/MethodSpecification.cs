using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// A script command a proxy records: a call of one of its methods with arguments, a call of a
	/// script method (a subitem maker such as AtPosition), a reference to a datapool value, or a
	/// comment (also for an action that is not recorded). Its string form is the script text.
	/// </summary>
	public class MethodSpecification
	{
		private ProxyTestObject proxy;
		private string method;
		private object[] args;
		private string comment;
		private long commandFlags;

		private MethodSpecification(ProxyTestObject proxy, string method, object[] args, string comment)
		{
			this.proxy = proxy;
			this.method = method;
			this.args = args == null ? new object[0] : args;
			this.comment = comment;
		}

		public static MethodSpecification ProxyMethod(ProxyTestObject proxy, string method, object[] args)
		{
			return new MethodSpecification(proxy, method, args, null);
		}

		public static MethodSpecification ProxyMethod(ProxyTestObject proxy, string method, object arg)
		{
			return ProxyMethod(proxy, method, new object[] { arg });
		}

		/// <summary>
		/// The flags do not change the script line.
		/// </summary>
		public static MethodSpecification ProxyMethod(ProxyTestObject proxy, string method, object[] args, ScriptCommandFlags flags)
		{
			return ProxyMethod(proxy, method, args);
		}

		public static MethodSpecification ScriptMethod(string method, params object[] args)
		{
			return new MethodSpecification(null, method, args, null);
		}

		/// <summary>
		/// A value that a data-driven script takes from its datapool; the choices, when given, are
		/// the values it may take.
		/// </summary>
		public static MethodSpecification DatapoolRef(object value, params object[] choices)
		{
			return ScriptMethod("dp", value);
		}

		public static MethodSpecification Comment(string comment)
		{
			return new MethodSpecification(null, null, null, comment);
		}

		/// <summary>
		/// An action that is not recorded, for the reason given.
		/// </summary>
		public static MethodSpecification Ignore(string reason)
		{
			return Comment(reason);
		}

		public long GetCommandFlags()
		{
			return commandFlags;
		}

		public void UpdateScriptCommandFlags(long commandFlags)
		{
			this.commandFlags = commandFlags;
		}

		/// <summary>
		/// The script text: object.method(arguments), method(arguments), or // comment.
		/// </summary>
		public override string ToString()
		{
			if (comment != null)
				return "// " + comment;
			ArrayList parts = new ArrayList();
			foreach (object arg in args)
				parts.Add(Format(arg));
			return (proxy == null ? "" : proxy.GetDescriptiveName() + ".") + method + "(" + string.Join(", ", (string[])parts.ToArray(typeof(string))) + ")";
		}

		private static string Format(object arg)
		{
			if (arg is string)
				return "\"" + arg + "\"";
			if (arg is Point)
				return "atPoint(" + ((Point)arg).X + ", " + ((Point)arg).Y + ")";
			if (arg is bool)
				return (bool)arg ? "true" : "false";
			return arg == null ? "null" : arg.ToString();
		}
	}
}
