// Stand-in for SAP GUI Scripting: a visual component holding others.
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A visual container (window, user area, tab strip, custom control, shell ...): it finds its
	/// descendants by Id, name, type and label.
	/// </summary>
	public class GuiVContainerClass : GuiVComponentClass, GuiVContainer
	{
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
		/// The session describes no context menus, so none is open.
		/// </summary>
		public object CurrentContextMenu
		{
			get { return null; }
		}

		public void SelectContextMenuItem(string FunctionCode)
		{
			throw new COMException("No context menu is open on " + Id);
		}

		public void SelectContextMenuItemByText(string Text)
		{
			throw new COMException("No context menu is open on " + Id);
		}

		public void SelectContextMenuItemByPosition(string PositionDesc)
		{
			throw new COMException("No context menu is open on " + Id);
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
