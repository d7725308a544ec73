using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// A script command a proxy records: a call of one of its methods with arguments, a call of a
	/// script method (a subitem maker such as AtPosition), a script constant, a reference to a
	/// datapool value, a comment (also for an action that is not recorded), or a sequence of
	/// commands. Its string form is the script text.
	/// </summary>
	public class MethodSpecification
	{
		private ProxyTestObject proxy;
		private string method;
		private object[] args;
		private string comment;
		private long commandFlags;
		public const int PROXY_METHOD = 1;
		public const int SCRIPT_METHOD = 2;

		private string constant;
		private bool arrayConstructor;
		private ArrayList sequence;
		// The objects named in this recording, and their names
		private static ArrayList namedObjects = new ArrayList(), names = new ArrayList();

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

		/// <summary>
		/// A data-drivable command is one whose arguments a data-driven script may take from its
		/// datapool; that does not change the script line.
		/// </summary>
		public static MethodSpecification ProxyMethod(ProxyTestObject proxy, string method, object[] args, bool isDataDrivable)
		{
			return ProxyMethod(proxy, method, args);
		}

		/// <summary>
		/// A constant of the script's classes, such as "SAPTopLevelTestObject.VKEY_ENTER".
		/// </summary>
		public static MethodSpecification ScriptConstant(string name)
		{
			MethodSpecification constant = new MethodSpecification(null, null, null, null);
			constant.constant = name;
			return constant;
		}

		/// <summary>
		/// Commands recorded one after the other, a script line each.
		/// </summary>
		public static MethodSpecification Sequence(ArrayList commands)
		{
			MethodSpecification sequence = new MethodSpecification(null, null, null, null);
			sequence.sequence = commands;
			return sequence;
		}

		/// <summary>
		/// A step that checks the object is there, with these properties, before the next ones.
		/// </summary>
		public static MethodSpecification VerifyState(ProxyTestObject proxy, Hashtable properties, ScriptCommandFlags flags)
		{
			return ProxyMethod(proxy, "VerifyState", new object[0]);
		}

		/// <summary>
		/// A check of the state the script is in, of no object in particular.
		/// </summary>
		public static MethodSpecification VerifyState(ScriptCommandFlags flags)
		{
			return ScriptMethod("VerifyState");
		}

		/// <summary>
		/// An array of that element class made of the elements, as the script writes it.
		/// </summary>
		public static MethodSpecification ArrayConstructor(string elementClass, object[] elements)
		{
			MethodSpecification array = ScriptMethod("new " + elementClass + "[] ", elements);
			array.arrayConstructor = true;
			return array;
		}

		/// <summary>
		/// PROXY_METHOD for a call of a proxy's method, SCRIPT_METHOD for a script method, 0 for
		/// the others.
		/// </summary>
		public int GetSpecificationType()
		{
			return method == null ? 0 : proxy != null ? PROXY_METHOD : SCRIPT_METHOD;
		}

		public object[] GetArgs()
		{
			return args;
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
		/// The script text: object.method(arguments), method(arguments), a constant, // comment,
		/// or the lines of a sequence.
		/// </summary>
		public override string ToString()
		{
			if (comment != null)
				return "// " + comment;
			if (constant != null)
				return constant;
			ArrayList parts = new ArrayList();
			if (sequence != null)
			{
				foreach (object command in sequence)
					parts.Add(command.ToString());
				return string.Join(";" + System.Environment.NewLine, (string[])parts.ToArray(typeof(string)));
			}
			foreach (object arg in args)
				parts.Add(Format(arg));
			if (arrayConstructor)
				return method + "{" + string.Join(", ", (string[])parts.ToArray(typeof(string))) + "}";
			return (proxy == null ? "" : NameOf(proxy) + ".") + method + "(" + string.Join(", ", (string[])parts.ToArray(typeof(string))) + ")";
		}

		/// <summary>
		/// A recording starts: its objects are named afresh.
		/// </summary>
		public static void ForgetNames()
		{
			lock (names)
			{
				namedObjects.Clear();
				names.Clear();
			}
		}

		/// <summary>
		/// The proxy's object's name in the script: the name it took before in this recording, or
		/// its descriptive name (or, without one, its role) as an identifier, numbered from 2 when
		/// another object has it.
		/// </summary>
		private static string NameOf(ProxyTestObject proxy)
		{
			lock (names)
			{
				int index = namedObjects.IndexOf(proxy.GetObject());
				if (index >= 0)
					return (string)names[index];
				string identifier = ProxyUtilities.GetIdentifier(proxy.GetDescriptiveName() ?? "");
				if (identifier.Length == 0)
					identifier = ProxyUtilities.GetIdentifier(proxy.GetRole());
				string name = identifier;
				for (int number = 2; names.Contains(name); number++)
					name = identifier + number;
				namedObjects.Add(proxy.GetObject());
				names.Add(name);
				return name;
			}
		}

		/// <summary>
		/// A string as a C# literal: quoted, with backslashes, quotes, line breaks and tabs escaped.
		/// Recorded string arguments and the strings of recorded subitems print this way.
		/// </summary>
		internal static string Literal(string text)
		{
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t") + "\"";
		}

		private static string Format(object arg)
		{
			if (arg is string)
				return Literal((string)arg);
			if (arg is Point)
				return "atPoint(" + ((Point)arg).X + ", " + ((Point)arg).Y + ")";
			if (arg is bool)
				return (bool)arg ? "true" : "false";
			return arg == null ? "null" : arg.ToString();
		}
	}
}
