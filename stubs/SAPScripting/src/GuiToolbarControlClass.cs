// Stand-in for SAP GUI Scripting: a toolbar shell.
using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A toolbar (GuiShell, SubType Toolbar): its buttons (button lines, as a grid view's), found
	/// by function code or by position from 0. Pressing a button sends its function code to the
	/// server; a CheckBox button changes its state.
	/// </summary>
	public class GuiToolbarControlClass : GuiShellClass
	{
		private ArrayList buttons = new ArrayList();

		internal GuiToolbarControlClass()
		{
		}

		internal override void AddData(string[] fields)
		{
			if (fields[0] == "button")
			{
				buttons.Add(new GridViewButton(fields[1], SessionFile.ReadAttributes(fields, 2)));
			}
			else
			{
				base.AddData(fields);
			}
		}

		public int ButtonCount
		{
			get { return buttons.Count; }
		}

		public void PressButton(string Id)
		{
			GridViewButton button = Button(Id);
			if (button.ButtonType == "CheckBox")
			{
				button.Checked = !button.Checked;
			}
			Session.Roundtrip();
		}

		/// <summary>
		/// Opens the menu of a ButtonAndMenu or Menu button.
		/// </summary>
		public void PressContextButton(string Id)
		{
			GridViewButton button = Button(Id);
			if (button.ButtonType != "ButtonAndMenu" && button.ButtonType != "Menu")
			{
				throw new COMException("The button " + Id + " of " + this.Id + " has no menu");
			}
		}

		public string GetButtonId(int Pos)
		{
			return ButtonAt(Pos).Id;
		}

		public string GetButtonText(int Pos)
		{
			return ButtonAt(Pos).Text;
		}

		public string GetButtonTooltip(int Pos)
		{
			return ButtonAt(Pos).Tooltip;
		}

		public string GetButtonType(int Pos)
		{
			return ButtonAt(Pos).ButtonType;
		}

		public bool GetButtonEnabled(int Pos)
		{
			return ButtonAt(Pos).Enabled;
		}

		public bool GetButtonChecked(int Pos)
		{
			return ButtonAt(Pos).Checked;
		}

		private GridViewButton Button(string id)
		{
			foreach (GridViewButton button in buttons)
			{
				if (button.Id == id)
				{
					if (!button.Enabled)
					{
						throw new COMException("The button " + id + " of " + Id + " is disabled");
					}
					return button;
				}
			}
			throw new COMException(Id + " has no button " + id);
		}

		private GridViewButton ButtonAt(int position)
		{
			if (position < 0 || position >= buttons.Count)
			{
				throw new COMException(Id + " has no button at " + position);
			}
			return (GridViewButton)buttons[position];
		}
	}
}
