// Stand-in for SAP GUI Scripting: a tab of a tab strip.
using System.Collections;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A tab page: as in SAP GUI, only the selected tab's children are there.
	/// </summary>
	public class GuiTabClass : GuiVContainerClass, GuiTab
	{
		internal GuiTabClass() : base("GuiTab")
		{
		}

		/// <summary>
		/// Selects the tab, which the server is told of (a round trip).
		/// </summary>
		public void Select()
		{
			CheckChangeable();
			Strip.ChosenTab = this;
			Session.Roundtrip();
		}

		public void ScrollToLeft()
		{
			Strip.FirstShownTab = this;
		}

		internal bool IsSelected
		{
			get { return Strip.SelectedTab == this; }
		}

		internal override ArrayList VisibleItems()
		{
			return IsSelected ? Items : new ArrayList();
		}

		private GuiTabStripClass Strip
		{
			get { return (GuiTabStripClass)Owner; }
		}
	}
}
