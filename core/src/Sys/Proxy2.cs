using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// One entry of a domain's proxy list: the host classes (full names) that get this proxy
	/// class (an assembly-qualified name).
	/// </summary>
	public class Proxy2
	{
		private ArrayList classes;
		private string proxy;

		public Proxy2(ArrayList classes, string proxy)
		{
			this.classes = classes;
			this.proxy = proxy;
		}

		public ArrayList GetClasses()
		{
			return classes;
		}

		public string GetProxy()
		{
			return proxy;
		}

		/// <summary>
		/// Reads a proxy list file: one entry a line, "hostClass, hostClass ... = proxy class,
		/// assembly"; lines starting with # are comments.
		/// </summary>
		public static ArrayList ReadProxyList(string path)
		{
			ArrayList entries = new ArrayList();
			foreach (string line in File.ReadAllLines(path))
			{
				int equals = line.IndexOf('=');
				if (line.TrimStart().StartsWith("#") || equals < 0)
					continue;
				ArrayList classes = new ArrayList();
				foreach (string hostClass in line.Substring(0, equals).Split(','))
					classes.Add(hostClass.Trim());
				entries.Add(new Proxy2(classes, line.Substring(equals + 1).Trim()));
			}
			return entries;
		}
	}
}
