/*
 * Plays back the nested script classes against PBApp.exe. Its DataWindow, check box, radio buttons
 * and other controls are recognised only by .name and are looked for under the w_orders window.
 * Tests check playback's exit code and the TestLog lines, and expected tables are rebuilt from the
 * tab-separated orders.txt, with its header line first. xUnit creates the class afresh and
 * disposes it after each test, and Dispose closes the application window and waits for its thread.
 * The recording test calls Dispose itself so that the application ends before the recorder is
 * joined.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Start;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Scripts played back by ft against the PowerBuilder .NET application stand-in
	/// (stubs/PowerBuilder), whose controls the PowerBuilder .NET proxies reach by reflection. The DataWindow
	/// dw_orders (300 x 120 pixels: a header and five rows of 20 pixels, four columns of 100
	/// pixels) holds the eight rows of orders.txt.
	/// </summary>
	public class PowerBuilderNetTests : IDisposable
	{
		private static readonly string App = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PBApp.exe");

		private static SpyMappedTestObject Named(string name)
		{
			// Holds only the control's name; the Window() parent narrows the search to this
			// application's window.
			return new SpyMappedTestObject(name, new Hashtable { { ".name", name } });
		}

		/// <summary>
		/// The application's window, below which its controls are looked for (the tests' other
		/// applications have controls of the same names).
		/// </summary>
		private static TestObject Window() { return new GuiTestObject(Named("w_orders")); }

		private static GuiSubitemTestObject Orders() { return new GuiSubitemTestObject(Named("dw_orders"), Window()); }

		private static Cell At(int row, string column)
		{
			// Takes the DataWindow column name and a row counted from 1; At(2, "customer") is
			// reported as "clicked row 2 customer", and header clicks are reported as row 0.
			return new Cell(new Column(new Name(column)), new Row(row));
		}

		private static void Status(string expected)
		{
			new GuiTestObject(Named("status"), Window()).PerformTest(new VerificationPoint(expected, "text", new TestDataText(expected)));
		}

		private static void State(ToggleTestObject toggle, State expected)
		{
			// The State is the verification point's data, and its ToString is the verification
			// point's name.
			TestData data = new TestData();
			data.SetData(expected);
			toggle.PerformTest(new VerificationPoint(expected.ToString(), "state", data));
		}

		/// <summary>
		/// The DataWindow's table: the columns of orders.txt and these of its lines (1 for the
		/// first row).
		/// </summary>
		private static TestDataTable Table(string testDataType, params int[] rows)
		{
			string[] lines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "orders.txt"));
			TestDataTable table = new TestDataTable("Table", testDataType, testDataType);
			string[] columns = lines[0].Split('\t');
			for (int i = 0; i < columns.Length; i++)
				table.SetColumnHeader(i, columns[i]);
			foreach (int row in rows)
				table.Add(lines[row].Split('\t'));
			return table;
		}

		/// <summary>
		/// Closes the application's window, so that the next test starts it afresh and later tests
		/// see only their own application.
		/// </summary>
		public void Dispose()
		{
			// Copies OpenForms into an ArrayList first, because closing a form removes it from the
			// collection being walked.
			foreach (Form form in new ArrayList(Application.OpenForms))
			{
				if (form.Name == "w_orders")
				{
					// Gets the thread that owns the form by running a delegate on that thread, so
					// the thread can be joined after the close.
					Thread application = (Thread)form.Invoke(new Func<Thread>(delegate { return Thread.CurrentThread; }));
					form.Invoke(new MethodInvoker(form.Close));
					// Waits up to 10 seconds for the application thread to end.
					application.Join(10000);
				}
			}
		}

		private static int Playback(string scriptClass)
		{
			// Returns the playback result: 0 when the script passed, 1 when it failed.
			return Program.Playback(typeof(PowerBuilderNetTests).Assembly.Location, "Tests.PowerBuilderNetTests+" + scriptClass, App, new string[0]);
		}

		private static void Play(string scriptClass)
		{
			Assert.True(Playback(scriptClass) == 0, string.Join("\n", TestLog.GetLines()));
		}

		public class CellScript
		{
			public void TestMain(object[] args)
			{
				Orders().click(At(2, "customer"));
				Status("clicked row 2 customer");
				Orders().doubleClick(At(8, "status"));
				Status("double-clicked row 8 status");
				// Invoke calls a proxy method by name with a signature string; the second call
				// passes a subitem to get one cell's screen rectangle.
				Rectangle control = (Rectangle)Orders().Invoke("getScreenRectangle", "()", null);
				Rectangle cell = (Rectangle)Orders().Invoke("getScreenRectangle", "(L.script.Subitem;)", new object[] { At(8, "status") });
				// Subtracting the control's origin from the cell's gives the cell's position
				// inside the DataWindow.
				TestLog.LogInfo("cell " + (cell.X - control.X) + "," + (cell.Y - control.Y) + " " + cell.Width + "x" + cell.Height);
				Orders().click(new Header(new Name("amount_t")));
				Status("clicked row 0 amount_t");
				Orders().click(At(1, "order_id"));
				Orders().click(new Header(new Name("status_t")));
				Status("clicked row 0 status_t");
				try
				{
					// discount is not a column, so the SubitemNotFoundException is logged and the
					// script still passes.
					Orders().click(At(1, "discount"));
				}
				catch (SubitemNotFoundException e)
				{
					TestLog.LogInfo(e.Message);
				}
			}
		}

		[Fact]
		public void CellsAndHeadersAreClickedWhereShownScrolledIntoViewAndAMissingColumnIsNotFound()
		{
			Play("CellScript");
			// Row 8 brought onto the page of five rows (rows 4 to 8: 20 + 4 x 20 pixels down), the
			// last column scrolled as far as the columns go (400 units past 300 pixels: 100 pixels),
			// where a header is clicked; the last header is scrolled back into view.
			Assert.Contains("cell 200,100 100x20", TestLog.GetLines());
			Assert.Contains("subitem not found: atCell(atRow(1), atColumn(atName(\"discount\")))", TestLog.GetLines());
		}

		public class DataScript
		{
			public void TestMain(object[] args)
			{
				Orders().click(At(3, "amount"));
				// Clicking a cell of row 3 makes that row current; alldata expects all eight
				// orders in file order.
				Orders().PerformTest(new VerificationPoint("current row", "currentrow", Table("currentrow", 3)));
				Orders().PerformTest(new VerificationPoint("all data", "alldata", Table("alldata", 1, 2, 3, 4, 5, 6, 7, 8)));
			}
		}

		[Fact]
		public void DataWindowRowsPassTheirVerificationPointsFromItsSavedText()
		{
			Play("DataScript");
		}

		public class WrongDataScript
		{
			public void TestMain(object[] args)
			{
				Orders().click(At(4, "amount"));
				Orders().PerformTest(new VerificationPoint("wrong row", "currentrow", Table("currentrow", 5)));
			}
		}

		[Fact]
		public void AnotherRowFailsTheCurrentRowVerificationPoint()
		{
			Assert.Equal(1, Playback("WrongDataScript"));
			Assert.Contains("VP wrong row FAILED: expected [order_id, customer, amount, status | 1005, Eagle Air, 310.75, open], actual [order_id, customer, amount, status | 1004, Delta Foods, 42.10, closed]", TestLog.GetLines());
		}

		public class ToggleScript
		{
			public void TestMain(object[] args)
			{
				ToggleGUITestObject rush = new ToggleGUITestObject(Named("cbx_rush"), Window());
				// Sets the state through Invoke with a signature string, then deselects and clicks
				// back to Selected, checking the state after each step.
				rush.Invoke("setState", "(L.script.State;)", new object[] { Rational.Test.Ft.Script.State.Selected() });
				State(rush, Rational.Test.Ft.Script.State.Selected());
				rush.Invoke("deselect");
				State(rush, Rational.Test.Ft.Script.State.NotSelected());
				rush.clickToState(Rational.Test.Ft.Script.State.Selected());
				State(rush, Rational.Test.Ft.Script.State.Selected());
				Status("cbx_rush Checked");

				ToggleTestObject air = new ToggleTestObject(Named("rb_air"), Window());
				air.Invoke("select");
				air.Invoke("select"); // already selected
				State(air, Rational.Test.Ft.Script.State.Selected());
				// Selecting rb_air leaves rb_sea not selected.
				State(new ToggleTestObject(Named("rb_sea"), Window()), Rational.Test.Ft.Script.State.NotSelected());
				try
				{
					// Asking a radio button for the indeterminate state throws
					// UnsupportedActionException, which is logged so that the script still passes.
					air.Invoke("indeterminate");
				}
				catch (UnsupportedActionException e)
				{
					TestLog.LogInfo(e.Message);
				}
				new ToggleTestObject(Named("rb_sea"), Window()).Invoke("select");
			}
		}

		[Fact]
		public void CheckBoxAndRadioButtonsAreSetSelectedAndClickedToStateAndARadioButtonRefusesIndeterminate()
		{
			Play("ToggleScript");
			Assert.Contains("A radio button cannot be set to that state", TestLog.GetLines());
		}

		public class PropertiesScript
		{
			public void TestMain(object[] args)
			{
				foreach (string name in new string[] { "hpb_done", "vpb_stock", "p_logo" })
				{
					GuiTestObject control = new GuiTestObject(Named(name), Window());
					// A null from getTestDataTypes is logged as "no data", and .class gives the
					// control's full type name.
					TestLog.LogInfo(name + " " + control.GetProperty(".class") + " " + (control.Invoke("getTestDataTypes") == null ? "no data" : "data"));
				}
			}
		}

		[Fact]
		public void ProgressBarsAndPictureHaveTheirClassAndNoVerificationPointData()
		{
			Play("PropertiesScript");
			Assert.Contains("hpb_done Sybase.PowerBuilder.Win.HProgressBar no data", TestLog.GetLines());
			Assert.Contains("vpb_stock Sybase.PowerBuilder.Win.VProgressBar no data", TestLog.GetLines());
			Assert.Contains("p_logo Sybase.PowerBuilder.Win.PictureBox no data", TestLog.GetLines());
		}

		public class RecordedScript
		{
			public void TestMain(object[] args)
			{
				// This setState does not appear among the recorded lines that the test expects.
				new ToggleGUITestObject(Named("cbx_rush"), Window()).Invoke("setState", "(L.script.State;)", new object[] { Rational.Test.Ft.Script.State.NotSelected() });
				Orders().click(At(2, "order_id"));
				Orders().click(new Header(new Name("amount_t")));
				new ToggleGUITestObject(Named("cbx_rush"), Window()).clickToState(Rational.Test.Ft.Script.State.Selected());
				new ToggleTestObject(Named("rb_air"), Window()).Invoke("click");
				Orders().click(At(2, "status"));
				Thread.Sleep(500);
			}
		}

		[Fact]
		public void CellHeaderCheckBoxAndRadioButtonClicksAreRecordedAsCellsHeadersStatesAndPoints()
		{
			StringWriter recorded = new StringWriter();
			Thread recording = new Thread(delegate () { Program.Record(App, recorded); });
			recording.Start();
			Thread.Sleep(2000);
			Play("RecordedScript");
			// Closes the application so that the recorder can finish before the thread is joined.
			Dispose();
			Assert.True(recording.Join(30000));
			string[] lines = recorded.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			// The lines must be exactly these five steps in order. The cell clicks carry their
			// point inside the cell, which for a 100 by 20 pixel cell is atPoint(50, 10), its
			// middle.
			Assert.Equal(new string[] {
				"dw_orders.click(atCell(atRow(2), atColumn(atName(\"order_id\"))), atPoint(50, 10));",
				"dw_orders.click(atHeader(atName(\"amount_t\")));",
				"cbx_rush.clickToState(State.Selected());",
				"rb_air.click(atPoint(50, 11));",
				"dw_orders.click(atCell(atRow(2), atColumn(atName(\"status\"))), atPoint(50, 10));" }, lines);
		}
	}
}
