// Stand-in for SAP GUI Scripting: reads the stand-in's SAP GUI from a file such as session.txt.
using System;
using System.Collections;
using System.IO;

namespace Interop.SAPScripting
{
	/// <summary>
	/// Builds the in-memory SAP GUI a file describes (its format is told at the top of
	/// session.txt).
	/// </summary>
	public static class SessionFile
	{
		/// <summary>
		/// The application (/app) the file describes, with its connections, sessions and windows.
		/// </summary>
		public static GuiApplicationClass Load(string path)
		{
			ArrayList roots = new ArrayList();
			ArrayList open = new ArrayList();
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
				SessionEntry entry = new SessionEntry(fields);
				if (depth > open.Count)
				{
					throw new FormatException(path + ": too deep an indent at: " + line);
				}
				open.RemoveRange(depth, open.Count - depth);
				(depth == 0 ? roots : ((SessionEntry)open[depth - 1]).Children).Add(entry);
				open.Add(entry);
			}
			if (roots.Count != 1 || ((SessionEntry)roots[0]).Fields.Length < 2 || ((SessionEntry)roots[0]).Fields[1] != "GuiApplication")
			{
				throw new FormatException(path + ": the file must hold one GuiApplication with everything below it");
			}
			GuiApplicationClass application = (GuiApplicationClass)Build((SessionEntry)roots[0], null, null);
			foreach (SessionEntry connection in ((SessionEntry)roots[0]).Children)
			{
				application.Systems.Add(connection);
			}
			application.Loaded();
			return application;
		}

		/// <summary>
		/// Builds the component of a line (with the Id part given, or else the line's) below an
		/// owner, with everything below the line.
		/// </summary>
		internal static GuiComponentClass Build(SessionEntry entry, GuiComponentClass owner, string idPart)
		{
			Hashtable attributes = ReadAttributes(entry.Fields, 2);
			GuiComponentClass component = Create(entry, attributes);
			component.IdPart = idPart ?? entry.Fields[0];
			component.Owner = owner;
			component.Attributes = attributes;
			if (owner != null)
			{
				owner.Items.Add(component);
			}
			if (component is GuiSessionClass)
			{
				((GuiSessionClass)component).Definition = entry;
			}
			foreach (SessionEntry child in entry.Children)
			{
				if (child.IsComponent)
				{
					Build(child, component, null);
				}
				else
				{
					BuildData(child, component, null);
				}
			}
			if (component is GuiConnectionClass)
			{
				((GuiConnectionClass)component).SessionsOpened = component.Items.Count;
			}
			return component;
		}

		/// <summary>
		/// The Name=value fields of a line from a place on.
		/// </summary>
		internal static Hashtable ReadAttributes(string[] fields, int start)
		{
			Hashtable attributes = new Hashtable();
			for (int i = start; i < fields.Length; i++)
			{
				int equals = fields[i].IndexOf('=');
				if (equals <= 0)
				{
					throw new FormatException("session.txt: '" + fields[i] + "' is not Name=value in: " + string.Join(" | ", fields));
				}
				attributes[fields[i].Substring(0, equals).Trim()] = fields[i].Substring(equals + 1).Trim();
			}
			return attributes;
		}

		private static void BuildData(SessionEntry entry, GuiComponentClass component, TreeNode parent)
		{
			if (entry.Fields[0] == "node" && component is GuiTreeClass)
			{
				TreeNode node = ((GuiTreeClass)component).AddNode(parent, entry.Fields);
				foreach (SessionEntry child in entry.Children)
				{
					BuildData(child, component, node);
				}
				return;
			}
			if (entry.Children.Count > 0)
			{
				throw new FormatException("session.txt: nothing goes below: " + string.Join(" | ", entry.Fields));
			}
			component.AddData(entry.Fields);
		}

		private static GuiComponentClass Create(SessionEntry entry, Hashtable attributes)
		{
			string type = entry.Fields[1];
			switch (type)
			{
				case "GuiApplication":
					return new GuiApplicationClass();
				case "GuiConnection":
					return new GuiConnectionClass();
				case "GuiSession":
					return new GuiSessionClass();
				case "GuiMainWindow":
				case "GuiModalWindow":
					return new GuiFrameWindowClass(type);
				case "GuiUserArea":
					return new GuiUserAreaClass();
				case "GuiTextField":
				case "GuiCTextField":
				case "GuiPasswordField":
				case "GuiOkCodeField":
					return new GuiTextFieldClass(type);
				case "GuiCheckBox":
					return new GuiCheckBoxClass();
				case "GuiButton":
					return new GuiButtonClass();
				case "GuiTabStrip":
					return new GuiTabStripClass();
				case "GuiTab":
					return new GuiTabClass();
				case "GuiTableControl":
					return new GuiTableControlClass();
				case "GuiStatusbar":
					return new GuiStatusbarClass();
				case "GuiLabel":
					// Labels are built with the text field class, handed the type name GuiLabel,
					// whereas SAP GUI Scripting has a separate GuiLabel class.
					return new GuiTextFieldClass(type);
				case "GuiComboBox":
					return new GuiComboBoxClass();
				case "GuiMenu":
					return new GuiMenuClass();
				case "GuiDialogShell":
					return new GuiDialogShellClass();
				case "GuiShell":
					switch (attributes["SubType"] as string)
					{
						case "GridView":
							return new GuiGridViewClass();
						case "Tree":
							return new GuiTreeClass();
						case "Toolbar":
							return new GuiToolbarControlClass();
						case "Picture":
							return new GuiPictureClass();
						case "HTMLViewer":
							return new GuiHTMLViewerClass();
						case "TextEdit":
							return new GuiTexteditClass();
						case "Calendar":
							return new GuiCalendarClass();
						case "APOGrid":
							return new GuiAPOGridClass();
					}
					throw new FormatException("session.txt: the stand-in has no GuiShell of SubType " + attributes["SubType"]);
			}
			// Any other type name becomes a plain container when a component line sits below it,
			// and a plain visual component otherwise. Either way it lacks the members SAP GUI
			// Scripting gives that type.
			foreach (SessionEntry child in entry.Children)
			{
				if (child.IsComponent)
				{
					return new GuiVContainerClass(type);
				}
			}
			return new GuiVComponentClass(type);
		}
	}
}
