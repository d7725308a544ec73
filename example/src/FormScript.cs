/*
 * Plays back a scenario against a WinForms application: it clicks a nested menu item, checks the
 * status text, ticks a grid cell and compares the grid's current row with an expected table. Each
 * test object is built from a name and a hashtable of recognition properties.
 */
using System.Collections;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Example
{
	/// <summary>
	/// Clicks a menu item by its path in the WinForms application aut/, and checks a grid cell.
	/// </summary>
	public class FormScript
	{
		public void TestMain(object[] args)
		{
			GuiSubitemTestObject menu = new GuiSubitemTestObject(new SpyMappedTestObject("menuStrip", new Hashtable { { ".class", "System.Windows.Forms.MenuStrip" } }));
			GuiTestObject status = new GuiTestObject(new SpyMappedTestObject("status", new Hashtable { { ".name", "status" } }));
			// The path separates the menu levels with "->".
			menu.click(new List("File->Recent->a.txt"));
			status.PerformTest(new VerificationPoint("status", "text", new TestDataText("clicked a.txt")));

			GuiSubitemTestObject grid = new GuiSubitemTestObject(new SpyMappedTestObject("grid", new Hashtable { { ".name", "grid" } }));
			// The cell is found by row index 0 and by the column's header text, not its index.
			grid.setState(Action.Check(), new Cell(new Row(new Index(0)), new Column(new Text("Done"))));
			TestDataTable row = new TestDataTable("Table", "viewcurrentrow", "the current row");
			row.SetColumnHeader(0, "Id");
			row.SetColumnHeader(1, "Name");
			row.SetColumnHeader(2, "Done");
			// The cells are strings in header order, with Done expected as "True" after the check.
			row.Add(new object[] { "1", "Task 1", "True" });
			grid.PerformTest(new VerificationPoint("checked row", "viewcurrentrow", row));
		}
	}
}
