/*
 * Drives an SAP GUI calendar control from test scripts. Each member packs its arguments into an
 * object array, builds a matching JVM-style descriptor from type letters and FtApiDefs class
 * names, and passes both to InvokeProxyWithGuiDelay. Results are converted per method. int and
 * bool results are unboxed and throw on null or a mismatched type. Single objects are read with
 * as, which turns a mismatch into null. The FindAll methods fall back to an empty array. Date
 * helpers such as CreateDate and GetDay work on dates as strings, while SetFirstVisibleDate,
 * SetFocusDate and one SetSelectionInterval overload send Date objects instead.
 */
using System;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Interfaces.SAP;
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object.Interfaces.SAP
{
    public class SAPGuiCalendarTestObject : GuiTestObject   
    {
        public SAPGuiCalendarTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }

        public SAPGuiCalendarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }

        public SAPGuiCalendarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }

        public SAPGuiCalendarTestObject(TestObject obj) : base(obj) { }

        public SAPGuiCalendarTestObject(TestObjectReference obj) : base(obj) { }

        public override object Invoke(string method)
        {
        	// This is the same forwarding as the plain TestObject wrappers, but it goes through
        	// InvokeProxyWithGuiDelay like every other call on this control.
        	return InvokeProxyWithGuiDelay("Invoke", "(L" + FtApiDefs.kJString + ";)" , new object[] { method });
        }

        public override object Invoke(string method, string methodSignature, object[] args)
        {
        	// args becomes one element of the outer array so that it matches the single [L…; array
        	// parameter in the descriptor.
        	return InvokeProxyWithGuiDelay("Invoke", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";[L" + FtApiDefs.kJObject + ";)" , new object[] { method, methodSignature, args });
        }

        public void ContextMenu( int CtxMenuId, int CtxMenuCellRow, int CtxMenuCellCol, string DateBegin, string DateEnd )
        {
        	object[] args = new object[] { CtxMenuId, CtxMenuCellRow, CtxMenuCellCol, DateBegin, DateEnd } ;
        	string argSig = "(I" + "I" + "I" + "L" + FtApiDefs.kJString + ";" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("ContextMenu", argSig, args);
        }
        				 
        public string CreateDate( int day, int month, int year )
        {
        	object[] args = new object[] { day, month, year } ;
        	string argSig = "(I" + "I" + "I" + ")";
        	return (InvokeProxyWithGuiDelay("CreateDate", argSig, args) as string);
        }
        				 
        public int GetDay( string date )
        {
        	object[] args = new object[] { date } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	// GetDay, GetMonth, GetWeekNumber, GetYear and IsWeekend all unbox with (int). This
        	// throws if the proxy returns null or a boxed type other than int.
        	return (int) InvokeProxyWithGuiDelay("GetDay", argSig, args);
        }
        				 
        public int GetMonth( string date )
        {
        	object[] args = new object[] { date } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	return (int) InvokeProxyWithGuiDelay("GetMonth", argSig, args);
        }
        				 
        public string GetWeekday( string date )
        {
        	object[] args = new object[] { date } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	return (InvokeProxyWithGuiDelay("GetWeekday", argSig, args) as string);
        }

        public int GetWeekNumber( string date )
        {
        	object[] args = new object[] { date } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	return (int) InvokeProxyWithGuiDelay("GetWeekNumber", argSig, args);
        }

        public int GetYear( string date )
        {
        	object[] args = new object[] { date } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	return (int) InvokeProxyWithGuiDelay("GetYear", argSig, args);
        }
        				 
        public int IsWeekend( string date )
        {
        	object[] args = new object[] { date } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	// IsWeekend passes on the raw int that the proxy returns rather than converting it to
        	// a bool.
        	return (int) InvokeProxyWithGuiDelay("IsWeekend", argSig, args);
        }
        				 
        public void SelectMonth( int month, int year )
        {
        	object[] args = new object[] { month, year } ;
        	// The descriptor is (II), for month and then year. SelectWeek below uses the same
        	// shape with the week number first.
        	string argSig = "(I" + "I" + ")";
        	InvokeProxyWithGuiDelay("SelectMonth", argSig, args);
        }
        				 
        public void SelectRange( string from, string to )
        {
        	object[] args = new object[] { from, to } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("SelectRange", argSig, args);
        }
        				 
        public void SelectWeek( int week, int year )
        {
        	object[] args = new object[] { week, year } ;
        	string argSig = "(I" + "I" + ")";
        	InvokeProxyWithGuiDelay("SelectWeek", argSig, args);
        }
        				 
        public void SetFirstVisibleDate( Date date )
        {
        	// This call takes a Date object, so the descriptor names the kJDate class rather than
        	// the string class that SetDate uses.
        	InvokeProxyWithGuiDelay("SetFirstVisibleDate", "(L" + FtApiDefs.kJDate + ";)" , new object[] { date }  );
        }
        							 
        public void SetFocusDate( Date date )
        {
        	InvokeProxyWithGuiDelay("SetFocusDate", "(L" + FtApiDefs.kJDate + ";)" , new object[] { date }  );
        }
        							 
        public void SetDate( string date )
        {
        	InvokeProxyWithGuiDelay("SetDate", "(L" + FtApiDefs.kJString + ";)" , new object[] { date }  );
        }
        							 
        public void SetSelectionInterval( Date start, Date end )
        {
        	object[] args = new object[] { start, end } ;
        	// This overload sends two Date parameters. The string overload below carries the whole
        	// interval in one string instead.
        	string argSig = "(L" + FtApiDefs.kJDate + ";" + "L" + FtApiDefs.kJDate + ";" + ")";
        	InvokeProxyWithGuiDelay("SetSelectionInterval", argSig, args);
        }
        				 
        public void SetSelectionInterval( string selectionInterval )
        {
        	InvokeProxyWithGuiDelay("SetSelectionInterval", "(L" + FtApiDefs.kJString + ";)" , new object[] { selectionInterval }  );
        }
        							 
        public string GetToday()
        {
        	// With no arguments, the overload without a descriptor is used. A non-string result
        	// becomes null.
        	return (InvokeProxyWithGuiDelay("GetToday") as string);
        }
        
        public void SelectContextMenuItem( string functionCode )
        {
        	object[] args = new object[] { functionCode } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("SelectContextMenuItem", argSig, args);
        }

        public void SelectContextMenuItemByText( string text )
        {
        	InvokeProxyWithGuiDelay("SelectContextMenuItemByText", "(L" + FtApiDefs.kJString + ";)" , new object[] { text }  );
        }
        							
        public void SelectContextMenuByPosition( string positionDesc )
        {
        	// The remote method is named SelectContextMenuItemByPosition, although the C# member
        	// omits "Item". Scripts call the C# name.
        	InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L" + FtApiDefs.kJString + ";)" , new object[] { positionDesc }  );
        }
        							
        public TestObject FindByName( string name, string type )
        {
        	return (InvokeProxyWithGuiDelay("FindByName", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";)" , new object[] { name, type }) as TestObject);
        }
        				 
        public TestObject FindById( string id, bool raiseEx )
        {
        	// Unlike the application and connection wrappers, this passes raiseEx through to the Z
        	// slot instead of fixing it to false.
        	return (InvokeProxyWithGuiDelay("FindById", "(L" + FtApiDefs.kJString + ";Z)" , new object[] { id, raiseEx }) as TestObject);
        }
        				 
        public TestObject FindByNameEx( string name, long type )
        {
        	// The long type is sent in the J slot, which is the 64-bit entry in the descriptor.
        	return (InvokeProxyWithGuiDelay("FindByNameEx", "(L" + FtApiDefs.kJString + ";J)" , new object[] { name, type }) as TestObject);
        }
        				 
        public TestObject[] FindAllByName( string name, string type )
        {
        	// Starting from an empty array means that a null or any other non-array result yields
        	// zero elements rather than null or a cast error.
        	TestObject[] ret = new TestObject[0];
        	object obj = InvokeProxyWithGuiDelay("FindAllByName", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";)" , new object[] { name, type }) ;
        	if (obj is TestObject[])
        	{
        		ret =  (TestObject[]) obj ;
        	}
        	return ret;
        }

        public TestObject[] FindAllByNameEx( string name, long type )
        {
        	TestObject[] ret = new TestObject[0];
        	object obj = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L" + FtApiDefs.kJString + ";J)" , new object[] { name, type }) ;
        	// This uses the same fallback as FindAllByName: only a TestObject[] result replaces
        	// the empty array.
        	if (obj is TestObject[])
        	{
        		ret =  (TestObject[]) obj ;
        	}
        	return ret;
        }

        public virtual void SetFocus()
        {
        	InvokeProxyWithGuiDelay("SetFocus");
        }
        
        public TestObject[] DumpState( string innerObject )
        {
        	// Unlike the FindAll methods, this is a hard cast: null passes through as a null
        	// array, and any other non-TestObject[] result throws.
        	return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L" + FtApiDefs.kJString + ";)" , new object[] { innerObject });
        }
        				 
        public bool Visualize( bool on, string innerObject )
        {
        	// The descriptor lists Z and then a string entry, in the same order as on and
        	// innerObject. The result is unboxed, so a null result throws.
        	return (bool) InvokeProxyWithGuiDelay("Visualize", "(Z" + "L" + FtApiDefs.kJString + ";)" , new object[] { on, innerObject });
        }
    }
}
