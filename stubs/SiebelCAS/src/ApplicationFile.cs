// Stand-in for Siebel Test Automation (CAS): reads the Siebel application from a file such as application.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Interop.cascomLib
{
	/// <summary>
	/// Builds the in-memory Siebel application a file describes (its format is told at the top of
	/// application.txt).
	/// </summary>
	public static class ApplicationFile
	{
		/// <summary>
		/// The automation server of the application the file describes.
		/// </summary>
		public static SSCASAutomationClass Load(string path)
		{
			return new SSCASAutomationClass(Read(path));
		}

		internal static SiebelApplication Read(string path)
		{
			SiebelObject root = null;
			List<object> open = new List<object>();
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				{
					continue;
				}
				int depth = (line.Length - line.TrimStart().Length) / 2;
				string[] fields = line.Trim().Split('|');
				for (int i = 0; i < fields.Length; i++)
				{
					fields[i] = fields[i].Trim();
				}
				if (depth > open.Count || fields.Length < 2 || depth == 0 && root != null)
				{
					throw new FormatException(path + ": " + (fields.Length < 2 ? "a kind and a name come first" : "one SiebApplication holds everything, each line two spaces in from its parent") + ", at: " + line);
				}
				open.RemoveRange(depth, open.Count - depth);
				object parent = depth == 0 ? null : open[depth - 1];
				object entry;
				if (fields[0] == "row")
				{
					entry = Row(parent as SiebelObject, fields, line);
				}
				else if (fields[0] == "item")
				{
					entry = Item(parent, fields, line);
				}
				else if ((depth == 0) == (fields[0] == "SiebApplication") && (parent == null || parent is SiebelObject))
				{
					SiebelObject o = new SiebelObject(fields[0], fields[1]);
					foreach (KeyValuePair<string, string> attribute in Attributes(fields, line))
					{
						if (attribute.Key == "UIName")
						{
							o.UIName = attribute.Value;
						}
						else if (attribute.Key == "HtmlId")
						{
							o.HtmlId = attribute.Value;
						}
						else
						{
							o.Attributes[attribute.Key] = attribute.Value;
						}
					}
					if (parent != null)
					{
						if (((SiebelObject)parent).Rows.Count > 0)
						{
							throw new FormatException("application.txt: a list's columns come before its rows, at: " + line);
						}
						o.Parent = (SiebelObject)parent;
						o.Parent.Children.Add(o);
					}
					root = root ?? o;
					entry = o;
				}
				else
				{
					throw new FormatException("application.txt: \"" + fields[0] + "\" is not in its place, at: " + line);
				}
				open.Add(entry);
			}
			if (root == null)
			{
				throw new FormatException(path + ": the file holds no SiebApplication");
			}
			int next = 1;
			Complete(root, ref next);
			return new SiebelApplication(root);
		}

		private static object Row(SiebelObject list, string[] fields, string line)
		{
			if (list == null || list.ClassName != "SiebList" || fields.Length - 1 != list.Children.Count)
			{
				throw new FormatException("application.txt: a row goes below a SiebList, with a value for each of its columns, at: " + line);
			}
			string[] row = new string[fields.Length - 1];
			Array.Copy(fields, 1, row, 0, row.Length);
			list.Rows.Add(row);
			return row;
		}

		private static object Item(object parent, string[] fields, string line)
		{
			SiebelItem item = new SiebelItem(fields[1], fields[1]);
			foreach (KeyValuePair<string, string> attribute in Attributes(fields, line))
			{
				if (attribute.Key == "UIName")
				{
					item.UIName = attribute.Value;
				}
				else
				{
					item.Attributes[attribute.Key] = attribute.Value;
				}
			}
			if (parent is SiebelObject)
			{
				((SiebelObject)parent).Items.Add(item);
			}
			else if (parent is SiebelItem)
			{
				item.Parent = (SiebelItem)parent;
				item.Parent.Children.Add(item);
			}
			else
			{
				throw new FormatException("application.txt: an item goes below an object or item, at: " + line);
			}
			return item;
		}

		private static List<KeyValuePair<string, string>> Attributes(string[] fields, string line)
		{
			List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();
			for (int i = 2; i < fields.Length; i++)
			{
				int equals = fields[i].IndexOf('=');
				if (equals <= 0)
				{
					throw new FormatException("application.txt: '" + fields[i] + "' is not Name=value, at: " + line);
				}
				attributes.Add(new KeyValuePair<string, string>(fields[i].Substring(0, equals).Trim(), fields[i].Substring(equals + 1).Trim()));
			}
			return attributes;
		}

		/// <summary>
		/// Gives each task pane a link for each of its tasks, each object without an HTML id one
		/// (s_1, s_2 ... in the file's order), and each list its first row as the active one.
		/// </summary>
		private static void Complete(SiebelObject o, ref int next)
		{
			if (o.ClassName == "SiebTaskUIPane")
			{
				foreach (SiebelObject task in o.ChildrenOf("SiebTask"))
				{
					SiebelObject link = new SiebelObject("SiebTaskLink", task.RepositoryName);
					link.UIName = task.UIName;
					link.Parent = o;
					o.Children.Add(link);
				}
			}
			if (o.HtmlId == null)
			{
				o.HtmlId = "s_" + (next++).ToString(CultureInfo.InvariantCulture);
			}
			if (o.ClassName == "SiebList" && o.Rows.Count > 0)
			{
				o.CurrentRow = 0;
				o.SelectedRows.Add(0);
			}
			foreach (SiebelObject child in o.Children)
			{
				Complete(child, ref next);
			}
		}
	}
}
