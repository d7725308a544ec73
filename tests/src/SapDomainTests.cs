/*
 * Plays ft scripts, written as the nested classes here, against the SAP GUI session and checks
 * what they left behind by reading the session's components directly through the scripting
 * interop. Play turns a class's simple name into the nested type name that Program.Playback runs.
 * Each script builds its test objects from mapped objects made by Id and MainWindow, so every Id
 * is a path below the main window. The facts then compare Play's exit code, lines in TestLog, and
 * component state read late-bound by State. The two recording facts feed actions through
 * Console.In to Program.Record and compare the C# steps it writes, which RecordedStepsScript
 * replays.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using Interop.SAPScripting;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Object.Interfaces.SAP;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Start;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Xunit;
using static Rational.Test.Ft.Script.SubitemFactory;

namespace Tests
{
	/// <summary>
	/// The SAP domain as ft loads it, on the session of the SAP GUI stand-in
	/// (stubs/SAPScripting/session.txt), which ft starts afresh for each script.
	/// </summary>
	public class SapDomainTests
	{
		/// <summary>
		/// The executable beside the test assembly; Playback and Record both take this path as
		/// their application argument.
		/// </summary>
		private static readonly string SapGui = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Interop.SAPScripting.exe");

		/// <summary>
		/// A mapped object recognized by its Id alone, whose Id is relative to its parent, for
		/// example /usr/txtNAME under the main window's /wnd[0]. The given id also serves as the
		/// object's name.
		/// </summary>
		private static SpyMappedTestObject Id(string id)
		{
			return new SpyMappedTestObject(id, new Hashtable { { "Id", id } });
		}

		/// <summary>
		/// The first window of session 0 on connection 0, with the name window. The scripts hang
		/// their test objects below it, so their Ids start after /wnd[0].
		/// </summary>
		private static SpyMappedTestObject MainWindow()
		{
			return new SpyMappedTestObject("window", new Hashtable { { ".connectionNumber", 0 }, { ".sessionNumber", 0 }, { "Id", "/wnd[0]" } });
		}

		/// <summary>
		/// The + is how reflection writes a nested type, so ActionsScript becomes
		/// Tests.SapDomainTests+ActionsScript. The empty array is the script's args. In the facts,
		/// 1 means a verification point or a step failed and 0 means neither did.
		/// </summary>
		private static int Play(string scriptClass)
		{
			return Program.Playback(typeof(SapDomainTests).Assembly.Location, "Tests.SapDomainTests+" + scriptClass, SapGui, new string[0]);
		}

		/// <summary>
		/// A member of the stand-in session's component at that Id (below wnd[0]), read late-bound.
		/// </summary>
		private static object State(string id, string member, params object[] args)
		{
			// No leading slash before wnd[0], so an Id from Id() yields wnd[0]/usr/..., and an
			// empty id reaches the window itself, as the Iconic checks use.
			object component = Session().FindById("wnd[0]" + id, false);
			// With no args the member is read as a property, such as Text. With args it is called
			// as a method, such as GetCellValue(1, "CUSTOMER"), or get_CellValue(2, 1) to read an
			// indexed property.
			return component.GetType().InvokeMember(member, args.Length == 0 ? BindingFlags.GetProperty : BindingFlags.InvokeMethod, null, component, args);
		}

		/// <summary>
		/// The stand-in's session, or the one the recorded steps closed (RecordedStepsScript).
		/// </summary>
		private static GuiSessionClass Session()
		{
			GuiComponentCollection sessions = ((GuiConnection)SAPUtils.Instance.Application.Connections.ElementAt(0)).Sessions;
			// Once the recorded steps close the only session, Sessions is empty. The session that
			// RecordedStepsScript saved before its last step is then used, so its components can
			// still be read.
			return sessions.Count > 0 ? (GuiSessionClass)sessions.ElementAt(0) : RecordedStepsScript.Closed;
		}

		/// <summary>
		/// Whether the script failed with a message that holds the text.
		/// </summary>
		private static bool FailedWith(string text)
		{
			// Only lines starting with "script failed: " count, so a "VP ... FAILED" line that
			// holds the text does not match.
			return Array.Exists(TestLog.GetLines(), line => line.StartsWith("script failed: ") && line.Contains(text));
		}

		private static SAPTestDomainImplementation Domain()
		{
			// The SAP domain of the test context that is still running. Each fact that calls this
			// plays DataScript first and ignores its result.
			return (SAPTestDomainImplementation)TestContext.GetRunningTestContext().FindDomainImplementation("SAP");
		}

		/// <summary>
		/// Performs one action on each kind of control. Each action changes session state that
		/// ScriptActionsChangeTheSession reads back.
		/// </summary>
		public class ActionsScript
		{
			public void TestMain(object[] args)
			{
				SAPTopLevelTestObject window = new SAPTopLevelTestObject(MainWindow());
				new SAPGuiTextTestObject(Id("/usr/txtNAME"), window).SetText("Smith");
				new SAPGuiToggleTestObject(Id("/usr/chkVIP"), window).SetSelected(true);
				new SAPGuiTabTestObject(Id("/usr/tabsROUTE/tabpARR"), window).Select();
				// Position 2 is the scrollbar position the fact reads back.
				new SAPGuiTableControlTestObject(Id("/usr/tblFLIGHTS"), window).SetVerticalScrollBar(new Position(2));
				SAPGuiCtrlGridViewTestObject grid = new SAPGuiCtrlGridViewTestObject(Id("/usr/cntlBOOKINGS/shellcont/shell"), window);
				grid.ModifyCell(1, "CUSTOMER", "Brown");
				grid.SetCurrentCell(3, "CUSTOMER");
				new SAPGuiCtrlTreeTestObject(Id("/usr/cntlROUTES/shellcont/shell"), window).ExpandNodeByKey("AM");
				// Virtual key 0, which the recorder writes as SAPTopLevelTestObject.VKEY_ENTER.
				window.SendVKey(0);
				window.Invoke("Iconify");
			}
		}

		[Fact]
		public void ScriptActionsChangeTheSession()
		{
			Assert.Equal(0, Play("ActionsScript"));
			Assert.Equal("Smith", State("/usr/txtNAME", "Text"));
			Assert.Equal(true, State("/usr/chkVIP", "Selected"));
			// Selecting the tab pARR makes it the strip's SelectedTab, whose Text is Arrival.
			Assert.Equal("Arrival", ((GuiVComponent)State("/usr/tabsROUTE", "SelectedTab")).Text);
			Assert.Equal(2, ((GuiScrollbar)State("/usr/tblFLIGHTS", "VerticalScrollbar")).Position);
			Assert.Equal("Brown", State("/usr/cntlBOOKINGS/shellcont/shell", "GetCellValue", 1, "CUSTOMER"));
			Assert.Equal(3, State("/usr/cntlBOOKINGS/shellcont/shell", "CurrentCellRow"));
			Assert.Equal(true, State("/usr/cntlROUTES/shellcont/shell", "IsFolderExpanded", "AM"));
			Assert.Equal(true, State("", "Iconic"));
		}

		/// <summary>
		/// Runs verification points that pass and fail on purpose. It also logs the text form of
		/// the test data that ft reads from a tree, a table control, a combo box and a tab strip.
		/// </summary>
		public class DataScript
		{
			public void TestMain(object[] args)
			{
				SAPTopLevelTestObject window = new SAPTopLevelTestObject(MainWindow());
				new SAPGuiTextTestObject(Id("/usr/tabsROUTE/tabpDEP/ctxtCITYFROM"), window).PerformTest(new VerificationPoint("from", "text", new TestDataText("FRANKFURT")));
				TestData notSelected = new TestData();
				// Fully qualified because, inside this nested class, State names the static helper
				// of SapDomainTests.
				notSelected.SetData(Rational.Test.Ft.Script.State.NotSelected());
				new SAPGuiToggleTestObject(Id("/usr/chkVIP"), window).PerformTest(new VerificationPoint("vip", "state", notSelected));
				// The name field is empty in a fresh session, so this verification point fails and
				// Play returns 1.
				new SAPGuiTextTestObject(Id("/usr/txtNAME"), window).PerformTest(new VerificationPoint("name", "text", new TestDataText("Smith")));
				SAPGuiCtrlTreeTestObject tree = new SAPGuiCtrlTreeTestObject(Id("/usr/cntlROUTES/shellcont/shell"), window);
				TestLog.LogInfo("tree " + tree.GetReference().GetProxy().GetTestData("tree"));
				// The last argument, true, appears as [masked] after Root in the logged tree text.
				tree.PerformTest(new VerificationPoint("wrong tree", "tree", new TestDataTree(new TestDataTreeNodes(new TestDataTreeNode(null, "Root", new ITestDataTreeNode[] { new TestDataTreeNode("Asia") }, true)))));
				TestLog.LogInfo("table " + new SAPGuiTableControlTestObject(Id("/usr/tblFLIGHTS"), window).GetReference().GetProxy().GetTestData("list"));
				ProxyTestObject combo = new SAPGuiComboBoxTestObject(Id("/usr/cmbCLASS"), window).GetReference().GetProxy(), tabs = new SAPGuiTabStripTestObject(Id("/usr/tabsROUTE"), window).GetReference().GetProxy();
				TestLog.LogInfo("combo " + combo.GetTestData("list") + " " + combo.GetTestData("selected") + " tabs " + tabs.GetTestData("tab list") + " " + tabs.GetTestData("selected"));
				TestLog.LogInfo("named NAME " + window.Find(new Anchor(false, new[] { new Property("Name", "NAME") })).Length);
			}
		}

		[Fact]
		public void VerificationPointsCompareTheSessionsData()
		{
			Assert.Equal(1, Play("DataScript"));
			Assert.Contains("VP from passed: expected \"FRANKFURT\", actual \"FRANKFURT\"", TestLog.GetLines());
			Assert.Contains("VP vip passed: expected State.NotSelected(), actual State.NotSelected()", TestLog.GetLines());
			Assert.Contains("VP name FAILED: expected \"Smith\", actual \"\"", TestLog.GetLines());
			Assert.Contains(TestLog.GetLines(), line => line.StartsWith("VP wrong tree FAILED: expected {Root [masked]{Asia}}")); // the masked root's children compared
			// Each node lists its children in braces after its text. The backslash and the quotes
			// in the Archive node's text are logged as they are.
			Assert.Contains("tree {Root [masked]{Europe{Frankfurt {}, Rome {}}, America{New York {}{JFK Airport {}}, San Francisco {}, Archive\\2023 \"closed\" {}}}}", TestLog.GetLines());
			// The header row comes first, then each row, with the rows separated by |.
			Assert.Contains("table [Airline, Flight, Destination, Free seats | LH, 0400, NEW YORK, 12 | LH, 0454, SAN FRANCISCO, 0 | AZ, 0555, ROME, 31]", TestLog.GetLines());
			Assert.Contains("combo [Economy, Business, First] \"Economy\" tabs [Departure, Arrival] \"Departure\"", TestLog.GetLines());
			Assert.Contains("named NAME 2", TestLog.GetLines()); // the label and the text field
		}

		[Fact]
		public void ObjectsAreFoundByTheirJoinedIdPath()
		{
			Play("DataScript");
			SAPTestDomainImplementation domain = Domain();
			// The Ids are joined by concatenation: /wnd[0] + /usr/tabsROUTE +
			// /tabpDEP/ctxtCITYFROM reaches the field, which is why the child's Id here starts
			// with a slash.
			FindResult found = domain.Find(new IMappedTestObject[] { MainWindow(), Id("/usr/tabsROUTE"), Id("/tabpDEP/ctxtCITYFROM") });
			Assert.Equal(FindResult.FOUND, found.GetCode());
			Assert.Equal("FRANKFURT", found.GetMatches()[0].GetProperty("Text"));
			// A plain Id that names no component gives NOT_FOUND.
			Assert.Equal(FindResult.NOT_FOUND, domain.Find(new IMappedTestObject[] { MainWindow(), Id("/usr/txtNOSUCH") }).GetCode());
			// An Id held as a RegularExpression gives CAN_NOT_FIND, not NOT_FOUND.
			Assert.Equal(FindResult.CAN_NOT_FIND, domain.Find(new IMappedTestObject[] { MainWindow(), new SpyMappedTestObject("any", new Hashtable { { "Id", new RegularExpression("/usr/txt.*") } }) }).GetCode());
		}

		[Fact]
		public void PropertiesAndRecognitionPropertiesComeFromTheComponent()
		{
			Play("DataScript");
			ProxyTestObject name = Domain().Find(new IMappedTestObject[] { MainWindow(), Id("/usr/txtNAME") }).GetMatches()[0];
			// MaxLength is a property of the component itself, read through the proxy.
			Assert.Equal(30, name.GetProperty("MaxLength"));
			name.SetProperty("Text", "Jones");
			Assert.Equal("Jones", State("/usr/txtNAME", "Text"));
			// Text is written through to the field, but Id cannot be set: it throws
			// PropertyAccessException.
			Assert.Throws<Rational.Test.Ft.PropertyAccessException>(() => name.SetProperty("Id", "/usr/txtOTHER"));

			Hashtable recognition = name.GetRecognitionProperties();
			Assert.Equal("GuiTextField", recognition["Type"]);
			Assert.Equal("NAME", recognition["Name"]);
			Assert.Equal(90, name.GetRecognitionPropertyWeight("Name"));
			ProxyTestObject window = Domain().Find(new IMappedTestObject[] { MainWindow() }).GetMatches()[0];
			// The window's recognition properties include the dotted session number that
			// MainWindow also carries.
			Assert.Equal(0, window.GetRecognitionProperties()[".sessionNumber"]);
			Assert.Equal("Flight Bookings", window.GetProperty(".titlebarText"));
		}

		[Fact]
		public void ComponentsWithoutAProxyOfTheirTypeGetThatOfTheirKind()
		{
			Play("DataScript");
			SAPTestDomainImplementation domain = Domain();
			GuiSession session = (GuiSession)((GuiConnection)SAPUtils.Instance.Application.Connections.ElementAt(0)).Sessions.ElementAt(0);
			// The grid and tree shells get proxies of their own type. Their shellcont container
			// gets the generic container proxy, and the title bar gets the generic visual
			// component proxy.
			Assert.IsType<SAPGuiCtrlGridViewProxy>(domain.GetProxy(session.FindById("wnd[0]/usr/cntlBOOKINGS/shellcont/shell", false)));
			Assert.IsType<SAPGuiCtrlTreeProxy>(domain.GetProxy(session.FindById("wnd[0]/usr/cntlROUTES/shellcont/shell", false)));
			Assert.IsType<SAPGuiVContainerProxy>(domain.GetProxy(session.FindById("wnd[0]/usr/cntlROUTES/shellcont", false)));
			Assert.IsType<SAPGuiVComponentProxy>(domain.GetProxy(session.FindById("wnd[0]/titl", false)));
		}

		/// <summary>
		/// Presses two buttons, logs button details and the button list, then presses a disabled
		/// button, so the script ends in failure.
		/// </summary>
		public class ToolbarScript
		{
			public void TestMain(object[] args)
			{
				SAPGuiCtrlToolbarTestObject toolbar = new SAPGuiCtrlToolbarTestObject(Id("/usr/cntlTOOLBAR/shellcont/shell"), new SAPTopLevelTestObject(MainWindow()));
				toolbar.PressButton("&TOTALS");
				toolbar.PressContextButton("&PRINT");
				// As the fact expects: index 1 is &PRINT of type ButtonAndMenu, index 0 is Save
				// with its tooltip, and index 3 is disabled.
				TestLog.LogInfo(toolbar.GetButtonId(1) + " " + toolbar.GetButtonType(1) + " " + toolbar.GetButtonTooltip(0) + " " + toolbar.GetButtonEnabled(3));
				toolbar.PerformTest(new VerificationPoint("buttons", "list", new TestDataList(new TestDataElementList(new object[] { "Save", "Print", "Totals", "Undo" }))));
				// Undo is disabled, so this last step fails and Play returns 1.
				toolbar.PressButton("&UNDO");
			}
		}

		[Fact]
		public void ToolbarButtonsArePressedAndRead()
		{
			Assert.Equal(1, Play("ToolbarScript")); // the last button is disabled
			// Index 2 is Totals in the listed order, and pressing it does not leave it checked.
			Assert.Equal(false, State("/usr/cntlTOOLBAR/shellcont/shell", "GetButtonChecked", 2));
			Assert.Contains("&PRINT ButtonAndMenu Save the plan (Ctrl+S) False", TestLog.GetLines());
			Assert.Contains("VP buttons passed: expected [Save, Print, Totals, Undo], actual [Save, Print, Totals, Undo]", TestLog.GetLines());
			Assert.Contains(TestLog.GetLines(), line => line.Contains("The button &UNDO of /app/con[0]/ses[0]/wnd[0]/usr/cntlTOOLBAR/shellcont/shell is disabled"));
		}

		public class WindowToolbarScript
		{
			public void TestMain(object[] args)
			{
				SAPTopLevelTestObject window = new SAPTopLevelTestObject(MainWindow());
				new SAPGuiToolbarTestObject(Id("/tbar[0]"), window).PerformTest(new VerificationPoint("window toolbar", "list", new TestDataList(new TestDataElementList(new object[] { "Enter", "Back", "Save" }))));
				// FindById takes an id relative to the GOS shell and returns a test object, whose
				// type name is logged.
				TestLog.LogInfo("GOS shell holds " + new SAPGuiGOSShellTestObject(Id("/shellcont[1]"), window).FindById("shell", false).GetType().Name);
			}
		}

		[Fact]
		public void WindowToolbarListsItsButtonsAndTheGosShellFindsItsChild()
		{
			Assert.Equal(0, Play("WindowToolbarScript"));
			Assert.Contains("VP window toolbar passed: expected [Enter, Back, Save], actual [Enter, Back, Save]", TestLog.GetLines()); // not the command field
			Assert.Contains("GOS shell holds SAPGuiCtrlToolbarTestObject", TestLog.GetLines());
		}

		public class SessionInfoScript
		{
			public void TestMain(object[] args)
			{
				// The session object is reached from the window. Its info table is read by key
				// name.
				Hashtable info = new SAPTopLevelTestObject(MainWindow()).GetSession().GetSessionInfo();
				TestLog.LogInfo("session " + info["SystemName"] + " " + info["Client"] + " " + info["Transaction"]);
			}
		}

		[Fact]
		public void SessionInfoIsReadByName()
		{
			Assert.Equal(0, Play("SessionInfoScript"));
			Assert.Contains("session DEV 100 ZFLIGHTS", TestLog.GetLines());
		}

		/// <summary>
		/// Changes the name field before each event, then logs its Modified flag. The fact expects
		/// False after both the picture click and the page event.
		/// </summary>
		public class PictureAndPageScript
		{
			public void TestMain(object[] args)
			{
				SAPTopLevelTestObject window = new SAPTopLevelTestObject(MainWindow());
				new SAPGuiTextTestObject(Id("/usr/txtNAME"), window).SetText("Smith");
				SAPGuiPictureTestObject picture = new SAPGuiPictureTestObject(Id("/usr/cntlLOGO/shellcont/shell"), window);
				picture.ClickPictureArea(119, 89);
				picture.DoubleClickControlArea(140, 10);
				TestLog.LogInfo("modified " + State("/usr/txtNAME", "Modified"));
				new SAPGuiTextTestObject(Id("/usr/txtNAME"), window).SetText("Brown");
				SAPGuiCtrlHTMLViewerTestObject page = new SAPGuiCtrlHTMLViewerTestObject(Id("/usr/cntlNEWS/shellcont/shell"), window);
				// The first argument names the frame offers, where the sapevent:BOOK link is
				// found.
				page.SapEvent("offers", "seat=12A", "sapevent:BOOK");
				TestLog.LogInfo("modified " + State("/usr/txtNAME", "Modified"));
				// With an empty frame name the same link is not found, so this last step fails.
				page.SapEvent("", "", "sapevent:BOOK");
			}
		}

		[Fact]
		public void PictureClicksAndPageEventsGoToTheServer()
		{
			Assert.Equal(1, Play("PictureAndPageScript")); // the link is in a frame
			Assert.Equal(new[] { "modified False", "modified False" }, Array.FindAll(TestLog.GetLines(), line => line.StartsWith("modified")));
			Assert.Contains(TestLog.GetLines(), line => line.Contains("The page of /app/con[0]/ses[0]/wnd[0]/usr/cntlNEWS/shellcont/shell has no link sapevent:BOOK"));
		}

		public class TextEditScript
		{
			public void TestMain(object[] args)
			{
				SAPGuiCtrlTextEditTestObject notes = new SAPGuiCtrlTextEditTestObject(Id("/usr/cntlNOTES/shellcont/shell"), new SAPTopLevelTestObject(MainWindow()));
				// The start and end indexes are logged back unchanged as 14-25.
				notes.SetSelectionIndexes(14, 25);
				// The text has 2 unprotected parts. Part 1 spans two lines joined by \n, which the
				// log line shows as /.
				TestLog.LogInfo("selected " + notes.GetProperty("SelectionIndexStart") + "-" + notes.GetProperty("SelectionIndexEnd") + " of " + notes.GetProperty("NumberOfUnprotectedTextParts") + " parts: " + notes.GetUnprotectedTextPart(1).Replace("\n", "/"));
				// Replacing part 2 makes Gate 14 the text's last line, as the verification point
				// then expects.
				notes.SetUnprotectedTextPart(2, "Gate 14");
				notes.PerformTest(new VerificationPoint("notes", "text", new TestDataText("Booking notes\nWindow seat\nVegetarian meal\nChecked by the agent\nGate 14")));
				// This last step fails, so Play returns 1.
				notes.SetProperty("Text", "Booking notes\nAisle seat");
			}
		}

		[Fact]
		public void TextEditSelectionAndUnprotectedParts()
		{
			Assert.Equal(1, Play("TextEditScript")); // the new text lacks a protected line
			Assert.Contains("selected 14-25 of 2 parts: Window seat/Vegetarian meal", TestLog.GetLines());
			Assert.Contains(TestLog.GetLines(), line => line.StartsWith("VP notes passed"));
			Assert.Contains(TestLog.GetLines(), line => line.Contains("must keep its protected line Checked by the agent"));
		}

		public class CalendarScript
		{
			public void TestMain(object[] args)
			{
				SAPGuiCalendarTestObject calendar = new SAPGuiCalendarTestObject(Id("/usr/cntlDATES/shellcont/shell"), new SAPTopLevelTestObject(MainWindow()));
				// The selected week comes back as its first and last day, Monday to Sunday. For
				// the last day, GetWeekday gives Sunday and IsWeekend gives 1.
				calendar.SelectWeek(10, 2024);
				TestLog.LogInfo("week " + State("/usr/cntlDATES/shellcont/shell", "SelectionInterval") + " " + calendar.GetWeekday("20240310") + " " + calendar.IsWeekend("20240310"));
				// The interval read back shows the order of atDate's arguments: month, day, year.
				calendar.SetSelectionInterval(SubitemFactory.atDate(3, 5, 2024), SubitemFactory.atDate(3, 7, 2024));
				calendar.PerformTest(new VerificationPoint("focus date", "focusDate", new TestDataText("20240305")));
				// The focus date follows the interval's start, so this second check against
				// another day fails.
				calendar.PerformTest(new VerificationPoint("focus date", "focusDate", new TestDataText("20240301")));
				calendar.SetFirstVisibleDate(SubitemFactory.atDate(4, 1, 2024));
				// The later date comes first, so this step fails.
				calendar.SelectRange("20240307", "20240305");
			}
		}

		[Fact]
		public void CalendarDatesAreSelected()
		{
			Assert.Equal(1, Play("CalendarScript")); // the range ends before it starts
			Assert.Contains("week 20240304,20240310 Sunday 1", TestLog.GetLines());
			Assert.Equal("20240305,20240307", State("/usr/cntlDATES/shellcont/shell", "SelectionInterval"));
			Assert.Equal("20240305", State("/usr/cntlDATES/shellcont/shell", "FocusDate"));
			Assert.Equal("20240401", State("/usr/cntlDATES/shellcont/shell", "FirstVisibleDate"));
			Assert.Contains("VP focus date passed: expected \"20240305\", actual \"20240305\"", TestLog.GetLines());
			Assert.Contains(TestLog.GetLines(), line => line.StartsWith("VP focus date FAILED: expected \"20240301\""));
			Assert.Contains(TestLog.GetLines(), line => line.Contains("20240305 comes before 20240307"));
		}

		public class ApoGridScript
		{
			public void TestMain(object[] args)
			{
				// A plain TestObject on the APO grid. Each step calls a grid method by name
				// through Invoke.
				Rational.Test.Ft.Object.TestObject plan = new Rational.Test.Ft.Object.TestObject(Id("/usr/cntlPLAN/shellcont/shell"), new SAPTopLevelTestObject(MainWindow()));
				plan.Invoke("SetCellValue", null, new object[] { 2, 1, "140" });
				try
				{
					plan.Invoke("SetCellValue", null, new object[] { 0, 0, "Plan" }); // a fixed cell: refused
				}
				catch (Exception e)
				{
					// Logs the inner exception's message when there is one, otherwise the
					// exception's own message.
					TestLog.LogInfo("refused " + (e.InnerException ?? e).Message);
				}
				plan.Invoke("SelectCell", null, new object[] { 1, 1 });
				plan.Invoke("Cut");
				// Deselecting cell 1,1 before selecting 2,3 makes 2,3 the only selected cell,
				// where the paste starts.
				plan.Invoke("DeselectCell", null, new object[] { 1, 1 });
				plan.Invoke("SelectCell", null, new object[] { 2, 3 });
				// The two values go down column 3, into rows 2 and 3, as the fact reads back.
				plan.Invoke("Paste", null, new object[] { new[] { "70", "80" }, 2 });
				plan.Invoke("SelectRow", null, new object[] { 2 });
				// A second SelectRow keeps row 2 selected: the log shows rows 2-3 of 4.
				plan.Invoke("SelectRow", null, new object[] { 3 });
				plan.Invoke("SetFirstVisibleColumn", null, new object[] { 2 });
				TestLog.LogInfo(plan.Invoke("GetCellValue", null, new object[] { 2, 1 }) + " " + plan.Invoke("GetCellFormat", null, new object[] { 2, 1 }) + " " + plan.Invoke("GetCellValue", null, new object[] { 0, 0 }) + " rows " + plan.Invoke("GetSelectedRows") + " of " + plan.Invoke("GetRowCount") + " fixed " + plan.Invoke("GetFixedRowsTop") + " at 90,25 " + plan.Invoke("HitTest", null, new object[] { 100 + 670 + 90, 50 + 30 + 530 + 25 }));
			}
		}

		[Fact]
		public void ApoGridCellsAndSelection()
		{
			Assert.Equal(0, Play("ApoGridScript"));
			Assert.Contains("refused The cell 0,0 of /app/con[0]/ses[0]/wnd[0]/usr/cntlPLAN/shellcont/shell cannot be changed", TestLog.GetLines());
			Assert.Contains("140 Number Key figure rows 2-3 of 4 fixed 1 at 90,25 2,1", TestLog.GetLines());
			// get_CellValue is the getter of the indexed CellValue property, called as a method by
			// State. Cell 1,1 reads empty after the Cut.
			Assert.Equal(new[] { "", "70", "80" }, new[] { State("/usr/cntlPLAN/shellcont/shell", "get_CellValue", 1, 1), State("/usr/cntlPLAN/shellcont/shell", "get_CellValue", 2, 3), State("/usr/cntlPLAN/shellcont/shell", "get_CellValue", 3, 3) }); // the cut cell emptied
		}

		[Fact]
		public void ShellActionsAreRecordedAsScriptSteps()
		{
			// Record reads one action per line from Console.In: a component id, an action name,
			// then the arguments. In this input, arguments that are empty or hold spaces are
			// quoted.
			StringWriter recorded = new StringWriter();
			// Kept so the finally block can restore the real input.
			TextReader input = Console.In;
			Console.SetIn(new StringReader("wnd[0]/usr/cntlTOOLBAR/shellcont/shell pressButton &SAVE\nwnd[0]/usr/cntlLOGO/shellcont/shell clickPictureArea 10 20\nwnd[0]/usr/cntlNEWS/shellcont/shell sapEvent \"\" \"\" sapevent:DETAILS\nwnd[0]/usr/cntlNOTES/shellcont/shell text \"Booking notes\\nAisle seat\\nChecked by the agent\\nGate 14\\r\"\nwnd[0]/usr/cntlDATES/shellcont/shell selectionInterval 20240305,20240307\nwnd[0]/usr/cntlPLAN/shellcont/shell selectCell 2 1\nwnd[0]/usr/cntlBOOKINGS/shellcont/shell contextMenu\nwnd[0]/usr/cntlBOOKINGS/shellcont/shell selectMenuItem /nZCUSTOMERS\nwnd[0]/usr/cntlBOOKINGS/shellcont/shell contextMenu\nwnd[0]/usr/cntlBOOKINGS/shellcont/shell selectMenuItemByText Customers\nwnd[0]/usr/cntlROUTES/shellcont/shell defaultContextMenu\nwnd[0]/usr/cntlROUTES/shellcont/shell selectMenuItem /nZAIRPORTS\nwnd[0]/usr/cntlROUTES/shellcont/shell defaultContextMenu\nwnd[0]/usr/cntlROUTES/shellcont/shell selectMenuItemByText Airports\nwnd[0]/usr/cntlROUTES/shellcont/shell unselectAll\nwnd[0]/usr/cntlROUTES/shellcont/shell selectNode ARC\nwnd[0]/mbar/menu[0]/menu[0] select\nwnd[0]/usr/txtNAME text O\"Brien\\Smith\nwnd[0]/usr/cntlNOTES/shellcont/shell firstVisibleLine 2\nwnd[0]/usr/cntlNOTES/shellcont/shell doubleClick\nwnd[0]/usr/cntlPLAN/shellcont/shell cellValue 2 1 140\nwnd[0]/usr/tblFLIGHTS reorderTable \"1 0 2 3\"\nwnd[0]/usr/cntlTOOLBAR/shellcont setFocus\nwnd[0]/shellcont[0] moveWindow 10 20 360 200\nwnd[0]/shellcont[0] close\nwnd[0]/usr/cmbCLASS showContextMenu\n/app historyEnabled false\nwnd[0] setVerticalScrollBar 2\nwnd[0] iconify\n/app/con[0] closeSession /app/con[0]/ses[0]\n"));
			try
			{
				Program.Record(SapGui, recorded);
				// Polls up to 100 times at 100 ms, about ten seconds, until the final CloseSession
				// step appears. The loop ends either way, and the asserts then show what is
				// missing.
				for (int waited = 0; waited < 100 && !recorded.ToString().Contains(".CloseSession("); waited++)
					Thread.Sleep(100);
			}
			finally
			{
				// Restores the input and stops the recorder even if Record throws, so later tests
				// neither read this input nor find a recorder still running.
				Console.SetIn(input);
				((ActionRecorderEventService)BaseActionRecorderEventService.GetRunningRecorder()).Stop();
			}
			// Normalizes line ends so the \n-separated Steps text can be found on any platform.
			string steps = recorded.ToString().Replace(Environment.NewLine, "\n");
			// These three steps are not in Steps, so only each call's text is looked for, whatever
			// the object's variable name.
			foreach (string step in new[] { ".PressButton(\"&SAVE\");", ".ClickPictureArea(10, 20);", ".SapEvent(\"\", \"\", \"sapevent:DETAILS\");" })
				Assert.Contains(step, steps);
			Assert.Contains(RecordedStepsScript.Steps, steps); // the text's last carriage return dropped, strings as C# literals
		}

		/// <summary>
		/// Steps as ShellActionsAreRecordedAsScriptSteps records them, on the test objects their
		/// proxies name.
		/// </summary>
		public class RecordedStepsScript
		{
			/// <summary>
			/// The exact text expected in the recording, one step per line. It is escaped twice,
			/// once here and once as C# source: Archive\\\\2023 here is Archive\\2023 in the
			/// recorded script, which becomes a single backslash in the node text. Tree node key
			/// ARC was recorded as that path.
			/// </summary>
			public const string Steps = "shell4.SetText(\"Booking notes\\nAisle seat\\nChecked by the agent\\nGate 14\");\nshell5.SetSelectionInterval(atDate(3, 5, 2024), atDate(3, 7, 2024));\nSAPGuiAPOGrid.SelectCell(2, 1);\nshell6.ContextMenu();\nshell6.SelectMenuItem(\"/nZCUSTOMERS\");\nshell6.ContextMenu();\nshell6.SelectMenuItemByText(\"Customers\");\nshell7.DefaultContextMenu();\nshell7.SelectMenuItem(\"/nZAIRPORTS\");\nshell7.DefaultContextMenu();\nshell7.SelectMenuItemByText(\"Airports\");\nshell7.UnselectAll();\nshell7.SelectNode(atPath(\"America->Archive\\\\2023 \\\"closed\\\"\"));\nBookings.Select();\nNAME.SetText(\"O\\\"Brien\\\\Smith\");\nshell4.SetFirstVisibleLine(2);\nshell4.DoubleClick();\nSAPGuiAPOGrid.CellValue(2, 1, \"140\");\nFLIGHTS.ReorderTable(\"1 0 2 3\");\nshellcont.SetFocus();\nshellcont2.MoveWindow(10, 20, 360, 200);\nshellcont2.Close();\nCLASS.ShowContextMenu();\nGuiApplication.SetHistoryEnabled(false);\nFlightBookings.SetVerticalScrollBar(atPosition(2));\nFlightBookings.Iconify();\nGuiConnection.CloseSession(\"/app/con[0]/ses[0]\");\n";

			/// <summary>
			/// The session the steps close at their end.
			/// </summary>
			public static GuiSessionClass Closed;

			public void TestMain(object[] args)
			{
				// Declares a variable for each name that Steps uses, with the Ids the recording
				// input named, so the body below matches Steps line by line. shellcont2 is the
				// dialog shell /shellcont[0], handled as a top-level object under the window.
				SAPTopLevelTestObject FlightBookings = new SAPTopLevelTestObject(MainWindow()), shellcont2 = new SAPTopLevelTestObject(Id("/shellcont[0]"), FlightBookings);
				SAPGuiCtrlTextEditTestObject shell4 = new SAPGuiCtrlTextEditTestObject(Id("/usr/cntlNOTES/shellcont/shell"), FlightBookings);
				SAPGuiCalendarTestObject shell5 = new SAPGuiCalendarTestObject(Id("/usr/cntlDATES/shellcont/shell"), FlightBookings);
				SAPGuiAPOGridTestObject SAPGuiAPOGrid = new SAPGuiAPOGridTestObject(Id("/usr/cntlPLAN/shellcont/shell"), FlightBookings);
				SAPGuiMenuTestObject Bookings = new SAPGuiMenuTestObject(Id("/mbar/menu[0]/menu[0]"), FlightBookings);
				SAPGuiTextTestObject NAME = new SAPGuiTextTestObject(Id("/usr/txtNAME"), FlightBookings);
				SAPGuiTableControlTestObject FLIGHTS = new SAPGuiTableControlTestObject(Id("/usr/tblFLIGHTS"), FlightBookings);
				// A plain GuiTestObject for the toolbar's container, which the recording named
				// shellcont.
				Rational.Test.Ft.Object.GuiTestObject shellcont = new Rational.Test.Ft.Object.GuiTestObject(Id("/usr/cntlTOOLBAR/shellcont"), FlightBookings);
				SAPGuiCtrlGridViewTestObject shell6 = new SAPGuiCtrlGridViewTestObject(Id("/usr/cntlBOOKINGS/shellcont/shell"), FlightBookings);
				SAPGuiCtrlTreeTestObject shell7 = new SAPGuiCtrlTreeTestObject(Id("/usr/cntlROUTES/shellcont/shell"), FlightBookings);
				SAPGuiComboBoxTestObject CLASS = new SAPGuiComboBoxTestObject(Id("/usr/cmbCLASS"), FlightBookings);
				SAPGuiApplicationTestObject GuiApplication = FlightBookings.GetApplication();
				SAPGuiConnectionTestObject GuiConnection = FlightBookings.GetConnection();
				// Saved before the steps run, because the last step closes the session and
				// Session() then falls back to this one.
				Closed = Session();
				shell4.SetText("Booking notes\nAisle seat\nChecked by the agent\nGate 14");
				shell5.SetSelectionInterval(atDate(3, 5, 2024), atDate(3, 7, 2024));
				SAPGuiAPOGrid.SelectCell(2, 1);
				shell6.ContextMenu();
				shell6.SelectMenuItem("/nZCUSTOMERS");
				shell6.ContextMenu();
				shell6.SelectMenuItemByText("Customers");
				shell7.DefaultContextMenu();
				shell7.SelectMenuItem("/nZAIRPORTS");
				shell7.DefaultContextMenu();
				shell7.SelectMenuItemByText("Airports");
				shell7.UnselectAll();
				// The node is named by a path of texts joined with ->, not by its key.
				shell7.SelectNode(atPath("America->Archive\\2023 \"closed\""));
				Bookings.Select();
				NAME.SetText("O\"Brien\\Smith");
				shell4.SetFirstVisibleLine(2);
				shell4.DoubleClick();
				SAPGuiAPOGrid.CellValue(2, 1, "140");
				FLIGHTS.ReorderTable("1 0 2 3");
				shellcont.SetFocus();
				shellcont2.MoveWindow(10, 20, 360, 200);
				// After Close, the fact expects FindById on wnd[0]/shellcont[0] to return null.
				shellcont2.Close();
				CLASS.ShowContextMenu();
				GuiApplication.SetHistoryEnabled(false);
				FlightBookings.SetVerticalScrollBar(atPosition(2));
				FlightBookings.Iconify();
				GuiConnection.CloseSession("/app/con[0]/ses[0]");
			}
		}

		[Fact]
		public void RecordedShellStepsReplay()
		{
			Assert.Equal(0, Play("RecordedStepsScript"));
			// Transaction reads ZBOOKINGS because Bookings.Select runs after the grid and tree
			// menu items that switched to ZCUSTOMERS and ZAIRPORTS. These reads go through the
			// closed session that Session() falls back to.
			Assert.Equal(new object[] { "Booking notes\nAisle seat\nChecked by the agent\nGate 14", 2, "20240305,20240307", "140", "ZBOOKINGS", "O\"Brien\\Smith", "ARC" }, new object[] { State("/usr/cntlNOTES/shellcont/shell", "Text"), State("/usr/cntlNOTES/shellcont/shell", "FirstVisibleLine"), State("/usr/cntlDATES/shellcont/shell", "SelectionInterval"), State("/usr/cntlPLAN/shellcont/shell", "get_CellValue", 2, 1), Session().Info.Transaction, State("/usr/txtNAME", "Text"), State("/usr/cntlROUTES/shellcont/shell", "SelectedNode") });
			// The table's header started with Airline, Flight, so the reorder 1 0 2 3 leaves
			// Flight first. The trailing 0 is the number of sessions left after CloseSession.
			Assert.Equal(new object[] { "Flight", "shellcont", null, true, false, 2, 0 }, new object[] { ((GuiTableColumn)((GuiCollection)State("/usr/tblFLIGHTS", "Columns")).ElementAt(0)).Title, ((GuiComponent)State("", "GuiFocus")).Name, Session().FindById("wnd[0]/shellcont[0]", false), State("", "Iconic"), SAPUtils.Instance.Application.HistoryEnabled, ((GuiScrollbar)State("/usr", "VerticalScrollbar")).Position, ((GuiConnection)SAPUtils.Instance.Application.Connections.ElementAt(0)).Sessions.Count });
		}

		[Fact]
		public void SessionChangesAreRecordedAsScriptSteps()
		{
			StringWriter recorded = new StringWriter();
			TextReader input = Console.In;
			// The second line records a change of a nested property, verticalScrollbar.position.
			Console.SetIn(new StringReader("wnd[0]/usr/txtNAME text Smith\nwnd[0]/usr/tblFLIGHTS verticalScrollbar.position 2\nwnd[0]/usr/cntlROUTES/shellcont/shell expandNode AM\nwnd[0] sendVKey 0\n"));
			try
			{
				Program.Record(SapGui, recorded);
				// Five parts after splitting means four newline-terminated steps.
				for (int waited = 0; waited < 100 && recorded.ToString().Split('\n').Length < 5; waited++)
					Thread.Sleep(100);
			}
			finally
			{
				Console.SetIn(input);
				((ActionRecorderEventService)BaseActionRecorderEventService.GetRunningRecorder()).Stop();
			}
			// Carriage returns are removed so the split works on \r\n too. The empty last element
			// follows the final newline. Tree key AM is recorded as the path America.
			Assert.Equal(new[] { "NAME.SetText(\"Smith\");", "FLIGHTS.SetVerticalScrollBar(atPosition(2));", "shell.ExpandNode(atPath(\"America\"));", "FlightBookings.SendVKey(SAPTopLevelTestObject.VKEY_ENTER);", "" }, recorded.ToString().Replace("\r", "").Split('\n'));
		}
	
		public class ComboBoxScript
		{
			public void TestMain(object[] args)
			{
				SAPGuiComboBoxTestObject combo = new SAPGuiComboBoxTestObject(Id("/usr/cmbCLASS"), new SAPTopLevelTestObject(MainWindow()));
				// The keys Y, C, F pair in order with Economy, Business, First, so key C shows
				// Business.
				combo.SetKey("C");
				TestLog.LogInfo("combo " + combo.GetProperty("Key") + " " + combo.GetProperty("Value"));
				combo.SetValue("First");
				TestLog.LogInfo("combo " + combo.GetProperty("Key") + " " + combo.GetProperty("Value") + " " + string.Join(",", (string[])combo.GetProperty("Keys")) + " " + string.Join(",", (string[])combo.GetProperty("Values")));
				// There is no key X, so the script fails, and the box keeps First.
				combo.SetKey("X");
			}
		}

		[Fact]
		public void ComboBoxEntriesAreChosenByKeyAndByValue()
		{
			Assert.Equal(1, Play("ComboBoxScript"));
			Assert.Contains("combo C Business", TestLog.GetLines());
			Assert.Contains("combo F First Y,C,F Economy,Business,First", TestLog.GetLines());
			Assert.True(FailedWith("has no entry with the key X"));
			Assert.Equal("First", State("/usr/cmbCLASS", "Text"));
		}

		public class LabelScript
		{
			public void TestMain(object[] args)
			{
				SAPGuiTextTestObject label = new SAPGuiTextTestObject(Id("/usr/lblNAME"), new SAPTopLevelTestObject(MainWindow()));
				label.SetCaretPosition(4);
				TestLog.LogInfo("caret " + label.GetProperty("CaretPosition"));
				// Position 40 lies outside the label's text, so this step fails.
				label.SetCaretPosition(40);
			}
		}

		[Fact]
		public void LabelCaretIsSetWithinItsText()
		{
			Assert.Equal(1, Play("LabelScript"));
			Assert.Contains("caret 4", TestLog.GetLines());
			Assert.True(FailedWith("The caret position 40 is outside the text"));
		}

		public class MenuScript
		{
			public void TestMain(object[] args)
			{
				SAPGuiMenubarTestObject menubar = new SAPGuiMenubarTestObject(Id("/mbar"), new SAPTopLevelTestObject(MainWindow()));
				// Menu levels are joined with -> in the List path.
				menubar.SelectMenuItem(new List("Flights->Bookings"));
				// This item, mbar/menu[0]/menu[1], is refused, so the script fails and Transaction
				// stays ZBOOKINGS from the first item.
				menubar.SelectMenuItem(new List("Flights->Cancel booking"));
			}
		}

		[Fact]
		public void MenuPathSelectsAnEnabledItem()
		{
			Assert.Equal(1, Play("MenuScript"));
			Assert.Equal("ZBOOKINGS", Session().Info.Transaction);
			Assert.True(FailedWith("mbar/menu[0]/menu[1] cannot be changed"));
		}

		public class ContextMenuScript
		{
			public void TestMain(object[] args)
			{
				SAPTopLevelTestObject window = new SAPTopLevelTestObject(MainWindow());
				SAPGuiCtrlGridViewTestObject grid = new SAPGuiCtrlGridViewTestObject(Id("/usr/cntlBOOKINGS/shellcont/shell"), window);
				grid.ContextMenu();
				grid.SelectContextMenuItemByText("Customers");
				SAPGuiCtrlTreeTestObject tree = new SAPGuiCtrlTreeTestObject(Id("/usr/cntlROUTES/shellcont/shell"), window);
				tree.NodeContextMenu(new List("America->New York"));
				tree.SelectContextMenuItem("/nZAIRPORTS");
				// The first selection leaves no context menu open, so this repeat fails with the
				// message the fact looks for.
				tree.SelectContextMenuItem("/nZAIRPORTS");
			}
		}

		[Fact]
		public void ContextMenuItemsAreChosenOnTheGridAndTheTree()
		{
			Assert.Equal(1, Play("ContextMenuScript"));
			// ZAIRPORTS comes from the tree's item, the last selection that succeeded.
			Assert.Equal("ZAIRPORTS", Session().Info.Transaction);
			Assert.True(FailedWith("No context menu is open on /app/con[0]/ses[0]/wnd[0]/usr/cntlROUTES/shellcont/shell"));
		}

		public class PopupScript
		{
			public void TestMain(object[] args)
			{
				// The same session as MainWindow, but window wnd[1].
				SAPTopLevelTestObject popup = new SAPTopLevelTestObject(new SpyMappedTestObject("popup", new Hashtable { { ".connectionNumber", 0 }, { ".sessionNumber", 0 }, { "Id", "/wnd[1]" } }));
				TestLog.LogInfo(popup.GetProperty("Text") + ": " + new SAPGuiTextTestObject(Id("/usr/lblMESSAGE"), popup).GetProperty("Text"));
				popup.Close();
				// The first Close removes the popup, so this second Close fails with "object not
				// found: popup", taken from the mapped object's name.
				popup.Close();
			}
		}

		[Fact]
		public void PopupWindowIsFoundAndClosed()
		{
			Assert.Equal(1, Play("PopupScript"));
			Assert.Contains("Information: Prices are as of yesterday", TestLog.GetLines());
			// Only the main window is left after the popup closes.
			Assert.Equal(1, Session().Children.Length);
			Assert.True(FailedWith("object not found: popup"));
		}

		[Fact]
		public void ListedPropertiesAreReadFromTheSapObject()
		{
			Play("DataScript");
			// Each key is an Id below the window (the empty key is the window itself), mapped to
			// the property names its proxy must report as non-null.
			Hashtable listed = new Hashtable
			{
				{ "", "ButtonbarVisible StatusbarVisible TitlebarVisible ToolbarVisible" },
				{ "/sbar", "MessageType MessageId MessageNumber MessageAsPopup" },
				{ "/usr", ".VertScrollBarPosition .HorzScrollBarPosition .VertScrollBarMax .VertScrollBarMin .HorzScrollBarMax .HorzScrollBarMin .VertScrollBarPagesize .HorzScrollBarPagesize" },
				{ "/usr/chkVIP", "Selected" },
				{ "/usr/cmbCLASS", "Key Value Required Keys Values" },
				{ "/usr/lblNAME", "CaretPosition Highlighted MaxLength Numerical" },
				{ "/usr/tabsROUTE", "LeftTab SelectedTab" },
				{ "/usr/cntlROUTES/shellcont", "Children" },
				{ "/usr/cntlBOOKINGS/shellcont/shell", "CurrentCellRow CurrentCellColumn SelectedRows FirstVisibleRow FirstVisibleColumn Title ToolbarButtonCount FrozenColumnCount RowCount ColumnCount SelectionMode VisibleRowCount SelectedColumns SelectedCells ColumnOrder" }
			};
			foreach (DictionaryEntry entry in listed)
			{
				ProxyTestObject proxy = Domain().Find(new IMappedTestObject[] { MainWindow(), Id((string)entry.Key) }).GetMatches()[0];
				Hashtable properties = proxy.GetProperties();
				// Non-value properties are merged into the same table, so a name passes whether ft
				// reports it as a value property or a non-value property.
				foreach (DictionaryEntry property in proxy.GetNonValueProperties())
					properties[property.Key] = property.Value;
				foreach (string name in ((string)entry.Value).Split(' '))
					Assert.True(properties[name] != null, entry.Key + " " + name);
			}
			ProxyTestObject tabs = Domain().Find(new IMappedTestObject[] { MainWindow(), Id("/usr/tabsROUTE") }).GetMatches()[0];
			// SelectedTab is read as another proxy, whose Text gives the tab's caption.
			Assert.Equal("Departure", ((ProxyTestObject)tabs.GetProperty("SelectedTab")).GetProperty("Text"));
			Assert.Throws<Rational.Test.Ft.PropertyNotFoundException>(() => tabs.GetProperty("NoSuchProperty"));
		}

		[Fact]
		public void DialogShellMovesOnTheScreen()
		{
			Play("DataScript");
			SAPGuiDialogShellProxy dialog = (SAPGuiDialogShellProxy)Domain().Find(new IMappedTestObject[] { MainWindow(), Id("/shellcont[0]") }).GetMatches()[0];
			// The screen position changes, and Width stays 360.
			dialog.Move(new System.Drawing.Point(200, 150));
			Assert.Equal(new[] { 200, 150, 360 }, new[] { (int)State("/shellcont[0]", "ScreenLeft"), (int)State("/shellcont[0]", "ScreenTop"), (int)State("/shellcont[0]", "Width") });
		}
	}
}
