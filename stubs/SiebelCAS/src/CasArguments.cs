// Stand-in for Siebel Test Automation (CAS): the arguments of a CAS method call.
using System;
using System.Globalization;

namespace Interop.cascomLib
{
	/// <summary>
	/// The values a method was given (Submit's args: null, one value or an array; or the words of
	/// a user's line), read as the types the method takes, the way a VARIANT is coerced. The values
	/// read, in their types, are the arguments of the user's action in CASEvent.
	/// </summary>
	internal class CasArguments
	{
		private readonly object[] values;
		private readonly object[] read;

		internal CasArguments(object args)
		{
			if (args == null)
			{
				values = new object[0];
			}
			else if (args is Array && !(args is string))
			{
				Array array = (Array)args;
				values = new object[array.Length];
				array.CopyTo(values, 0);
			}
			else
			{
				values = new object[] { args };
			}
			read = new object[values.Length];
		}

		/// <summary>
		/// The values read, or null when the method takes none.
		/// </summary>
		internal object[] Read
		{
			get { return read.Length == 0 ? null : read; }
		}

		internal int Length
		{
			get { return values.Length; }
		}

		/// <summary>
		/// Fails unless the method was given from min to max values.
		/// </summary>
		internal void Count(int min, int max)
		{
			if (values.Length < min || values.Length > max)
			{
				throw new CasException(CasException.InvalidArgCount, string.Format("The method takes {0} arguments, not {1}", min == max ? min.ToString() : min + " to " + max, values.Length));
			}
		}

		internal void Count(int count)
		{
			Count(count, count);
		}

		internal string String(int i)
		{
			object value = values[i];
			string text = value == null ? "" : value as string ?? (value.GetType().IsPrimitive ? Convert.ToString(value, CultureInfo.InvariantCulture) : null);
			if (text == null)
			{
				throw new CasException(CasException.InvalidArgType, "Argument " + (i + 1) + " is no string: " + value.GetType().Name);
			}
			read[i] = text;
			return text;
		}

		internal int Int(int i)
		{
			object value = values[i];
			int number;
			if (value is int || value is short || value is long || value is byte || value is double || value is float || value is decimal)
			{
				number = Convert.ToInt32(value, CultureInfo.InvariantCulture);
			}
			else if (!(value is string) || !int.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			{
				throw new CasException(CasException.InvalidArgType, "Argument " + (i + 1) + " is no number: " + value);
			}
			read[i] = number;
			return number;
		}

		internal bool Bool(int i)
		{
			object value = values[i];
			bool flag;
			if (value is bool)
			{
				flag = (bool)value;
			}
			else if (!(value is string) || !bool.TryParse((string)value, out flag))
			{
				throw new CasException(CasException.InvalidArgType, "Argument " + (i + 1) + " is no boolean: " + value);
			}
			read[i] = flag;
			return flag;
		}

		/// <summary>
		/// The names a GetProperties call asks for (all of them when it gives none).
		/// </summary>
		internal string[] Strings()
		{
			string[] strings = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				strings[i] = String(i);
			}
			return strings;
		}
	}
}
