/*
 * Plays back a scenario against a DataWindow control: it clicks a cell, checks the status text and
 * the current row, then sets a check box and checks its state and the status text again. Each
 * check is a VerificationPoint that pairs a test data type with the expected data.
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
	/// Clicks a cell of the DataWindow in the PowerBuilder application stand-in, checks the
	/// current row, and ticks the rush check box.
	/// </summary>
	public class PowerBuilderScript
	{
		public void TestMain(object[] args)
		{
			GuiSubitemTestObject orders = new GuiSubitemTestObject(new SpyMappedTestObject("dw_orders", new Hashtable { { ".name", "dw_orders" } }));
			GuiTestObject status = new GuiTestObject(new SpyMappedTestObject("status", new Hashtable { { ".name", "status" } }));
			// The cell is named by column name and row 7, and the status text expected next
			// repeats both.
			orders.click(new Cell(new Column(new Name("customer")), new Row(7)));
			status.PerformTest(new VerificationPoint("status", "text", new TestDataText("clicked row 7 customer")));
			TestDataTable row = new TestDataTable("Table", "currentrow", "the current row");
			string[] columns = { "order_id", "customer", "amount", "status" };
			// Setting headers one by one grows the header list to the four columns.
			for (int i = 0; i < columns.Length; i++)
				row.SetColumnHeader(i, columns[i]);
			row.Add(new object[] { "1007", "Green Farm", "640.20", "open" });
			orders.PerformTest(new VerificationPoint("current row", "currentrow", row));

			ToggleGUITestObject rush = new ToggleGUITestObject(new SpyMappedTestObject("cbx_rush", new Hashtable { { ".name", "cbx_rush" } }));
			rush.clickToState(State.Selected());
			TestData selected = new TestData();
			// A plain TestData carries the expected State, which is checked against the check
			// box's "state" data.
			selected.SetData(State.Selected());
			rush.PerformTest(new VerificationPoint("rush", "state", selected));
			status.PerformTest(new VerificationPoint("rush status", "text", new TestDataText("cbx_rush Checked")));
		}
	}
}
