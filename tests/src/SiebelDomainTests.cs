/*
 * Plays nested script classes through ft against the browser executable next to the test assembly.
 * It then checks the application's state by sending methods straight to its automation server. A
 * pipe-separated path of alternating class and repository names is turned into mapped objects by
 * MappedPath and into a nested <Obj> ODS string by Ods. State submits a method for that ODS to the
 * CAS info provider. Several facts play a script before using State, Domain or Proxy, and expect
 * values that the script left behind. Record runs ft -record in a separate process and compares
 * the script steps it prints.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Siebel;
using Rational.Test.Ft.Domain.Siebel.Internal;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Interfaces.Siebel;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Start;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Siebel domain as ft loads it, on the application of the Siebel CAS stand-in
	/// (stubs/SiebelCAS/application.txt) in the page of the browser stand-in (stubs/IE). All
	/// playbacks of a process act on the application of its first browser, so each script works
	/// whatever the others did before it.
	/// </summary>
	public class SiebelDomainTests
	{
		/// <summary>
		/// Passed as the application to both Playback and the recorder process.
		/// </summary>
		private static readonly string IE = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Interop.Shdocvw.exe");
		/// <summary>
		/// The paths alternate class name and repository name. MappedPath puts the application in
		/// front of them.
		/// </summary>
		private const string AccountList = "SiebScreen|Accounts Screen|SiebView|Account List View";
		private const string EntryApplet = AccountList + "|SiebApplet|Account Entry Applet";
		private const string ListApplet = AccountList + "|SiebApplet|Account List Applet";
		private const string ListPath = ListApplet + "|SiebList|List";

		/// <summary>
		/// The repository name also serves as the spy object's name.
		/// </summary>
		private static SpyMappedTestObject Mapped(string className, string repositoryName) => new SpyMappedTestObject(repositoryName, new Hashtable { { "ClassName", className }, { "RepositoryName", repositoryName } });

		// The mapped objects from the application down a path of class and repository names
		private static IMappedTestObject[] MappedPath(string path)
		{
			// For "SiebScreen|Accounts Screen" there are 4 names, giving 2 objects: application
			// and screen. For "" the split yields 3 names (the last one empty), and 3 / 2 = 1
			// keeps only the application.
			string[] names = ("SiebApplication|Siebel Universal Agent|" + path).Split('|');
			// Integer division drops a trailing unpaired name, such as the empty one from an empty
			// path.
			IMappedTestObject[] mapped = new IMappedTestObject[names.Length / 2];
			for (int i = 0; i < mapped.Length; i++)
				mapped[i] = Mapped(names[2 * i], names[2 * i + 1]);
			return mapped;
		}

		private static string Ods(string path)
		{
			// Opening tags are concatenated in order and all closing tags go at the end, so each
			// object nests inside its parent. Ods("") is one application element with an empty
			// body.
			string ods = "", end = "";
			foreach (IMappedTestObject o in MappedPath(path))
			{
				ods += "<Obj ClassName=\"" + o.GetProperty("ClassName") + "\" RepositoryName=\"" + o.GetProperty("RepositoryName") + "\">";
				end += "</Obj>";
			}
			return ods + end;
		}

		// What the stand-in's automation server answers of the object at the path
		private static object State(string path, string method, object args)
		{
			object ret;
			string err;
			// The return code and error text are ignored; only the returned value is passed on.
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(Ods(path), method, args, out ret, out err);
			return ret;
		}

		private static object Text(string path) => State(path, "GetProperty", "Text");
		/// <summary>
		/// Reads the Name cell of the given row of the account list.
		/// </summary>
		private static object NameInRow(int row) => State(ListPath, "GetCellText", new object[] { "Name", row });
		/// <summary>
		/// Only usable inside a running test context, which is why the facts that call it play a
		/// script first.
		/// </summary>
		private static SiebelTestDomainImplementation Domain() => (SiebelTestDomainImplementation)TestContext.GetRunningTestContext().FindDomainImplementation("Siebel");
		/// <summary>
		/// Wraps the ODS with an empty rectangle and asks the Siebel domain for the proxy of that
		/// object.
		/// </summary>
		private static ProxyTestObject Proxy(string path) => Domain().GetProxy(SiebelWrapperObject.Get(Ods(path), Rectangle.Empty));
		private static int Play(string scriptClass) => Program.Playback(typeof(SiebelDomainTests).Assembly.Location, "Tests.SiebelDomainTests+" + scriptClass, IE, new string[0]);
		/// <summary>
		/// These factories rebuild the parent chain of AccountList so that script objects resolve
		/// to the same ODS paths that State uses.
		/// </summary>
		private static SiebApplicationTestObject App() => new SiebApplicationTestObject(Mapped("SiebApplication", "Siebel Universal Agent"));
		private static SiebScreenTestObject Accounts() => new SiebScreenTestObject(Mapped("SiebScreen", "Accounts Screen"), App());
		private static SiebViewTestObject AccountListView() => new SiebViewTestObject(Mapped("SiebView", "Account List View"), Accounts());
		private static SiebAppletTestObject Applet(string repositoryName) => new SiebAppletTestObject(Mapped("SiebApplet", repositoryName), AccountListView());
		private static SiebListTestObject AccountsList() => new SiebListTestObject(Mapped("SiebList", "List"), Applet("Account List Applet"));

		public class EditScript
		{
			public void TestMain(object[] args)
			{
				SiebAppletTestObject entry = Applet("Account Entry Applet");
				new SiebTextTestObject(Mapped("SiebText", "Name"), entry).SetText("Acme Holdings");
				new SiebPicklistTestObject(Mapped("SiebPicklist", "Type"), entry).Select("Partner");
				new SiebCheckboxTestObject(Mapped("SiebCheckbox", "Active"), entry).SetOff();
				SiebCalculatorTestObject employees = new SiebCalculatorTestObject(Mapped("SiebCalculator", "Employees"), entry);
				employees.SetText("250");
				employees.OpenPopup();
				// 250 * 2 gives the 500 that ScriptActionsChangeTheApplication expects.
				employees.PerformActions("*2="); // on the 250 it shows
				new SiebTestObject(Mapped("SiebText", "Parent Account"), entry).Submit("SetText", "Globex");
				TestLog.LogInfo("session " + App().Submit("GetSessionId"));
				AccountsList().ActivateRow(1);
				// After this sort, rows 0–2 read Delta Foods, Acme Corp and Brown Logistics.
				AccountsList().DescendSort("Revenue");
				SiebToolbarTestObject toolbar = new SiebToolbarTestObject(Mapped("SiebToolbar", "HIMain"), App());
				toolbar.PerformAction("NewRecord"); // an empty row, which DeleteRecord takes out again
				// With the new empty row the counter reads "1 - 3 of 6". After DeleteRecord it is
				// back to "1 - 3 of 5".
				TestLog.LogInfo("records " + Applet("Account List Applet").GetProperty("RecordCounter"));
				toolbar.PerformAction("DeleteRecord");
				new SiebTaskUIPaneTestObject(Mapped("SiebTaskUIPane", "TaskUIPane"), App()).Start("Create Contact", "Contacts");
			}
		}

		[Fact]
		public void ScriptActionsChangeTheApplication()
		{
			Assert.Equal(0, Play("EditScript"));
			Assert.Equal("Acme Holdings", Text(EntryApplet + "|SiebText|Name"));
			Assert.Equal("Partner", Text(EntryApplet + "|SiebPicklist|Type"));
			Assert.Equal(false, State(EntryApplet + "|SiebCheckbox|Active", "GetProperty", "IsChecked"));
			Assert.Equal("500", Text(EntryApplet + "|SiebCalculator|Employees"));
			Assert.Equal(new object[] { "Delta Foods", "Acme Corp", "Brown Logistics" }, new[] { NameInRow(0), NameInRow(1), NameInRow(2) });
			Assert.Contains("records 1 - 3 of 6", TestLog.GetLines());
			Assert.Equal("1 - 3 of 5", State(ListApplet, "GetProperty", "RecordCounter"));
			Assert.Equal("Create Contact", State("SiebTaskUIPane|TaskUIPane", "GetProperty", "ActiveTask"));
		}

		[Fact]
		public void SubmitCallsTheObjectsCasMethod()
		{
			Assert.Equal(0, Play("EditScript"));
			Assert.Equal("Globex", Text(EntryApplet + "|SiebText|Parent Account"));
			Assert.Contains("session 0A1B2C3D-0001", TestLog.GetLines());
			object ret;
			string err;
			// A listener created here is not attached to any browser. Its provider's Submit
			// returns -1 with the error text checked below.
			ISiebelCASInfoProvider noBrowser = new SiebelCASListener().GetCASInfoProvider(); // so no automation server
			Assert.Equal(-1, noBrowser.Submit(Ods(""), "GetProperty", "UIName", out ret, out err));
			Assert.Equal("Could not locate automation server.", err);
		}

		public class CalendarScript
		{
			public void TestMain(object[] args)
			{
				SiebCalendarTestObject start = new SiebCalendarTestObject(Mapped("SiebCalendar", "Start Date"), Applet("Account Entry Applet"));
				start.OpenPopup();
				start.SetMonth(3);
				start.SetDay(15);
				// Month 3, day 15, then one month on gives April 15. EnterKey commits it, and the
				// test expects 04/15/2024.
				start.NextMonth();
				start.ProcessKey("EnterKey");
			}
		}

		[Fact]
		public void CalendarPopupsPickTheDate()
		{
			Assert.Equal(0, Play("CalendarScript"));
			Assert.Equal("04/15/2024", Text(EntryApplet + "|SiebCalendar|Start Date"));
		}

		public class ExplorerScript
		{
			private static void LogShown(SiebPageTabsTestObject tabs)
			{
				TestLog.LogInfo("shows " + tabs.GetProperty("ActiveScreen") + "/" + tabs.GetProperty("ActiveView"));
			}

			public void TestMain(object[] args)
			{
				SiebPageTabsTestObject tabs = new SiebPageTabsTestObject(Mapped("SiebPageTabs", "PageTabs"), App());
				new SiebScreenViewsTestObject(Mapped("SiebScreenViews", "ScreenViews"), Accounts()).GoTo("Account Explorer View", "L2");
				LogShown(tabs);
				SiebTreeTestObject tree = new SiebTreeTestObject(Mapped("SiebTree", "Tree"), new SiebAppletTestObject(Mapped("SiebApplet", "Account Tree Applet"), new SiebViewTestObject(Mapped("SiebView", "Account Explorer View"), Accounts())));
				tree.Expand(new List("Accounts->Acme Corp->Contacts"));
				TestLog.LogInfo("Acme Corp expanded " + tree.IsExpanded(new List("Accounts->Acme Corp")));
				// Zero-based indexes 0,0,0,1 reach Accounts → Acme Corp → Contacts → its second
				// child, John Miller. The log label is one-based.
				TestLog.LogInfo("node 1.1.1.2 " + tree.GetTreeItemName(new List(new Subitem[] { new Index(0), new Index(0), new Index(0), new Index(1) })));
				TestLog.LogInfo("tree " + tree.GetReference().GetProxy().GetTestData("tree"));
				new SiebThreadbarTestObject(Mapped("SiebThreadbar", "Threadbar"), App()).GoTo("My Accounts");
				LogShown(tabs);
				tabs.GoTo("Contacts Screen");
				LogShown(tabs);
				tabs.GoTo("Accounts Screen");
				LogShown(tabs);
			}
		}

		[Fact]
		public void GotosShowTheirScreenOrView()
		{
			Assert.Equal(0, Play("ExplorerScript"));
			// One entry per LogShown call, in order: the explorer view after ScreenViews.GoTo,
			// then the list view after the threadbar, then Contacts, then Accounts again.
			Assert.Equal(new[] { "shows Accounts Screen/Account Explorer View", "shows Accounts Screen/Account List View", "shows Contacts Screen/Contact List View", "shows Accounts Screen/Account List View" },
				Array.FindAll(TestLog.GetLines(), line => line.StartsWith("shows ")));
		}

		[Fact]
		public void TreeNodesAreReachedByTextOrIndexPath()
		{
			Assert.Equal(0, Play("ExplorerScript"));
			Assert.Contains("Acme Corp expanded True", TestLog.GetLines());
			Assert.Contains("node 1.1.1.2 John Miller", TestLog.GetLines());
			Assert.Contains("tree {Accounts{Acme Corp{Contacts{Jane Smith, John Miller}, Opportunities}, Brown Logistics}}", TestLog.GetLines());
		}

		public class DataScript
		{
			public void TestMain(object[] args)
			{
				SiebAppletTestObject entry = Applet("Account Entry Applet");
				new SiebTextAreaTestObject(Mapped("SiebTextArea", "Description"), entry).PerformTest(new VerificationPoint("description", "Text", new TestDataText("Key customer since 2019.")));
				new SiebRichTextTestObject(Mapped("SiebRichText", "Comments"), entry).PerformTest(new VerificationPoint("comments", "Text", new TestDataText("Renewal due in March")));
				SiebListTestObject list = AccountsList();
				list.AscendSort("Name"); // as at first, whatever other scripts did
				list.SelectRow(0, "");
				TestLog.LogInfo("table " + list.GetReference().GetProxy().GetTestData("table"));
				// Ctrl adds row 2 to the selection of row 0, so the selected text holds Acme Corp
				// and Cole Media.
				list.SelectRow(2, "Ctrl");
				TestLog.LogInfo("selected " + list.GetReference().GetProxy().GetTestData("selected text"));
				TestLog.LogInfo("texts " + entry.GetClassCount("SiebText") + ", Description " + entry.IsControlExists("Description") + ", Email column " + list.IsColumnExists("Email"));
				TestLog.LogInfo("revenue of row 1 " + list.GetCellText("Revenue", 1));
				// Throws SiebelInvalidODSException, which ends the script. Together with the
				// failed comments check, Play returns 1.
				new SiebTextTestObject(Mapped("SiebText", "Email"), entry).SetText("x"); // the applet has no Email
			}
		}

		[Fact]
		public void VerificationPointsCompareTheApplicationsData()
		{
			Assert.Equal(1, Play("DataScript"));
			Assert.Contains("VP description passed: expected \"Key customer since 2019.\", actual \"Key customer since 2019.\"", TestLog.GetLines());
			// The rich text's actual value keeps its markup, so it differs from the plain expected
			// text.
			Assert.Contains("VP comments FAILED: expected \"Renewal due in March\", actual \"<b>Renewal</b> due in March\"", TestLog.GetLines());
			Assert.Contains("table [Name, Type, Active, Revenue, Start Date | Acme Corp, Customer, Y, 150000, 03/01/2024 | Brown Logistics, Partner, Y, 82000, 11/15/2023 | Cole Media, Customer, N, 12500, 07/04/2022]", TestLog.GetLines());
			Assert.Contains("selected [Name, Type, Active, Revenue, Start Date | Acme Corp, Customer, Y, 150000, 03/01/2024 | Cole Media, Customer, N, 12500, 07/04/2022]", TestLog.GetLines());
		}

		[Fact]
		public void GettersAnswerFromTheApplication()
		{
			// The exit code is not checked. The log lines written before the script failed are
			// what matter here.
			Play("DataScript");
			Assert.Contains("texts 2, Description True, Email column False", TestLog.GetLines());
			Assert.Contains("revenue of row 1 82000", TestLog.GetLines());
		}

		[Fact]
		public void ChildrenAndDescendantsAreFoundByNameUINameOrClass()
		{
			Play("DataScript");
			SiebAppletTestObject entry = Applet("Account Entry Applet");
			SiebViewTestObject view = AccountListView();
			Assert.IsType<SiebPicklistTestObject>(entry.GetChildOfName("Type"));
			Assert.Equal("PDQ", view.GetChildOfUIName("Saved Queries").GetProperty("RepositoryName"));
			Assert.Equal(2, entry.GetChildrenOfType("SiebText").Length);
			Assert.Equal(2, view.GetDescendantsOfName("Name").Length);
			Assert.Equal(3, view.GetDescendantsOfType("SiebButton").Length);
			Assert.Equal("Main Toolbar", App().Toolbars["HIMain"].GetProperty("UIName"));
			Assert.Equal("PageTabs", App().TabPage.GetProperty("RepositoryName"));
		}

		[Fact]
		public void MappedObjectsAreFoundByTheirPath()
		{
			Play("DataScript");
			FindResult found = Domain().Find(MappedPath(EntryApplet + "|SiebTextArea|Description"));
			Assert.Equal(FindResult.FOUND, found.GetCode());
			Assert.Equal("Key customer since 2019.", found.GetMatches()[0].GetProperty("Text"));
			// This failure comes from the SetText on the missing Email control at the end of
			// DataScript.
			Assert.Contains(TestLog.GetLines(), line => line.StartsWith("script failed: " + typeof(SiebelInvalidODSException).FullName + ":"));
			// Application followed by a screen whose repository name is a regular expression.
			// Domain.Find reports CAN_NOT_FIND for this pattern.
			IMappedTestObject[] pattern = { MappedPath("")[0], new SpyMappedTestObject("screen", new Hashtable { { "ClassName", "SiebScreen" }, { "RepositoryName", new RegularExpression("Acc.*") } }) };
			Assert.Equal(FindResult.CAN_NOT_FIND, Domain().Find(pattern).GetCode());
		}

		[Fact]
		public void ProxiesKnowTheirPlaceAndRecognitionProperties()
		{
			Play("DataScript");
			ProxyTestObject list = Domain().Find(MappedPath(ListPath)).GetMatches()[0];
			Assert.Equal("Account List Applet", list.GetParent().GetProperty("RepositoryName"));
			Assert.IsType<SiebApplicationProxy>(list.GetTopParent());
			Hashtable recognition = list.GetRecognitionProperties();
			Assert.Equal(new object[] { "SiebList", "List", "Accounts" }, new[] { recognition["ClassName"], recognition["RepositoryName"], recognition["UIName"] });
			// RepositoryName weighs 100 and UIName 50 in recognition.
			Assert.Equal(100, list.GetRecognitionPropertyWeight("RepositoryName"));
			Assert.Equal(50, list.GetRecognitionPropertyWeight("UIName"));
		}

		[Fact]
		public void MouseActionsAtCoordinatesAreNotSupported()
		{
			Play("DataScript");
			IGraphical list = (IGraphical)Domain().Find(MappedPath(ListPath)).GetMatches()[0];
			// Coordinate-based mouse actions throw UnsupportedMethodException, including a Click
			// invoked with a Point signature.
			Assert.Throws<UnsupportedMethodException>(() => list.Drag(new Point(1, 1), new Point(5, 5)));
			Assert.Throws<UnsupportedMethodException>(() => list.Hover());
			Assert.Throws<UnsupportedMethodException>(() => AccountsList().Invoke("Click", "(L.Point;)", new object[] { new Point(1, 1) }));
		}

		[Fact]
		public void UserActionsAreRecordedAsScriptSteps()
		{
			// Each input line is "object path | action | arguments". A NewRecord Click becomes
			// NewRecord.PerformAction(), the HIMain click keeps its argument, and Expand "1.1"
			// becomes atPath("Accounts->Acme Corp").
			Assert.Equal(new[] { "Name.SetText(\"Acme Holdings\");", "NewRecord.PerformAction();", "HIMain.PerformAction(\"DeleteRecord\");", "ScreenViews.GoTo(\"Account Explorer View\", \"L2\");",
				"Tree.Expand(atPath(\"Accounts->Acme Corp\"));", "PageTabs.GoTo(\"Contacts Screen\");" }, Record("Accounts Screen/Account List View/Account Entry Applet/Name | SetText | Acme Holdings\n"
				+ "Accounts Screen/Account List View/Account List Applet/NewRecord | Click\nHIMain | Click | DeleteRecord\n"
				+ "Accounts Screen/ScreenViews | Goto | Account Explorer View | L2\nAccounts Screen/Account Explorer View/Account Tree Applet/Tree | Expand | 1.1\n"
				+ "PageTabs | Goto | Contacts Screen\n"));
		}

		/// <summary>
		/// The steps that ft -record prints for the user's actions, in a process of its own, whose
		/// browser is the first.
		/// </summary>
		private static string[] Record(string actions)
		{
			// ft.exe is started through mono with -record and the browser as its application.
			string ft = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ft.exe");
			Process recorder = Process.Start(new ProcessStartInfo("mono", "\"" + ft + "\" -record -app \"" + IE + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
			recorder.StandardInput.Write(actions);
			// Closing stdin gives the recorder the end of its input.
			recorder.StandardInput.Close();
			// Stdout is read asynchronously before the wait, so a full output pipe cannot block
			// the recorder while this method waits for it to exit.
			System.Threading.Tasks.Task<string> recorded = recorder.StandardOutput.ReadToEndAsync();
			// After 60 s the recorder is killed. Result then waits until the output read
			// completes.
			if (!recorder.WaitForExit(60000))
				recorder.Kill();
			// CRLF is normalized and trailing newlines are trimmed, so the split yields exactly
			// one entry per printed step.
			return recorded.Result.Replace("\r", "").TrimEnd('\n').Split('\n');
		}

		public class ControlsScript
		{
			public void TestMain(object[] args)
			{
				SiebAppletTestObject entry = Applet("Account Entry Applet");
				// TheTabKeyMovesToTheNextControl expects Parent Account to be active afterwards.
				new SiebTextTestObject(Mapped("SiebText", "Name"), entry).ProcessKey("TabKey");
				// SiebLabel has no test object class of its own, so the generic SiebTestObject
				// reads it.
				TestLog.LogInfo("status " + new SiebTestObject(Mapped("SiebLabel", "Status"), entry).GetProperty("Text"));
				AccountsList().ActivateRow(0);
				// Makes AlphaTabs the active control of the list applet.
				new SiebAlphaTabsTestObject(Mapped("SiebAlphaTabs", "AlphaTabs"), Applet("Account List Applet")).PerformAction();
			}
		}

		[Fact]
		public void TheTabKeyMovesToTheNextControl()
		{
			Assert.Equal(0, Play("ControlsScript"));
			Assert.Equal("Parent Account", State(EntryApplet, "GetActiveControlName", null));
		}

		[Fact]
		public void ObjectsOfAnUnlistedClassAreFoundAndRead()
		{
			Assert.Equal(0, Play("ControlsScript"));
			Assert.Contains("status Key account", TestLog.GetLines());
		}

		[Fact]
		public void AlphaTabsTakeAClick()
		{
			Assert.Equal(0, Play("ControlsScript"));
			Assert.Equal("AlphaTabs", State(ListApplet, "GetActiveControlName", null));
		}

		public class AlphaTabsScript
		{
			public void TestMain(object[] args)
			{
				SiebAlphaTabsTestObject AlphaTabs = new SiebAlphaTabsTestObject(Mapped("SiebAlphaTabs", "AlphaTabs"), Applet("Account List Applet"));
				// Index 3 leaves "C" as the active item. SelectLetter then leaves "B".
				AlphaTabs.SelectIndex(3, false, 0);
				TestLog.LogInfo("alpha tab " + AlphaTabs.GetProperty("ActiveItem"));
				AlphaTabs.SelectLetter("B", false, 0);
			}
		}

		[Fact]
		public void AlphaTabPicksAreRecordedAsStepsThatReplay()
		{
			// The recorder prints ActivateIndex as SelectIndex and GotoIndex as SelectLetter,
			// keeping the arguments.
			Assert.Equal(new[] { "AlphaTabs.SelectIndex(3, false, 0);", "AlphaTabs.SelectLetter(\"B\", false, 0);" },
				Record("Accounts Screen/Account List View/Account List Applet/AlphaTabs | ActivateIndex | 3 | false | 0\nAccounts Screen/Account List View/Account List Applet/AlphaTabs | GotoIndex | B | false | 0\n"));
			Assert.Equal(0, Play("AlphaTabsScript"));
			Assert.Contains("alpha tab C", TestLog.GetLines());
			Assert.Equal("B", State(ListApplet + "|SiebAlphaTabs|AlphaTabs", "GetProperty", "ActiveItem"));
		}

		public class AppletScript
		{
			public void TestMain(object[] args)
			{
				SiebAppletTestObject AccountEntryApplet = Applet("Account Entry Applet"), AccountListApplet = Applet("Account List Applet");
				AccountEntryApplet.SelectTab("Finance", "Finance", false, 0);
				TestLog.LogInfo("applet tab " + AccountEntryApplet.GetProperty("ActiveTab"));
				// Index 0 selects the General tab, which is checked after playback.
				AccountEntryApplet.SelectTabIndex(0, false, 0);
				// Ctrl+N activates a new row whose Name cell is empty. Ctrl+D then deletes it.
				AccountListApplet.ProcessKeyboardAccelerator("Ctrl+N");
				TestLog.LogInfo("new row [" + AccountsList().GetCellText("Name", (int)AccountsList().GetProperty("ActiveRow")) + "]");
				AccountListApplet.ProcessKeyboardAccelerator("Ctrl+D");
			}
		}

		[Fact]
		public void AppletTabsAndAcceleratorsAreRecordedAsStepsThatReplay()
		{
			Assert.Equal(new[] { "AccountEntryApplet.SelectTab(\"Finance\", \"Finance\", false, 0);", "AccountEntryApplet.SelectTabIndex(0, false, 0);",
				"AccountListApplet.ProcessKeyboardAccelerator(\"Ctrl+N\");", "AccountListApplet.ProcessKeyboardAccelerator(\"Ctrl+D\");" }, Record("Accounts Screen/Account List View/Account Entry Applet | ActivateTab | Finance | Finance | false | 0\nAccounts Screen/Account List View/Account Entry Applet | ActivateTabIndex | 0 | false | 0\n"
				+ "Accounts Screen/Account List View/Account List Applet | ProcessKeyboardAccelerator | Ctrl+N\nAccounts Screen/Account List View/Account List Applet | ProcessKeyboardAccelerator | Ctrl+D\n"));
			Assert.Equal(0, Play("AppletScript"));
			Assert.Contains("applet tab Finance", TestLog.GetLines());
			Assert.Contains("new row []", TestLog.GetLines());
			Assert.Equal("General", State(EntryApplet, "GetProperty", "ActiveTab"));
		}

		[Fact]
		public void RecordedObjectsArePrintedAsIdentifiersThatNoOtherObjectTakes()
		{
			// Spaces are dropped (ParentAccount). The list's Name is a different object from the
			// applet's Name, so it gets Name2. The applet's Name keeps "Name" when it recurs.
			Assert.Equal(new[] { "ParentAccount.SetText(\"Brown Logistics\");", "Name.SetText(\"Acme Holdings\");", "Name2.SetText(\"Brown Freight\");", "Name.SetText(\"Acme Group\");" },
				Record("Accounts Screen/Account List View/Account Entry Applet/Parent Account | SetText | Brown Logistics\n"
				+ "Accounts Screen/Account List View/Account Entry Applet/Name | SetText | Acme Holdings\nAccounts Screen/Account List View/Account List Applet/List/Name | SetText | Brown Freight\n"
				+ "Accounts Screen/Account List View/Account Entry Applet/Name | SetText | Acme Group\n"));
		}

		[Fact]
		public void TheApplicationNameIsKeptInTheSettings()
		{
			RegistryKey settings = Registry.CurrentUser.CreateSubKey(FtInstallOptions.GetPelmevanRegistryKey());
			// The value in the settings is saved before the test and put back in the finally
			// block.
			object saved = settings.GetValue("DefaultSiebelApplicationName");
			try
			{
				settings.DeleteValue("DefaultSiebelApplicationName", false);
				// With no stored name and no RepositoryName, the ODS gets "Siebel Universal
				// Agent".
				Assert.Equal("<Obj ClassName=\"SiebApplication\" RepositoryName=\"Siebel Universal Agent\"/>", SiebelInfoProviderHelper.GetSiebelApplicationName("<Obj ClassName=\"SiebApplication\"/>"));
				// Only the side effect matters: a named application is stored as the default.
				SiebelInfoProviderHelper.GetSiebelApplicationName("<Obj ClassName=\"SiebApplication\" RepositoryName=\"Siebel Sales\"/>");
				Assert.Equal("Siebel Sales", PELMEVANConfig.GetStringValue("DefaultSiebelApplicationName", null));
				// An empty RepositoryName is filled from the stored default.
				Assert.Equal("<Obj ClassName=\"SiebApplication\" RepositoryName=\"Siebel Sales\"/>", SiebelInfoProviderHelper.GetSiebelApplicationName("<Obj ClassName=\"SiebApplication\" RepositoryName=\"\"/>"));
			}
			finally
			{
				settings.DeleteValue("DefaultSiebelApplicationName", false);
				if (saved != null)
					settings.SetValue("DefaultSiebelApplicationName", saved);
			}
		}

		[Fact]
		public void OdsPathsAreTakenApartAndBuilt()
		{
			SiebelWrapperObject name = SiebelWrapperObject.Get(Ods(EntryApplet + "|SiebText|Name"), Rectangle.Empty);
			Assert.Equal(new[] { "SiebText", "Name" }, new[] { name.ClassName, name.RepositoryName });
			SiebelWrapperObject applet = SiebelWrapperObject.GetParent(name);
			Assert.Equal(new[] { "SiebApplet", "Account Entry Applet" }, new[] { applet.ClassName, applet.RepositoryName });
			// The wrapper writes childless elements as " />", so that form is expanded before
			// comparing with Ods output.
			Assert.Equal(Ods(EntryApplet), applet.ODS.Replace(" />", "></Obj>"));
			Assert.Equal(name.ODS, SiebelWrapperObject.AppendChild(applet, "SiebText", "Name").ODS.Replace(" />", "></Obj>"));
			// The pair holds the object's class name and the repository name of its applet.
			CasPair pair = SiebelWrapperObject.GetCasPair(name.ODS);
			Assert.Equal(new[] { "SiebText", "Account Entry Applet" }, new[] { pair.class_name, pair.applet_id });
		}

		[Fact]
		public void CasErrorsBecomeSiebelExceptions()
		{
			Play("DataScript");
			SiebelObjectProxy application = (SiebelObjectProxy)Proxy("");
			// Each kind of CAS error maps to its own exception: unknown method, bad arguments, an
			// ODS naming no existing view, and a method that fails to execute.
			Assert.Throws<SiebelInvalidMethodException>(() => application.Submit("NoSuchMethod"));
			Assert.Throws<SiebelInvalidArgumentsException>(() => application.Submit("SetTimeOut", -5));
			Assert.Throws<SiebelInvalidODSException>(() => ((SiebelObjectProxy)Proxy("SiebScreen|Accounts Screen|SiebView|Account Detail View")).Submit("GetChildren"));
			Assert.Throws<SiebelMethodExecutionFailureException>(() => ((SiebelObjectProxy)Proxy(EntryApplet + "|SiebButton|Save")).Submit("Click"));
		}

		[Fact]
		public void ClassesWithoutAProxyOfTheirOwnGetTheSiebelObjectProxy()
		{
			Play("DataScript");
			Assert.IsType<SiebListProxy>(Proxy(ListPath));
			// IsType checks the exact type, so SiebGadget must get the base proxy and not a
			// subclass.
			Assert.IsType<SiebelObjectProxy>(Proxy(AccountList + "|SiebGadget|Gadget"));
		}
	}
}
