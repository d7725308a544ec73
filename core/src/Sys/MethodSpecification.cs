using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// A script command a proxy records: a call of one of its methods with arguments, or a
	/// comment. Its string form is the script line.
	/// </summary>
	public class MethodSpecification
	{
		private ProxyTestObject proxy;
		private string method;
		private object[] args;
		private string comment;

		private MethodSpecification(ProxyTestObject proxy, string method, object[] args, string comment)
		{
			this.proxy = proxy;
			this.method = method;
			this.args = args;
			this.comment = comment;
		}

		public static MethodSpecification ProxyMethod(ProxyTestObject proxy, string method, object[] args)
		{
			return new MethodSpecification(proxy, method, args, null);
		}

		/// <summary>
		/// The flags do not change the script line.
		/// </summary>
		public static MethodSpecification ProxyMethod(ProxyTestObject proxy, string method, object[] args, ScriptCommandFlags flags)
		{
			return ProxyMethod(proxy, method, args);
		}

		public static MethodSpecification Comment(string comment)
		{
			return new MethodSpecification(null, null, null, comment);
		}

		/// <summary>
		/// The script line: object.method(arguments), or // comment.
		/// </summary>
		public override string ToString()
		{
			if (comment != null)
				return "// " + comment;
			ArrayList parts = new ArrayList();
			foreach (object arg in args)
				parts.Add(Format(arg));
			return proxy.GetDescriptiveName() + "." + method + "(" + string.Join(", ", (string[])parts.ToArray(typeof(string))) + ")";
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
