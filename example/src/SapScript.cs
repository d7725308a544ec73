/*
 * Fills a booking form and checks it. The window object is found by connection number, session
 * number and Id, and each child is found by its Id and built with that window as its parent. The
 * script sets a text field, a check box and a tab, edits a grid cell and sends a virtual key. It
 * then verifies the name and the check box state, and logs one grid cell.
 */
using System.Collections;
using Rational.Test.Ft.Object.Interfaces.SAP;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Example
{
	/// <summary>
	/// Books a flight in the SAP GUI of the stand-in (stubs/SAPScripting): the objects are found by
	/// their SAP Id below the main window of connection 0, session 0.
	/// </summary>
	public class SapScript
	{
		public void TestMain(object[] args)
		{
			SAPTopLevelTestObject window = new SAPTopLevelTestObject(new SpyMappedTestObject("flightBookings", new Hashtable { { ".connectionNumber", 0 }, { ".sessionNumber", 0 }, { "Id", "/wnd[0]" } }));
			SAPGuiTextTestObject name = new SAPGuiTextTestObject(new SpyMappedTestObject("name", new Hashtable { { "Id", "/usr/txtNAME" } }), window);
			SAPGuiToggleTestObject vip = new SAPGuiToggleTestObject(new SpyMappedTestObject("vip", new Hashtable { { "Id", "/usr/chkVIP" } }), window);
			SAPGuiTabTestObject arrival = new SAPGuiTabTestObject(new SpyMappedTestObject("arrival", new Hashtable { { "Id", "/usr/tabsROUTE/tabpARR" } }), window);
			SAPGuiCtrlGridViewTestObject bookings = new SAPGuiCtrlGridViewTestObject(new SpyMappedTestObject("bookings", new Hashtable { { "Id", "/usr/cntlBOOKINGS/shellcont/shell" } }), window);

			name.SetText("Smith");
			vip.SetSelected(true);
			arrival.Select();
			// Rows count from zero, so row 1 is the booking that the log calls booking 2, and the
			// column is named by its key.
			bookings.ModifyCell(1, "CUSTOMER", "Brown");
			window.SendVKey(0);

			name.PerformTest(new VerificationPoint("name", "text", new TestDataText("Smith")));
			TestData selected = new TestData();
			selected.SetData(State.Selected());
			vip.PerformTest(new VerificationPoint("vip", "state", selected));
			// The cell is read back and logged, not verified, so an unexpected value does not
			// count as a failed verification point.
			TestLog.LogInfo("booking 2 is for " + bookings.GetCellValue(1, "CUSTOMER"));
		}
	}
}
