using System;
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Object.Library
{
	/// <summary>
	/// The recognition properties of each class of a domain, with their weights, from the
	/// domain's data file Domain.recognition beside the tool: one class a line, "class
	/// .property=weight .property=weight ...".
	/// </summary>
	public class RecognitionAttributesManager
	{
		private static Hashtable domains = new Hashtable();

		/// <summary>
		/// The recognition properties of the class (property name to weight, as text), or null
		/// when the domain's file has no line for it.
		/// </summary>
		public static Hashtable GetRecognitionAttributes(string className, string domainName)
		{
			lock (domains)
			{
				if (!domains.Contains(domainName))
					domains[domainName] = Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, domainName + ".recognition"));
				Hashtable attributes = (Hashtable)((Hashtable)domains[domainName])[className];
				return attributes == null ? null : (Hashtable)attributes.Clone();
			}
		}

		private static Hashtable Read(string path)
		{
			Hashtable classes = new Hashtable();
			if (!File.Exists(path))
				return classes;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0 || words[0].StartsWith("#"))
					continue;
				Hashtable attributes = new Hashtable();
				for (int i = 1; i < words.Length; i++)
				{
					int equals = words[i].IndexOf('=');
					attributes[words[i].Substring(0, equals)] = words[i].Substring(equals + 1);
				}
				classes[words[0]] = attributes;
			}
			return classes;
		}
	}
}
