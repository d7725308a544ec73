// Stand-in for SAP GUI Scripting: a visual component holding others.
using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A visual container (window, user area, tab strip, custom control, shell ...): it finds its
	/// descendants by Id, name, type and label, and has the context menu its menu lines give.
	/// </summary>
	public class GuiVContainerClass : GuiVComponentClass, GuiVContainer
	{
		private ArrayList menuCodes = new ArrayList();
		private ArrayList menuTexts = new ArrayList();
		private bool menuOpen;

		internal GuiVContainerClass(string type) : base(type)
		{
		}

		public override bool ContainerType
		{
			get { return true; }
		}

		public GuiComponentCollection Children
		{
			get { return new GuiComponentCollectionClass(VisibleItems()); }
		}

		public GuiComponent FindById(string Id)
		{
			return FindComponent(Id, null);
		}

		public GuiComponent FindById(string Id, object Raise)
		{
			return FindComponent(Id, Raise);
		}

		public GuiComponent FindByName(string Name, string Type)
		{
			return FindFirst(Name, Type, 0);
		}

		public GuiComponent FindByNameEx(string Name, int Type)
		{
			return FindFirst(Name, null, Type);
		}

		public GuiComponent FindByNameEx(string Name, long Type)
		{
			return FindFirst(Name, null, (int)Type);
		}

		public GuiComponentCollection FindAllByName(string Name, string Type)
		{
			return new GuiComponentCollectionClass(FindAll(Name, Type, 0));
		}

		public GuiComponentCollection FindAllByNameEx(string Name, int Type)
		{
			return new GuiComponentCollectionClass(FindAll(Name, null, Type));
		}

		public GuiComponentCollection FindAllByNameEx(string Name, long Type)
		{
			return new GuiComponentCollectionClass(FindAll(Name, null, (int)Type));
		}

		/// <summary>
		/// The first component of a type that follows, among its siblings, a label with the text.
		/// </summary>
		public GuiComponent FindByLabel(string Text, string Type)
		{
			GuiComponent found = FindAfterLabel(this, Text, Type);
			if (found == null)
			{
				throw new COMException("No " + Type + " has the label " + Text);
			}
			return found;
		}

		/// <summary>
		/// Takes an item of the container's context menu: menu | function code | Text=...
		/// </summary>
		internal override void AddData(string[] fields)
		{
			if (fields[0] != "menu")
			{
				base.AddData(fields);
				return;
			}
			menuCodes.Add(fields[1]);
			menuTexts.Add(SessionFile.ReadAttributes(fields, 2)["Text"] ?? fields[1]);
		}

		/// <summary>
		/// The texts of the context menu's items while it is open, else null.
		/// </summary>
		public object CurrentContextMenu
		{
			get { return menuOpen ? new GuiCollectionClass(menuTexts) : null; }
		}

		public void SelectContextMenuItem(string FunctionCode)
		{
			ChooseContextMenuItem(menuCodes.IndexOf(FunctionCode), FunctionCode);
		}

		public void SelectContextMenuItemByText(string Text)
		{
			ChooseContextMenuItem(menuTexts.IndexOf(Text), Text);
		}

		/// <summary>
		/// Chooses the item at the position (0 for the first).
		/// </summary>
		public void SelectContextMenuItemByPosition(string PositionDesc)
		{
			ChooseContextMenuItem(int.Parse(PositionDesc), PositionDesc);
		}

		/// <summary>
		/// Opens the context menu, if the container has one (right click, Shift+F10).
		/// </summary>
		internal void OpenContextMenu()
		{
			menuOpen = menuCodes.Count > 0;
		}

		/// <summary>
		/// Chooses an item of the open context menu, which closes it; the item's function code
		/// goes to the server as the command field's text does.
		/// </summary>
		private void ChooseContextMenuItem(int index, string item)
		{
			if (!menuOpen)
			{
				throw new COMException("No context menu is open on " + Id);
			}
			if (index < 0 || index >= menuCodes.Count)
			{
				throw new COMException("The context menu of " + Id + " has no item " + item);
			}
			menuOpen = false;
			Session.SendCommand((string)menuCodes[index]);
		}

		private static GuiComponent FindAfterLabel(GuiComponentClass container, string text, string type)
		{
			bool labelSeen = false;
			foreach (GuiComponentClass child in container.VisibleItems())
			{
				if (labelSeen && child.Type == type)
				{
					return child;
				}
				if (child.Type == "GuiLabel" && ((GuiVComponentClass)child).Text.Trim() == text)
				{
					labelSeen = true;
				}
				GuiComponent inner = FindAfterLabel(child, text, type);
				if (inner != null)
				{
					return inner;
				}
			}
			return null;
		}
	}
}
