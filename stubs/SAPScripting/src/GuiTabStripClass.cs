// Stand-in for SAP GUI Scripting: a tab strip.
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A tab strip: its tabs, the selected one (attribute SelectedTab, the tab's Id part, else
	/// the first) and the leftmost one shown.
	/// </summary>
	public class GuiTabStripClass : GuiVContainerClass
	{
		internal GuiTabClass ChosenTab;
		internal GuiTabClass FirstShownTab;

		internal GuiTabStripClass() : base("GuiTabStrip")
		{
		}

		public GuiTab SelectedTab
		{
			get
			{
				if (ChosenTab == null)
				{
					ChosenTab = (GuiTabClass)(Resolve(Get("SelectedTab", "")) ?? (Items.Count > 0 ? Items[0] : null));
				}
				return ChosenTab;
			}
		}

		public GuiTab LeftTab
		{
			get { return FirstShownTab ?? (Items.Count > 0 ? (GuiTabClass)Items[0] : null); }
		}

		/// <summary>
		/// Selects the tab with the Id part, name or text.
		/// </summary>
		public void SelectTab(string Tab)
		{
			foreach (GuiTabClass tab in Items)
			{
				if (tab.IdPart == Tab || tab.Name == Tab || tab.Text == Tab)
				{
					tab.Select();
					return;
				}
			}
			throw new COMException(Id + " has no tab " + Tab);
		}
	}
}
