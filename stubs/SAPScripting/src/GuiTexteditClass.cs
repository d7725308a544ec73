// Stand-in for SAP GUI Scripting: a text edit shell.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A multi-line text editor (GuiShell, SubType TextEdit): its lines (line lines, "line | text",
	/// with Protected=true for a line the user may not change), joined with "\n" in its Text. Each
	/// run of unprotected lines is an unprotected text part, counted from 1. Lines and the
	/// selection's character indexes count from 0. F1, F4 and a double click go to the server.
	/// </summary>
	public class GuiTexteditClass : GuiShellClass, GuiTextedit
	{
		private ArrayList lines = new ArrayList();
		private ArrayList locked = new ArrayList();
		private int firstLine;
		private int selectionStart;
		private int selectionEnd;

		internal GuiTexteditClass()
		{
		}

		internal override void AddData(string[] fields)
		{
			if (fields[0] == "line")
			{
				lines.Add(fields[1]);
				locked.Add("true".Equals(SessionFile.ReadAttributes(fields, 2)["Protected"]));
			}
			else
			{
				base.AddData(fields);
			}
		}

		/// <summary>
		/// The whole text; a new one must hold the protected lines, in their order.
		/// </summary>
		public override string Text
		{
			get { return string.Join("\n", (string[])lines.ToArray(typeof(string))); }
			set
			{
				CheckChangeable();
				ArrayList kept = new ArrayList();
				for (int line = 0; line < lines.Count; line++)
				{
					if ((bool)locked[line])
					{
						kept.Add(lines[line]);
					}
				}
				ArrayList newLocked = new ArrayList();
				int next = 0;
				foreach (string line in value.Split('\n'))
				{
					bool keeps = next < kept.Count && line == (string)kept[next];
					newLocked.Add(keeps);
					next += keeps ? 1 : 0;
				}
				if (next < kept.Count)
				{
					throw new COMException("The text of " + Id + " must keep its protected line " + kept[next]);
				}
				lines = new ArrayList(value.Split('\n'));
				locked = newLocked;
				MarkModified();
			}
		}

		public int FirstVisibleLine
		{
			get { return Math.Min(firstLine, lines.Count - 1); }
			set
			{
				if (value < 0)
				{
					throw new COMException(Id + " has no line " + value);
				}
				firstLine = value;
			}
		}

		public int NumberOfUnprotectedTextParts
		{
			get { return Parts().Count; }
		}

		public int SelectionIndexStart
		{
			get { return Math.Min(selectionStart, Text.Length); }
		}

		public int SelectionIndexEnd
		{
			get { return Math.Min(selectionEnd, Text.Length); }
		}

		public void SetSelectionIndexes(int Start, int End)
		{
			if (Start < 0 || End < Start || End > Text.Length)
			{
				throw new COMException(Start + "-" + End + " is not in the " + Text.Length + " characters of " + Id);
			}
			selectionStart = Start;
			selectionEnd = End;
		}

		/// <summary>
		/// The text of a part; "" when there is no such part.
		/// </summary>
		public string GetUnprotectedTextPart(int Part)
		{
			ArrayList parts = Parts();
			if (Part < 1 || Part > parts.Count)
			{
				return "";
			}
			int[] run = (int[])parts[Part - 1];
			return string.Join("\n", (string[])lines.GetRange(run[0], run[1]).ToArray(typeof(string)));
		}

		/// <summary>
		/// Puts the text in place of a part; false when there is no such part.
		/// </summary>
		public bool SetUnprotectedTextPart(int Part, string Text)
		{
			CheckChangeable();
			ArrayList parts = Parts();
			if (Part < 1 || Part > parts.Count)
			{
				return false;
			}
			int[] run = (int[])parts[Part - 1];
			string[] replacement = Text.Split('\n');
			lines.RemoveRange(run[0], run[1]);
			lines.InsertRange(run[0], replacement);
			locked.RemoveRange(run[0], run[1]);
			locked.InsertRange(run[0], new bool[replacement.Length]);
			MarkModified();
			return true;
		}

		public void DoubleClick()
		{
			Session.Roundtrip();
		}

		/// <summary>
		/// A file dropped on the editor: its text becomes the editor's.
		/// </summary>
		public void SingleFileDropped(string Filename)
		{
			Text = File.ReadAllText(Filename);
		}

		public void PressF1()
		{
			Session.Roundtrip();
		}

		public void PressF4()
		{
			Session.Roundtrip();
		}

		/// <summary>
		/// The runs of unprotected lines, each {first line, number of lines}.
		/// </summary>
		private ArrayList Parts()
		{
			ArrayList parts = new ArrayList();
			for (int line = 0; line < lines.Count; line++)
			{
				if (!(bool)locked[line] && (line == 0 || (bool)locked[line - 1]))
				{
					parts.Add(new int[] { line, 0 });
				}
				if (!(bool)locked[line])
				{
					((int[])parts[parts.Count - 1])[1]++;
				}
			}
			return parts;
		}
	}
}
