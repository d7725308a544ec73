/*
 * Edits an account through a chain of test objects, each built with its parent: the application, a
 * screen, a view, then the applets and their controls. Each object is found by class name and
 * repository name. The script sets the name, picks a type, activates a list row, verifies the name
 * and logs one list cell.
 */
using System.Collections;
using Rational.Test.Ft.Object.Interfaces.Siebel;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Example
{
	/// <summary>
	/// Edits an account in the Siebel application of the stand-ins (stubs/SiebelCAS and
	/// stubs/IE): the objects are found by their Siebel class and repository name below the
	/// application.
	/// </summary>
	public class SiebelScript
	{
		private static SpyMappedTestObject Mapped(string className, string repositoryName)
		{
			// The repository name is also the test object's own name.
			return new SpyMappedTestObject(repositoryName, new Hashtable { { "ClassName", className }, { "RepositoryName", repositoryName } });
		}

		public void TestMain(object[] args)
		{
			SiebApplicationTestObject application = new SiebApplicationTestObject(Mapped("SiebApplication", "Siebel Universal Agent"));
			SiebScreenTestObject accounts = new SiebScreenTestObject(Mapped("SiebScreen", "Accounts Screen"), application);
			SiebViewTestObject view = new SiebViewTestObject(Mapped("SiebView", "Account List View"), accounts);
			SiebAppletTestObject entry = new SiebAppletTestObject(Mapped("SiebApplet", "Account Entry Applet"), view);
			// The list's applet is created inline and used only as its parent.
			SiebListTestObject list = new SiebListTestObject(Mapped("SiebList", "List"), new SiebAppletTestObject(Mapped("SiebApplet", "Account List Applet"), view));

			SiebTextTestObject name = new SiebTextTestObject(Mapped("SiebText", "Name"), entry);
			name.SetText("Acme Holdings");
			// The picklist object is built only for this one selection.
			new SiebPicklistTestObject(Mapped("SiebPicklist", "Type"), entry).Select("Partner");
			list.ActivateRow(2);

			name.PerformTest(new VerificationPoint("name", "Text", new TestDataText("Acme Holdings")));
			// Rows count from zero, so index 2 is logged as row 3, matching the row activated
			// above.
			TestLog.LogInfo("row 3 is " + list.GetCellText("Name", 2));
		}
	}
}
