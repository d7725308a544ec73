using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// The tool's messages by key, from its resource table Messages.txt (key=text lines).
	/// </summary>
	public class Message
	{
		private static Hashtable messages;

		/// <summary>
		/// The text of the key with the arguments put in; the key itself when it has no text.
		/// </summary>
		public static string Fmt(string key, params object[] args)
		{
			if (messages == null)
				messages = Read();
			string text = (string)messages[key];
			return text == null ? key : string.Format(text, args);
		}

		private static Hashtable Read()
		{
			Hashtable table = new Hashtable();
			using (StreamReader reader = new StreamReader(typeof(Message).Assembly.GetManifestResourceStream("Messages.txt")))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int equals = line.IndexOf('=');
					if (!line.StartsWith("#") && equals > 0)
						table[line.Substring(0, equals)] = line.Substring(equals + 1);
				}
			}
			return table;
		}
	}
}
