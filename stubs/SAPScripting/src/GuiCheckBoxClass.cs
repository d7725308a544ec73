// Stand-in for SAP GUI Scripting: a check box.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A check box: Selected can be set (or toggled by Press) while it is changeable.
	/// </summary>
	public class GuiCheckBoxClass : GuiVComponentClass
	{
		internal GuiCheckBoxClass() : base("GuiCheckBox")
		{
		}

		public bool Selected
		{
			get { return GetBool("Selected", false); }
			set
			{
				CheckChangeable();
				Set("Selected", value);
				MarkModified();
			}
		}

		/// <summary>
		/// A click on the check box: it toggles.
		/// </summary>
		public void Press()
		{
			Selected = !Selected;
		}
	}
}
