// Stand-in: a widget of the browser page that the browser-side domains' proxies would sit beside.
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Domain.Html
{
	/// <summary>
	/// One widget of the stand-in page: its test object class, its properties and its children.
	/// </summary>
	public class PageWidget
	{
		private string testObjectClassName;
		private Hashtable properties = new Hashtable();
		private ArrayList children = new ArrayList();

		public PageWidget(string testObjectClassName)
		{
			this.testObjectClassName = testObjectClassName;
		}

		public string GetTestObjectClassName()
		{
			return testObjectClassName;
		}

		public Hashtable GetProperties()
		{
			return properties;
		}

		public ArrayList GetChildren()
		{
			return children;
		}

		/// <summary>
		/// Reads a page file (see page.txt) and returns its top-level widgets.
		/// </summary>
		public static ArrayList Load(string path)
		{
			ArrayList roots = new ArrayList();
			ArrayList open = new ArrayList();
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
					continue;
				int depth = (line.Length - line.TrimStart().Length) / 2;
				string[] fields = line.Trim().Split('|');
				PageWidget widget = new PageWidget(fields[0].Trim());
				for (int i = 1; i < fields.Length; i++)
				{
					int equals = fields[i].IndexOf('=');
					widget.properties[fields[i].Substring(0, equals).Trim()] = fields[i].Substring(equals + 1).Trim();
				}
				open.RemoveRange(depth, open.Count - depth);
				(depth == 0 ? roots : ((PageWidget)open[depth - 1]).children).Add(widget);
				open.Add(widget);
			}
			return roots;
		}
	}
}
