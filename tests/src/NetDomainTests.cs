/*
 * Plays back the nested script classes through Program.Playback against Aut.exe, each test naming
 * one class, then checks the exit code and the lines in TestLog. Script steps reach controls
 * through SpyMappedTestObject instances built from recognition hashtables (class and name, or text
 * with an item or class index), wrapped in GUI or subitem test objects. Most actions are followed
 * by a check of the application's status text box. Expected data is built as TestDataTable,
 * TestDataTree and TestDataText values. The last test records on a second thread while a script
 * drives the same application, then looks for the printed steps.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Start;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Xunit;
using static Rational.Test.Ft.Script.SubitemFactory;
using Action = Rational.Test.Ft.Script.Action;

namespace Tests
{
	/// <summary>
	/// Scripts played back by ft against the WinForms application aut/, started in the test
	/// process, with real X11 input.
	/// </summary>
	public class NetDomainTests
	{
		/// <summary>
		/// Looked for in the test run's base directory, beside the test assembly.
		/// </summary>
		private static readonly string Aut = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Aut.exe");

		private static SpyMappedTestObject Mapped(string className, string name)
		{
			// The first argument becomes both the mapped object's name and its .name property; for
			// example, Mapped("TextBox", "status") gives .class System.Windows.Forms.TextBox and
			// .name status.
			return new SpyMappedTestObject(name, new Hashtable { { ".class", "System.Windows.Forms." + className }, { ".name", name } });
		}

		/// <summary>
		/// Each helper builds a new wrapper on every call from the same recognition properties.
		/// </summary>
		private static GuiSubitemTestObject Menu() { return new GuiSubitemTestObject(Mapped("MenuStrip", "menuStrip")); }
		private static GuiSubitemTestObject Tools() { return new GuiSubitemTestObject(Mapped("ToolStrip", "toolStrip")); }
		private static GuiSubitemTestObject Grid() { return new GuiSubitemTestObject(Mapped("DataGridView", "grid")); }

		/// <summary>
		/// Checks that the application's status box shows what the last action did.
		/// </summary>
		private static void Status(string expected)
		{
			// The expected text is also the verification point's name, so a failure is logged
			// under the text that was expected.
			new GuiTestObject(Mapped("TextBox", "status")).PerformTest(new VerificationPoint(expected, "text", new TestDataText(expected)));
		}

		/// <summary>
		/// The expected table of the grid's columns with one row of these cells.
		/// </summary>
		private static TestDataTable Table(string testDataType, params object[] cells)
		{
			// The columns are Id, Name and Done in that order; for example,
			// Table("viewcurrentrow", "5", "Task 5", "True") expects the single row whose Id is 5.
			return Table(testDataType, new string[] { "Id", "Name", "Done" }, cells);
		}

		/// <summary>
		/// An expected table keyed by its first column.
		/// </summary>
		private static TestDataTable Table(string testDataType, string[] headers, params object[][] rows)
		{
			// testDataType is passed twice, and at every call site it is the same string as the
			// verification point's own type argument.
			TestDataTable table = new TestDataTable("Table", testDataType, testDataType);
			for (int i = 0; i < headers.Length; i++)
				table.SetColumnHeader(i, headers[i]);
			foreach (object[] row in rows)
				table.Add(row);
			// Column 0 is the key column: Id in the grid tables and Text in the tool strip State
			// table.
			table.SetKeyColumns(new int[] { 0 });
			return table;
		}

		private static ITestDataTreeNode Node(string text, params ITestDataTreeNode[] children)
		{
			ITestDataTreeNode node = new TestDataTreeNode(new TestDataMenu(text));
			// Children are set only when some are given, so a leaf is a node on which SetChildren
			// is never called.
			if (children.Length > 0)
				node.SetChildren(children);
			return node;
		}

		private static Cell At(int row, string column)
		{
			// The row is chosen by index and the column by its header text; At(28, "Name") is
			// reported by the application as "clicked cell 28,1", Name being column 1.
			return new Cell(new Row(new Index(row)), new Column(new Text(column)));
		}

		/// <summary>
		/// Plays the script back and checks that it passed, showing its log when it did not.
		/// </summary>
		private static void Play(string scriptClass)
		{
			// Passes the test assembly, the nested class's CLR name (for example
			// Tests.NetDomainTests+GridScript), the application to start and no script arguments.
			// A result of 0 means that the script passed, and other tests expect 1 when a
			// verification point fails.
			int result = Program.Playback(typeof(NetDomainTests).Assembly.Location, "Tests.NetDomainTests+" + scriptClass, Aut, new string[0]);
			// When the assertion fails, the whole TestLog is joined into its message.
			Assert.True(result == 0, string.Join("\n", TestLog.GetLines()));
		}

		public class StripScript
		{
			public void TestMain(object[] args)
			{
				Tools().click(new Text("Bold"));
				Status("clicked Bold");
				// A List path goes through the drop-downs: Color, then More, then Blue.
				Tools().click(new List("Color->More->Blue"));
				Status("clicked Blue");
				// Help is expected to be not Visible in the State table below, yet a Text lookup
				// still clicks it.
				Tools().click(new Text("Help"));
				Status("clicked Help");
				Menu().click(new List("File->Recent->b.txt"));
				Status("clicked b.txt");
				Tools().click(new List(new Index(4))); // Help, in the overflow
				Status("clicked Help");
			}
		}

		[Fact]
		public void ToolAndMenuItemsAreClickedByPathThroughDropDownsAndOverflow()
		{
			Play("StripScript");
		}

		public class GridScript
		{
			public void TestMain(object[] args)
			{
				Grid().click(At(28, "Name"));
				Status("clicked cell 28,1");
				// Checks the Done cell of row index 4; the current row then expected is the one
				// with Id 5 and Done True, which shows that row indexes count from 0.
				Grid().setState(Action.Check(), At(4, "Done"));
				Grid().PerformTest(new VerificationPoint("row 4 checked", "viewcurrentrow", Table("viewcurrentrow", "5", "Task 5", "True")));
				// Drags the right edge of the Name column header to position 140, and the
				// application reports that position as the column's new width.
				Grid().drag(new List(new ColumnHeader(new Text("Name")), Location.GetRightEdge(), new Position(140)));
				Status("column Name width 140");
				new GuiSubitemTestObject(Mapped("SplitContainer", "split")).drag(new Position(300));
				Status("splitter at 300");
			}
		}

		[Fact]
		public void GridCellsAreClickedScrolledCheckedAndResizedAndTheSplitterDragged()
		{
			Play("GridScript");
		}

		public class LookupScript
		{
			public void TestMain(object[] args)
			{
				Tools().click(new Index(1));
				Status("clicked Italic");
				// Clicking a separator is not followed by a status check.
				Tools().click(new Separator(1));
				Tools().click(new List("Color->Red"));
				Status("clicked Red");
				// The missing item throws SubitemNotFoundException. It is caught and logged so
				// that the script still passes and the test can check the message.
				try
				{
					Tools().click(new List("Color->Nope"));
				}
				catch (SubitemNotFoundException e)
				{
					TestLog.LogInfo(e.Message);
				}
			}
		}

		[Fact]
		public void StripSubitemsAreFoundByTextIndexPathAndSeparatorAndAMissingOneIsNotFound()
		{
			Play("LookupScript");
			// The message names the part of the path that was not found, in the recorder's atText
			// form.
			Assert.Contains("subitem not found: atText(\"Nope\")", TestLog.GetLines());
		}

		public class TestDataScript
		{
			public void TestMain(object[] args)
			{
				// Expected menu tree: File with its Recent submenu, Edit, and top-level and nested
				// nodes whose text is empty.
				ITestDataTreeNodes menus = new TestDataTreeNodes(new ITestDataTreeNode[] {
					Node("File", Node("New"), Node("Open"), Node("Recent", Node("a.txt"), Node("b.txt")), Node(""), Node("Exit")),
					Node("Edit", Node("Copy"), Node("Paste")), Node("") });
				Menu().PerformTest(new VerificationPoint("menu", "menu", new TestDataTree(menus)));
				// A subitem is found by its Text under the menu strip, and its itemHierarchy is
				// only the Recent branch.
				GuiSubitemTestObject recent = new GuiSubitemTestObject(new SpyMappedTestObject("recent", new Hashtable { { "Text", "Recent" } }), Menu());
				recent.PerformTest(new VerificationPoint("recent", "itemHierarchy", new TestDataTree(new TestDataTreeNodes(new ITestDataTreeNode[] { Node("Recent", Node("a.txt"), Node("b.txt")) }))));
				string[] columns = { "Text", "ToolTipText", "Enabled", "Pushed", "Visible" };
				Tools().PerformTest(new VerificationPoint("tools", "State", Table("State", columns,
					new object[] { "Bold", "", true, false, true }, new object[] { "Italic", "", true, false, true },
					new object[] { "Color", "", true, false, true }, new object[] { "Help", "", true, false, false })));
				// Row header index 7 is the row with Id 8, and both the view selection and the
				// source selection are expected to be that row.
				Grid().click(new RowHeader(new Index(7)));
				Grid().PerformTest(new VerificationPoint("selected row", "viewselectedrow", Table("viewselectedrow", "8", "Task 8", "False")));
				Grid().PerformTest(new VerificationPoint("selected source row", "sourceselectedrow", Table("sourceselectedrow", "8", "Task 8", "False")));
				GuiTestObject phone = new GuiTestObject(Mapped("MaskedTextBox", "phone"));
				// The expected text of the untouched phone box holds only the mask's literals and
				// spaces, and nothing is selected in it.
				phone.PerformTest(new VerificationPoint("phone", "text", new TestDataText("(   )    -")));
				phone.PerformTest(new VerificationPoint("phone selection", "selectedText", new TestDataText("")));
			}
		}

		[Fact]
		public void MenuToolStripGridAndMaskedTextDataPassTheirVerificationPoints()
		{
			Play("TestDataScript");
		}

		public class WrongDataScript
		{
			public void TestMain(object[] args)
			{
				Grid().click(At(9, "Name"));
				// Clicking row index 9 makes Id 10 the current row, but Task 9 is expected as its
				// name, so this verification point fails.
				Grid().PerformTest(new VerificationPoint("wrong row", "sourcecurrentrow", Table("sourcecurrentrow", "10", "Task 9", "False")));
				// .classIndex is added as a masked property with a null value. ToolStripItemIndex
				// 2 differs from Italic's actual 1, which makes the second verification point fail
				// as well.
				MaskedPropertySet properties = new MaskedPropertySet(new Hashtable { { "Text", "Italic" }, { "ToolStripItemIndex", 2 } }, false);
				properties.AddProperty(".classIndex", null, true);
				TestDataMenu italic = new TestDataMenu("Italic");
				italic.SetProperty("properties", properties, false);
				GuiSubitemTestObject item = new GuiSubitemTestObject(new SpyMappedTestObject("italic", new Hashtable { { "Text", "Italic" } }), Tools());
				item.PerformTest(new VerificationPoint("wrong item", "itemHierarchyProperties", new TestDataTree(new TestDataTreeNodes(new ITestDataTreeNode[] { new TestDataTreeNode(italic) }))));
			}
		}

		[Fact]
		public void WrongGridDataFailsItsVerificationPoint()
		{
			// Both failures appear in the log, so a failed verification point does not stop the
			// script; the exit code of 1 reports them.
			Assert.Equal(1, Program.Playback(typeof(NetDomainTests).Assembly.Location, "Tests.NetDomainTests+WrongDataScript", Aut, new string[0]));
			Assert.Contains("VP wrong row FAILED: expected [Id, Name, Done | 10, Task 9, False], actual [Id, Name, Done | 10, Task 10, False]", TestLog.GetLines());
			Assert.Contains("VP wrong item FAILED: expected {Italic [properties={.classIndex=[masked], Text=Italic, ToolStripItemIndex=2}]}, actual {Italic [properties={.classIndex=1, Text=Italic, ToolStripItemIndex=1}]}", TestLog.GetLines());
		}

		public class PropertyScript
		{
			public void TestMain(object[] args)
			{
				GuiTestObject status = new GuiTestObject(Mapped("TextBox", "status"));
				Tools().click(new Text("Italic"));
				// Text is read after Italic was clicked, so it holds "clicked Italic".
				TestLog.LogInfo("Text is " + status.GetProperty("Text"));
				// The string "false" is converted when set and is read back as the boolean False.
				status.SetProperty("ReadOnly", "false");
				TestLog.LogInfo("ReadOnly is " + status.GetProperty("ReadOnly"));
				// Focused has no setter, so PropertyAccessException ends the script; the test
				// expects exit code 1 and a "script failed:" line.
				status.SetProperty("Focused", true);
			}
		}

		[Fact]
		public void ControlPropertiesAreReadAndSetConvertedAndOneWithoutASetterIsRefused()
		{
			Assert.Equal(1, Program.Playback(typeof(NetDomainTests).Assembly.Location, "Tests.NetDomainTests+PropertyScript", Aut, new string[0]));
			Assert.Contains("Text is clicked Italic", TestLog.GetLines());
			Assert.Contains("ReadOnly is False", TestLog.GetLines());
			Assert.Contains(TestLog.GetLines(), line => line.StartsWith("script failed: Rational.Test.Ft.PropertyAccessException: Focused"));
		}

		public class RecognitionScript
		{
			public void TestMain(object[] args)
			{
				// Italic is found by Text together with ToolStripItemIndex 1, Open by Text with
				// .classIndex 1 under the menu strip, and the status box by class with .classIndex
				// 0.
				Hashtable italic = new Hashtable { { "Text", "Italic" }, { "ToolStripItemIndex", 1 } };
				new GuiSubitemTestObject(new SpyMappedTestObject("italic", italic), Tools()).PerformTest(new VerificationPoint("italic", "text", new TestDataText("Italic")));
				Hashtable open = new Hashtable { { "Text", "Open" }, { ".classIndex", 1 } };
				new GuiSubitemTestObject(new SpyMappedTestObject("open", open), Menu()).PerformTest(new VerificationPoint("open", "text", new TestDataText("Open")));
				Hashtable status = new Hashtable { { ".class", "System.Windows.Forms.TextBox" }, { ".classIndex", 0 } };
				new GuiTestObject(new SpyMappedTestObject("status", status)).PerformTest(new VerificationPoint("status", "selectedText", new TestDataText("")));
			}
		}

		[Fact]
		public void ControlsAndItemsAreFoundByTheirRecognitionPropertiesAndClassIndex()
		{
			Play("RecognitionScript");
		}

		public class PrintedStepsScript
		{
			public void TestMain(object[] args)
			{
				// Steps are written with SubitemFactory's at... helpers, in the form the recorder
				// prints them.
				GuiSubitemTestObject menuStrip = Menu(), grid = Grid(), split = new GuiSubitemTestObject(Mapped("SplitContainer", "split"));
				menuStrip.click(atPath("File->Open"));
				// atRow("Id", "3") chooses the row whose Id is 3, which the status reports as
				// "cell 2,1": zero-based row 2, and Name as column 1.
				grid.click(new MouseModifiers(2), atCell(atRow(atRow("Id", "3")), atColumn(atText("Name"))));
				Status("clicked cell 2,1");
				grid.nClick(3, MouseModifiers.Left(), atRowHeader(atRow("Id", "4")));
				// atLocation("RIGHT_EDGE") is the printed form of Location.GetRightEdge used in
				// GridScript.
				grid.drag(atList(atColumnHeader(atText("Name")), atLocation("RIGHT_EDGE"), atPosition(120)));
				split.drag(atPosition(320));
				Status("splitter at 320");
			}
		}

		[Fact]
		public void RecordedStepsReplayAsTheyArePrinted()
		{
			Play("PrintedStepsScript");
		}

		public class ContextMenuScript
		{
			public void TestMain(object[] args)
			{
				GuiSubitemTestObject grid = Grid(), contextMenu = new GuiSubitemTestObject(Mapped("ContextMenuStrip", "contextMenu"));
				// The same kind of modified click on a grid cell comes first, and then the
				// ContextMenuStrip item Clear is clicked by path.
				grid.click(new MouseModifiers(2), atCell(atRow(atRow("Id", "4")), atColumn(atText("Name"))));
				contextMenu.click(atPath("Clear"));
				Status("clicked Clear");
			}
		}

		[Fact]
		public void AContextMenuItemIsClickedAsRecorded()
		{
			Play("ContextMenuScript");
		}

		public class RecordedScript
		{
			public void TestMain(object[] args)
			{
				// A hidden column first, the key column named apart from its source column, and a
				// column with no header text, kept in view by setting back the width that earlier
				// scripts changed.
				System.Windows.Forms.DataGridView grid = (System.Windows.Forms.DataGridView)System.Windows.Forms.Application.OpenForms[0].Controls.Find("grid", true)[0];
				// Changes to the grid run on its UI thread through Invoke. Columns are looked up
				// by name, so Id's header must be set before the column is renamed to idColumn;
				// after the rename, Columns["Id"] no longer finds it.
				grid.Invoke(new System.Windows.Forms.MethodInvoker(delegate {
					grid.Columns.Insert(0, new System.Windows.Forms.DataGridViewTextBoxColumn { Name = "hidden", Visible = false });
					grid.Columns["Id"].HeaderText = "Id";
					grid.Columns["Id"].Name = "idColumn";
					grid.Columns["Done"].HeaderText = "";
					grid.Columns["Name"].Width = 100;
				}));
				// The recorder prints At(1, "Name") as the row with Id 2 and RowHeader index 2 as
				// the row with Id 3.
				Tools().click(new Text("Bold"));
				Grid().click(At(1, "Name"));
				Grid().click(new RowHeader(new Index(2)));
				// Because Done's header text is blank, the expected table's third header is empty
				// too.
				Grid().PerformTest(new VerificationPoint("selected row", "viewselectedrow", Table("viewselectedrow", new string[] { "Id", "Name", "" }, new object[] { "3", "Task 3", "True" })));
				// This header has no text, and it is recorded as atIndex(2).
				Grid().click(new ColumnHeader(new Index(2)));
				Grid().drag(new List(new ColumnHeader(new Text("Name")), Location.GetRightEdge(), new Position(130)));
				new GuiSubitemTestObject(Mapped("SplitContainer", "split")).drag(new Position(280));
				// File->Exit is the last step; the test then waits for the recording thread to
				// return.
				Menu().click(new List("File->Exit"));
			}
		}

		[Fact]
		public void MouseActionsAreRecordedAsClicksDragsAndResizesOfTheSubitemsHit()
		{
			StringWriter recorded = new StringWriter();
			// Recording runs on its own thread and gets a two-second head start before playback
			// drives the same application. Its output is read only after Record returns, within 30
			// seconds.
			Thread recording = new Thread(delegate () { Program.Record(Aut, recorded); });
			recording.Start();
			Thread.Sleep(2000);
			Play("RecordedScript");
			Assert.True(recording.Join(30000));
			// Lines are checked with Contains, so extra recorded lines and the order of the lines
			// do not matter.
			string[] lines = recorded.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Contains("toolStrip.click(atButton(atText(\"Bold\")));", lines);
			Assert.Contains("grid.click(atCell(atRow(atRow(\"Id\", \"2\")), atColumn(atText(\"Name\"))));", lines);
			Assert.Contains("grid.click(atRowHeader(atRow(\"Id\", \"3\")));", lines);
			Assert.Contains("grid.drag(atList(atColumnHeader(atText(\"Name\")), atLocation(\"RIGHT_EDGE\"), atPosition(130)));", lines);
			Assert.Contains("split.drag(atPosition(280));", lines);
			Assert.Contains("grid.click(atColumnHeader(atIndex(2)));", lines);
			Assert.Contains("menuStrip.click(atPath(\"File->Exit\"));", lines);
		}
	}
}
