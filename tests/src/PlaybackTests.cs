/*
 * Runs the nested script classes through Program.Playback on this test assembly and checks the
 * exit code and the lines written to TestLog. Each fact plays one nested class by its CLR
 * nested-type name. The exit code is 0 on success and 1 when a verification point fails or the
 * script throws. Mapped builds every test object with only an ".id" recognition property. Test
 * parallelization is turned off for the assembly, because the playbacks share the static TestLog
 * and the static OptionManager settings.
 */
using System.Collections;
using System.Diagnostics;
using Rational.Test.Ft;
using Rational.Test.Ft.Object.Interfaces.Dojo;
using Rational.Test.Ft.Object.Interfaces.Flex;
using Rational.Test.Ft.Object.Interfaces.GenericHtmlSubDomain;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Start;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Com.Rational.Test.Ft.Object.Interfaces.SapWebPortal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Scripts played back by ft against the stand-in browser page (stubs/Html/page.txt).
	/// </summary>
	public class PlaybackTests
	{
		/// <summary>
		/// The id is both the object's name and the value of its ".id" property, which is what
		/// playback matches against the page.
		/// </summary>
		private static SpyMappedTestObject Mapped(string id)
		{
			return new SpyMappedTestObject(id, new Hashtable { { ".id", id } });
		}

		private static int Play(string scriptClass)
		{
			// The "+" is the CLR separator for nested types, so "DojoScript" becomes
			// "Tests.PlaybackTests+DojoScript". The application argument is null and there are no
			// script arguments.
			return Program.Playback(typeof(PlaybackTests).Assembly.Location, "Tests.PlaybackTests+" + scriptClass, null, new string[0]);
		}

		public class DojoScript
		{
			public void TestMain(object[] args)
			{
				new DojoMenuTestObject(Mapped("mainMenu")).Click(MouseModifiers.Left(), new Text("File->Open"));
				new DojoTreeTestObject(Mapped("fruitTree")).nClick(3, new Index(2));
			}
		}

		[Fact]
		public void DojoCallsReachTheStandIn()
		{
			Assert.Equal(0, Play("DojoScript"));
			Assert.Contains("mainMenu received Click (L.MouseMods;L.script.Subitem;) [MouseModifiers.Left(), atText(\"File->Open\")]", TestLog.GetLines());
			Assert.Contains("fruitTree received nClick (IL.script.Subitem;) [3, atIndex(2)]", TestLog.GetLines());
		}

		public class FlexScript
		{
			public void TestMain(object[] args)
			{
				FlexContainerTestObject panel = new FlexContainerTestObject(Mapped("panel"));
				panel.mouseScroll(-3);
				// As the test shows, the panel's first automation child is the object logged as
				// okButton.
				panel.getAutomationChildAt(0).click();
				// The test expects the string "keyboard" to reach the object as "2", so open
				// translates its argument before sending it.
				new FlexComboBoxTestObject(Mapped("colors"), panel).open("keyboard");
				FlexTextAreaTestObject notes = new FlexTextAreaTestObject(Mapped("notes"));
				TestLog.LogInfo("selected " + notes.getSelectedText());
				// Searches the panel's descendants for Html-domain objects of the Button class.
				// The test expects exactly one.
				TestLog.LogInfo("Html buttons " + panel.Find(new Anchor(false, new[] { new Property(".domain", "Html"), new Property(".class", "mx.controls.Button") })).Length);
			}
		}

		[Fact]
		public void FlexCallsReachTheStandIn()
		{
			Assert.Equal(0, Play("FlexScript"));
			Assert.Contains("panel received mouseScroll (I) [-3]", TestLog.GetLines());
			Assert.Contains("okButton received click []", TestLog.GetLines());
			Assert.Contains("colors received open (L.String;) [\"2\"]", TestLog.GetLines());
			Assert.Contains("selected world", TestLog.GetLines());
			Assert.Contains("Html buttons 1", TestLog.GetLines());
		}

		public class FlexDelayScript
		{
			public void TestMain(object[] args)
			{
				// The option is in seconds: 0.6 must make the click take at least the 600 ms
				// checked below.
				OptionManager.SetOption("rt.time.delay_before_flex_gui_action", 0.6);
				Stopwatch watch = Stopwatch.StartNew();
				new FlexButtonTestObject(Mapped("okButton")).click();
				TestLog.LogInfo("slept " + (watch.ElapsedMilliseconds >= 600));
				// Reset so that later scripts in this process don't wait before each Flex action.
				OptionManager.SetOption("rt.time.delay_before_flex_gui_action", 0);
			}
		}

		[Fact]
		public void FlexActionsWaitTheFlexDelayOption()
		{
			Assert.Equal(0, Play("FlexDelayScript"));
			Assert.Contains("slept True", TestLog.GetLines());
		}

		public class HtmlAndPortalScript
		{
			public void TestMain(object[] args)
			{
				new GenericTreeTestObject(Mapped("siteTree")).expandAllNodes();
				new GenericDropdownMenuTestObject(Mapped("siteMenu")).Hover(new Text("Products"));
				new SapGridTestObject(Mapped("portalGrid")).verticalNextPage();
				new SapNavigationListTestObject(Mapped("portalNavigation")).click(new Text("Home"));
			}
		}

		[Fact]
		public void GenericHtmlAndPortalCallsReachTheStandIn()
		{
			Assert.Equal(0, Play("HtmlAndPortalScript"));
			Assert.Contains("siteTree received expandAllNodes []", TestLog.GetLines());
			Assert.Contains("siteMenu received Hover (L.script.Subitem;) [atText(\"Products\")]", TestLog.GetLines());
			Assert.Contains("portalGrid received verticalNextPage []", TestLog.GetLines());
			Assert.Contains("portalNavigation received click (L.script.Subitem;) [atText(\"Home\")]", TestLog.GetLines());
		}

		public class VerificationPointScript
		{
			public void TestMain(object[] args)
			{
				FlexTextAreaTestObject notes = new FlexTextAreaTestObject(Mapped("notes"));
				notes.setText("Pears");
				notes.PerformTest(new VerificationPoint("right text", "text", new TestDataText("Pears")));
				// The value is "Pears", so this check fails. The failure is logged and turns the
				// exit code into 1 without throwing.
				notes.PerformTest(new VerificationPoint("wrong text", "text", new TestDataText("Plums")));
			}
		}

		[Fact]
		public void FailedVerificationPointFailsThePlayback()
		{
			Assert.Equal(1, Play("VerificationPointScript"));
			Assert.Contains("VP right text passed: expected \"Pears\", actual \"Pears\"", TestLog.GetLines());
			Assert.Contains("VP wrong text FAILED: expected \"Plums\", actual \"Pears\"", TestLog.GetLines());
		}

		public class NearMatchScript
		{
			public void TestMain(object[] args)
			{
				// Two of the three properties match okButton, but "text" does not. The test
				// expects the click to reach okButton anyway.
				Hashtable properties = new Hashtable { { ".class", "mx.controls.Button" }, { ".id", "okButton" }, { "text", "Cancel" } };
				new FlexButtonTestObject(new SpyMappedTestObject("ok", properties)).click();
			}
		}

		[Fact]
		public void FindToleratesOneDifferentPropertyOfThree()
		{
			Assert.Equal(0, Play("NearMatchScript"));
			Assert.Contains("okButton received click []", TestLog.GetLines());
		}

		public class MissingObjectScript
		{
			public void TestMain(object[] args)
			{
				FlexContainerTestObject panel = new FlexContainerTestObject(Mapped("panel"));
				// No button "notes" exists under the panel, so the find throws
				// ObjectNotFoundException. Playback logs "script failed: …" and returns 1.
				new FlexButtonTestObject(Mapped("notes"), panel).click();
			}
		}

		[Fact]
		public void ScriptThatThrowsFailsThePlayback()
		{
			Assert.Equal(1, Play("MissingObjectScript"));
			Assert.Contains(TestLog.GetLines(), line => line.StartsWith("script failed: Rational.Test.Ft.ObjectNotFoundException"));
		}
	}
}
