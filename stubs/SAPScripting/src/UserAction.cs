// Stand-in for SAP GUI Scripting: what the stand-in's user does to a session, one line each.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Interop.SAPScripting
{
	/// <summary>
	/// Performs a user's line on a session and records it as SAP GUI does. A line is
	///   id member[.member...] [arguments]
	/// id: the component, relative to the session (wnd[0]/usr/txtNAME) or absolute (/app/...).
	/// Each member but the last is a property to read ("verticalScrollbar") or a method to call
	/// with its arguments in parentheses ("getAbsoluteRow(2)"). The last member is a property to
	/// set to the rest of the line ("text Smith", "selected true"), or else a method to call with
	/// the rest of the line's words as arguments ("press", "sendVKey 0", "setCurrentCell 2 CARRID");
	/// a word in double quotes may hold blanks, and line breaks written \n (\r: a carriage return).
	/// Names are matched ignoring case.
	/// The commands are recorded as {"GP", name}, {"M", name, arguments...} and {"SP", name,
	/// value}, with names as SAP records them (first letter lower case) and values of the types
	/// the members take.
	/// </summary>
	internal static class UserAction
	{
		internal static void Perform(GuiSessionClass session, string line)
		{
			line = line.Trim();
			int at = 0;
			string id = Word(line, ref at);
			string chain = Word(line, ref at);
			string rest = line.Substring(Math.Min(at, line.Length)).Trim();
			GuiComponentClass component = session.Resolve(id);
			if (component == null)
			{
				throw new COMException("The control could not be found by id: " + id);
			}
			if (chain.Length == 0)
			{
				throw new FormatException("No member follows " + id);
			}
			ArrayList commands = new ArrayList();
			object target = component;
			string[] members = Split(chain, '.');
			for (int i = 0; i < members.Length; i++)
			{
				string member = members[i];
				int parenthesis = member.IndexOf('(');
				string name = parenthesis < 0 ? member : member.Substring(0, parenthesis);
				if (parenthesis >= 0)
				{
					string inner = member.Substring(parenthesis + 1, member.Length - parenthesis - 2);
					target = Call(target, name, inner.Trim().Length == 0 ? new string[0] : Split(inner, ','), commands);
				}
				else if (i < members.Length - 1)
				{
					PropertyInfo property = Property(target, name, false);
					if (property == null)
					{
						throw new MissingMemberException(target.GetType().Name, name);
					}
					commands.Add(new object[] { "GP", SapName(property.Name) });
					target = property.GetValue(target, null);
				}
				else
				{
					PropertyInfo property = Property(target, name, true);
					if (property != null)
					{
						object value = Value(Unquote(rest), property.PropertyType);
						try
						{
							property.SetValue(target, value, null);
						}
						catch (TargetInvocationException e)
						{
							throw e.InnerException;
						}
						commands.Add(new object[] { "SP", SapName(property.Name), value });
					}
					else
					{
						Call(target, name, Words(rest), commands);
					}
				}
			}
			session.RaiseChange(component, commands.ToArray());
		}

		/// <summary>
		/// Calls the method with the name that takes the arguments (converted to its parameters).
		/// </summary>
		private static object Call(object target, string name, string[] words, ArrayList commands)
		{
			foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (string.Equals(method.Name, name, StringComparison.OrdinalIgnoreCase) && parameters.Length == words.Length)
				{
					object[] arguments = new object[words.Length];
					try
					{
						for (int i = 0; i < words.Length; i++)
						{
							arguments[i] = Value(Unquote(words[i].Trim()), parameters[i].ParameterType);
						}
					}
					catch (FormatException)
					{
						continue;
					}
					object result;
					try
					{
						result = method.Invoke(target, arguments);
					}
					catch (TargetInvocationException e)
					{
						throw e.InnerException;
					}
					object[] command = new object[arguments.Length + 2];
					command[0] = "M";
					command[1] = SapName(method.Name);
					arguments.CopyTo(command, 2);
					commands.Add(command);
					return result;
				}
			}
			throw new MissingMethodException(target.GetType().Name, name + " with " + words.Length + " arguments");
		}

		private static PropertyInfo Property(object target, string name, bool toSet)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase) && property.GetIndexParameters().Length == 0 && (toSet ? property.CanWrite : property.CanRead))
				{
					return property;
				}
			}
			return null;
		}

		/// <summary>
		/// A word as a value of a type; for an object parameter, a number or true/false if it is one.
		/// </summary>
		private static object Value(string word, Type type)
		{
			if (type == typeof(string))
			{
				return word;
			}
			if (type == typeof(object))
			{
				int number;
				bool flag;
				if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				{
					return number;
				}
				if (bool.TryParse(word, out flag))
				{
					return flag;
				}
				return word;
			}
			try
			{
				return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
			}
			catch (InvalidCastException)
			{
				throw new FormatException(word + " is no " + type.Name);
			}
		}

		/// <summary>
		/// SAP's spelling of a member in recorded commands: "SendVKey" is "sendVKey".
		/// </summary>
		private static string SapName(string name)
		{
			return char.ToLowerInvariant(name[0]) + name.Substring(1);
		}

		/// <summary>
		/// The next word from a place in the line: up to a blank outside quotes and parentheses.
		/// </summary>
		private static string Word(string line, ref int at)
		{
			while (at < line.Length && char.IsWhiteSpace(line[at]))
			{
				at++;
			}
			int start = at;
			int depth = 0;
			bool quoted = false;
			for (; at < line.Length && (depth > 0 || quoted || !char.IsWhiteSpace(line[at])); at++)
			{
				char c = line[at];
				quoted ^= c == '"';
				depth += !quoted && c == '(' ? 1 : !quoted && c == ')' ? -1 : 0;
			}
			return line.Substring(start, at - start);
		}

		private static string[] Words(string text)
		{
			ArrayList words = new ArrayList();
			int at = 0;
			for (string word = Word(text, ref at); word.Length > 0; word = Word(text, ref at))
			{
				words.Add(word);
			}
			return (string[])words.ToArray(typeof(string));
		}

		/// <summary>
		/// Splits at a separator outside quotes and parentheses.
		/// </summary>
		private static string[] Split(string text, char separator)
		{
			ArrayList parts = new ArrayList();
			StringBuilder part = new StringBuilder();
			int depth = 0;
			bool quoted = false;
			foreach (char c in text)
			{
				quoted ^= c == '"';
				depth += !quoted && c == '(' ? 1 : !quoted && c == ')' ? -1 : 0;
				if (c == separator && depth == 0 && !quoted)
				{
					parts.Add(part.ToString());
					part.Length = 0;
				}
				else
				{
					part.Append(c);
				}
			}
			parts.Add(part.ToString());
			return (string[])parts.ToArray(typeof(string));
		}

		private static string Unquote(string word)
		{
			return word.Length >= 2 && word.StartsWith("\"") && word.EndsWith("\"") ? word.Substring(1, word.Length - 2).Replace("\\n", "\n").Replace("\\r", "\r") : word;
		}
	}
}
