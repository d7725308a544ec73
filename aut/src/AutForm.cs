/*
 * Builds one WinForms window of test targets and runs it. Every leaf menu item, each button and
 * the grid's events write a single line into the read-only status box, replacing the one before,
 * so a test reads that box to see what the last action did.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Aut
{
	/// <summary>
	/// One form with a menu strip, a tool strip (a drop-down button, items on the overflow), a
	/// context menu, a grid bound to a table with a check-box column, a split container and a
	/// masked text box. The status box shows the last thing done, such as "clicked Open"; File,
	/// Exit closes the form.
	/// </summary>
	public class AutForm : Form
	{
		private TextBox status = new TextBox();

		public AutForm()
		{
			Text = "AUT";
			Name = "autForm";
			ClientSize = new Size(640, 480);

			MenuStrip menuStrip = new MenuStrip();
			menuStrip.Name = "menuStrip";
			ToolStripMenuItem recent = Item("&Recent", Item("a.txt"), Item("b.txt"));
			ToolStripMenuItem exit = Item("E&xit");
			exit.Click += delegate { Close(); };
			menuStrip.Items.Add(Item("&File", Item("&New"), Item("&Open"), recent, new ToolStripSeparator(), exit));
			menuStrip.Items.Add(Item("&Edit", Item("&Copy"), Item("&Paste")));
			menuStrip.Items.Add(new ToolStripSeparator());

			ToolStrip toolStrip = new ToolStrip();
			toolStrip.Name = "toolStrip";
			toolStrip.Items.Add(Button("Bold"));
			toolStrip.Items.Add(Button("Italic"));
			toolStrip.Items.Add(new ToolStripSeparator());
			ToolStripDropDownButton color = new ToolStripDropDownButton("Color");
			color.DropDownItems.Add(Item("Red"));
			color.DropDownItems.Add(Item("More", Item("Blue")));
			toolStrip.Items.Add(color);
			ToolStripButton help = Button("Help");
			// Always puts Help on the overflow drop-down, so it is reached through the overflow
			// button and is never shown on the strip itself.
			help.Overflow = ToolStripItemOverflow.Always;
			toolStrip.Items.Add(help);

			DataTable table = new DataTable("Tasks");
			table.Columns.Add("Id", typeof(int)).Unique = true;
			table.Columns.Add("Name", typeof(string));
			table.Columns.Add("Done", typeof(bool));
			// Adds thirty rows; Done is true when i is a multiple of 3, so ten rows start checked:
			// Task 3, Task 6, up to Task 30.
			for (int i = 1; i <= 30; i++)
				table.Rows.Add(i, "Task " + i, i % 3 == 0);
			DataGridView grid = new DataGridView();
			grid.Name = "grid";
			grid.Dock = DockStyle.Fill;
			grid.DataSource = table;
			grid.AllowUserToOrderColumns = true;
			grid.CellClick += delegate (object sender, DataGridViewCellEventArgs e) { Log("clicked cell " + e.RowIndex + "," + e.ColumnIndex); };
			grid.CellValueChanged += delegate (object sender, DataGridViewCellEventArgs e) { Log("cell " + e.RowIndex + "," + e.ColumnIndex + " is " + grid[e.ColumnIndex, e.RowIndex].Value); };
			// Commits a check-box click at once, so CellValueChanged fires on the click rather
			// than when the cell loses focus.
			grid.CurrentCellDirtyStateChanged += delegate { grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
			grid.ColumnWidthChanged += delegate (object sender, DataGridViewColumnEventArgs e) { Log("column " + e.Column.HeaderText + " width " + e.Column.Width); };
			// A drag can shift several columns, so each column whose place changes logs its own
			// line.
			grid.ColumnDisplayIndexChanged += delegate (object sender, DataGridViewColumnEventArgs e) { Log("column " + e.Column.HeaderText + " at " + e.Column.DisplayIndex); };

			ContextMenuStrip contextMenu = new ContextMenuStrip();
			contextMenu.Name = "contextMenu";
			contextMenu.Items.Add(Item("Clear"));
			grid.ContextMenuStrip = contextMenu;

			status.Name = "status";
			status.Multiline = true;
			status.ReadOnly = true;
			status.Dock = DockStyle.Fill;

			MaskedTextBox phone = new MaskedTextBox("(999) 000-0000");
			phone.Name = "phone";
			phone.Dock = DockStyle.Bottom;

			SplitContainer split = new SplitContainer();
			split.Name = "split";
			split.Dock = DockStyle.Fill;
			split.SplitterDistance = 400;
			split.Panel1.Controls.Add(grid);
			split.Panel2.Controls.Add(status);
			// Docking works from the last added control, so phone takes the bottom strip first and
			// status fills what is left.
			split.Panel2.Controls.Add(phone);
			split.SplitterMoved += delegate { Log("splitter at " + split.SplitterDistance); };

			// For the same reason, the menu strip sits at the very top, the tool strip below it
			// and the split container in the rest.
			Controls.Add(split);
			Controls.Add(toolStrip);
			Controls.Add(menuStrip);
			// Makes this strip the form's menu for Alt-key access.
			MainMenuStrip = menuStrip;
		}

		private ToolStripMenuItem Item(string text, params ToolStripItem[] items)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, items);
			// Only items without subitems log, with the mnemonic '&' removed: "E&xit" logs
			// "clicked Exit".
			if (items.Length == 0)
				item.Click += delegate { Log("clicked " + item.Text.Replace("&", "")); };
			return item;
		}

		private ToolStripButton Button(string text)
		{
			ToolStripButton button = new ToolStripButton(text);
			button.Click += delegate { Log("clicked " + text); };
			return button;
		}

		private void Log(string line)
		{
			status.Text = line;
		}

		/// <summary>
		/// WinForms needs a single-threaded apartment on its UI thread for the clipboard,
		/// drag-and-drop and COM-based controls.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.Run(new AutForm());
		}
	}
}
