using Interop.SAPScripting;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy over a window's menu bar (GuiMenubar): selects a menu item by the texts of its menu
	/// path, level by level.
	/// </summary>
	public class SAPGuiMenubarProxy : SAPGuiVContainerProxy
	{
		public SAPGuiMenubarProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiMenubarTestObject";
		}

		/// <summary>
		/// Selects the menu at the end of the path: a Text, or a List of texts such as
		/// atPath("System->Log Off").
		/// </summary>
		public void SelectMenuItem(Subitem menuHierarchy)
		{
			Subitem[] levels = menuHierarchy is List ? ((List)menuHierarchy).GetSubitems() : new Subitem[] { menuHierarchy };
			GuiComponent menu = (GuiComponent)theTestObject;
			foreach (Subitem level in levels)
			{
				GuiComponentCollection children = ((GuiContainer)menu).Children;
				menu = null;
				for (int i = 0; i < children.Length && menu == null; i++)
				{
					GuiVComponent child = (GuiVComponent)children.ElementAt(i);
					if (child.Text == ((Text)level).GetText())
						menu = child;
				}
				if (menu == null)
					throw new SubitemNotFoundException(menuHierarchy);
			}
			menu.GetType().InvokeMember("Select", System.Reflection.BindingFlags.InvokeMethod, null, menu, null);
		}
	}
}
