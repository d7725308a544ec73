/*
 * Wraps a grid control on the remote side and forwards every action and query to it. Each method
 * puts its arguments into an object array and builds a type descriptor from FtApiDefs constants.
 * It passes both, with the remote method name, to InvokeProxyWithGuiDelay inherited from
 * GuiTestObject. Replies are converted in one of three ways: hard casts and unboxing throw on a
 * mismatched type, "as" yields null, and the FindAll methods fall back to an empty array. The
 * no-argument CurrentCell methods carry no coordinates, so the cell they act on is held on the
 * remote side, and the SetCurrentCell methods send it there.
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
    /// <summary>
    /// Grid view wrapper. Every action and query waits for the user interface to settle through
    /// InvokeProxyWithGuiDelay. Rows are passed as ints; columns are passed as string identifiers,
    /// not positions.
    /// </summary>
    public class SAPGuiCtrlGridViewTestObject : GuiTestObject   
    {
        /// <summary>
        /// Each constructor only forwards to GuiTestObject. The class declares no fields, so any
        /// state it relies on lives in the base class or in the remote control.
        /// </summary>
        public SAPGuiCtrlGridViewTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }

        public SAPGuiCtrlGridViewTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }

        public SAPGuiCtrlGridViewTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }

        public SAPGuiCtrlGridViewTestObject(TestObjectReference obj) : base(obj) { }

        public SAPGuiCtrlGridViewTestObject(TestObject obj) : base(obj) { }

        /// <summary>
        /// The method name travels as data to the remote "Invoke" method. The descriptor describes
        /// Invoke's own single string parameter, not the target method's parameters.
        /// </summary>
        public override object Invoke(string method)
        {
        	return InvokeProxyWithGuiDelay("Invoke", "(L" + FtApiDefs.kJString + ";)" , new object[] { method });
        }

        /// <summary>
        /// The caller's methodSignature is sent as a plain string argument, while the fixed
        /// descriptor describes Invoke's three parameters: string, string, object array. The args
        /// array must stay one element of the outer array to match "[L...;".
        /// </summary>
        public override object Invoke(string method, string methodSignature, object[] args)
        {
        	return InvokeProxyWithGuiDelay("Invoke", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";[L" + FtApiDefs.kJObject + ";)" , new object[] { method, methodSignature, args });
        }

        public virtual void SetCurrentCellRow( int row )
        {
        	// "(I)" is written literally here, whereas most methods build the descriptor by
        	// concatenation. Both forms produce the same text.
        	InvokeProxyWithGuiDelay("SetCurrentCellRow", "(I)" , new object[] { row }  );
        }
        							
        /// <summary>
        /// Row and column are set by two separate remote calls here and in SetCurrentCellRow,
        /// whereas SetCurrentCell sends both in one call.
        /// </summary>
        public virtual void SetCurrentCellColumn( string column )
        {
        	InvokeProxyWithGuiDelay("SetCurrentCellColumn", "(L" + FtApiDefs.kJString + ";)" , new object[] { column }  );
        }
        							
        public virtual void SetSelectedRows( string rows )
        {
        	// Rows are passed as one string, in whatever format the remote side parses, so no
        	// validation happens here.
        	InvokeProxyWithGuiDelay("SetSelectedRows", "(L" + FtApiDefs.kJString + ";)" , new object[] { rows }  );
        }
        							
        /// <summary>
        /// Rows are ints but the matching column method takes a string identifier, as every column
        /// parameter in this class does.
        /// </summary>
        public virtual void SetFirstVisibleRow( int row )
        {
        	InvokeProxyWithGuiDelay("SetFirstVisibleRow", "(I)" , new object[] { row }  );
        }
        							
        public virtual void SetFirstVisibleColumn( string column )
        {
        	InvokeProxyWithGuiDelay("SetFirstVisibleColumn", "(L" + FtApiDefs.kJString + ";)" , new object[] { column }  );
        }
        							
        /// <summary>
        /// Methods without arguments use the name-only overload, so no descriptor is built.
        /// </summary>
        public virtual void ClearSelection()
        {
        	InvokeProxyWithGuiDelay("ClearSelection");
        }
        
        /// <summary>
        /// Needs no coordinates; DoubleClick(row, column) targets a given cell instead.
        /// </summary>
        public virtual void DoubleClickCurrentCell()
        {
        	InvokeProxyWithGuiDelay("DoubleClickCurrentCell");
        }
        
        public virtual void DoubleClick( int row, string column )
        {
        	// For example, row 2 and column "MATNR" give args { 2, "MATNR" } and the descriptor
        	// "(IL" + kJString + ";)".
        	object[] args = new object[] { row, column } ;
        	// Every (row, column) method uses the descriptor "(IL<string>;)". The int must come
        	// before the string in both the array and the descriptor.
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("DoubleClick", argSig, args);
        }
        				 
        public virtual void SetCurrentCell( int row, string column )
        {
        	// Same shape and descriptor as DoubleClick; only the remote method name differs.
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("SetCurrentCell", argSig, args);
        }
        				 
        /// <summary>
        /// The order is reversed compared with the (row, column) methods: the string comes first,
        /// then the int. Copying the "(IL...;)" pattern here would describe the wrong types for the
        /// values sent.
        /// </summary>
        public virtual void SetColumnWidth( string column, int width )
        {
        	object[] args = new object[] { column, width } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + "I" + ")";
        	InvokeProxyWithGuiDelay("SetColumnWidth", argSig, args);
        }
        				 
        /// <summary>
        /// The toolbar item id is passed through unchanged, with no check here.
        /// </summary>
        public virtual void SelectToolbarMenuItem( string id )
        {
        	object[] args = new object[] { id } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("SelectToolbarMenuItem", argSig, args);
        }
        				 
        /// <summary>
        /// Sends no arguments, so it carries no information about which rows or cells are selected.
        /// </summary>
        public virtual void SelectionChanged()
        {
        	InvokeProxyWithGuiDelay("SelectionChanged");
        }
        
        /// <summary>
        /// Selects one column by its string identifier; DeselectColumn reverses this through a
        /// separate remote method.
        /// </summary>
        public virtual void SelectColumn( string column )
        {
        	object[] args = new object[] { column } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("SelectColumn", argSig, args);
        }
        				 
        public virtual void SelectAll()
        {
        	InvokeProxyWithGuiDelay("SelectAll");
        }
        
        /// <summary>
        /// Like PressButtonCurrentCell, this acts on the remote current cell; PressTotalRow takes
        /// explicit coordinates.
        /// </summary>
        public virtual void PressTotalRowCurrentCell()
        {
        	InvokeProxyWithGuiDelay("PressTotalRowCurrentCell");
        }
        
        public virtual void PressTotalRow( int row, string column )
        {
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("PressTotalRow", argSig, args);
        }
        				 
        /// <summary>
        /// PressToolbarButton and this method have identical arguments and descriptors and differ
        /// only in the remote name.
        /// </summary>
        public virtual void PressToolbarContextButton( string id )
        {
        	object[] args = new object[] { id } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("PressToolbarContextButton", argSig, args);
        }
        				 
        public virtual void PressToolbarButton( string id )
        {
        	object[] args = new object[] { id } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("PressToolbarButton", argSig, args);
        }
        				 
        /// <summary>
        /// The three key-press methods that start here send no arguments and act on whatever the
        /// remote control has focused.
        /// </summary>
        public virtual void PressF4()
        {
        	InvokeProxyWithGuiDelay("PressF4");
        }
        
        public virtual void PressF1()
        {
        	InvokeProxyWithGuiDelay("PressF1");
        }
        
        public virtual void PressEnter()
        {
        	InvokeProxyWithGuiDelay("PressEnter");
        }
        
        public virtual void PressColumnHeader( string column )
        {
        	object[] args = new object[] { column } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("PressColumnHeader", argSig, args);
        }
        				 
        public virtual void PressButtonCurrentCell()
        {
        	InvokeProxyWithGuiDelay("PressButtonCurrentCell");
        }
        
        /// <summary>
        /// Uses the same "(IL&lt;string&gt;;)" descriptor as Click and DoubleClick.
        /// </summary>
        public virtual void PressButton( int row, string column )
        {
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("PressButton", argSig, args);
        }
        				 
        public virtual void MoveRows( int fromRow, int toRow, int destRow )
        {
        	// For example, MoveRows(4, 6, 1) sends { 4, 6, 1 } under "(III)".
        	object[] args = new object[] { fromRow, toRow, destRow } ;
        	string argSig = "(I" + "I" + "I" + ")";
        	// Three ints, in the order fromRow, toRow, destRow. Swapping them still matches the
        	// descriptor, so a wrong order is not caught.
        	InvokeProxyWithGuiDelay("MoveRows", argSig, args);
        }
        				 
        public virtual void ModifyCheckBox( int row, string column, bool check )
        {
        	object[] args = new object[] { row, column, check } ;
        	// For example, row 3, column "NAME" and true give { 3, "NAME", true } with the
        	// descriptor "(IL" + kJString + ";Z)".
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + "Z" + ")";
        	// "Z" carries the check flag after the row and column.
        	InvokeProxyWithGuiDelay("ModifyCheckBox", argSig, args);
        }
        				 
        public virtual void ModifyCell( int row, string column, string val )
        {
        	// Nothing here checks the value against GetCellMaxLength or GetCellChangeable; it goes
        	// to the remote side as given.
        	object[] args = new object[] { row, column, val } ;
        	// Two string descriptors follow the int: the column, then the new cell value.
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("ModifyCell", argSig, args);
        }
        				 
        /// <summary>
        /// The rows string is passed unchanged, as in DuplicateRows and DeleteRows.
        /// </summary>
        public virtual void InsertRows( string rows )
        {
        	object[] args = new object[] { rows } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("InsertRows", argSig, args);
        }
        				 
        public virtual string GetToolbarButtonType( int buttonPos )
        {
        	object[] args = new object[] { buttonPos } ;
        	string argSig = "(I" + ")";
        	// A hard cast: a null reply passes as null, and a non-string reply throws.
        	return (string) InvokeProxyWithGuiDelay("GetToolbarButtonType", argSig, args);
        }
        				 
        public virtual string GetToolbarButtonText( int buttonPos )
        {
        	// The three toolbar-button string getters share the "(I)" descriptor and a hard string
        	// cast, and differ only in the remote name.
        	object[] args = new object[] { buttonPos } ;
        	string argSig = "(I" + ")";
        	return (string) InvokeProxyWithGuiDelay("GetToolbarButtonText", argSig, args);
        }
        				 
        public virtual string GetToolbarButtonId( int buttonPos )
        {
        	object[] args = new object[] { buttonPos } ;
        	string argSig = "(I" + ")";
        	return (string) InvokeProxyWithGuiDelay("GetToolbarButtonId", argSig, args);
        }
        				 
        public virtual bool GetToolbarButtonEnabled( int buttonPos )
        {
        	object[] args = new object[] { buttonPos } ;
        	string argSig = "(I" + ")";
        	// Unboxing to bool throws if the reply is null or not a boxed boolean.
        	return (bool) InvokeProxyWithGuiDelay("GetToolbarButtonEnabled", argSig, args);
        }
        				 
        /// <summary>
        /// Same descriptor and unboxing as GetToolbarButtonEnabled, so a null reply throws here
        /// too.
        /// </summary>
        public virtual bool GetToolbarButtonChecked( int buttonPos )
        {
        	object[] args = new object[] { buttonPos } ;
        	string argSig = "(I" + ")";
        	return (bool) InvokeProxyWithGuiDelay("GetToolbarButtonChecked", argSig, args);
        }
        				 
        public virtual int GetRowTotalLevel( int row )
        {
        	object[] args = new object[] { row } ;
        	string argSig = "(I" + ")";
        	// Unboxing to int throws if the reply is null or not a boxed int.
        	return (int) InvokeProxyWithGuiDelay("GetRowTotalLevel", argSig, args);
        }
        				 
        /// <summary>
        /// Maps a column identifier to its displayed title, the reverse of GetColumnName further
        /// down.
        /// </summary>
        public virtual string GetDisplayedColumnTitle( string column )
        {
        	object[] args = new object[] { column } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	return (string) InvokeProxyWithGuiDelay("GetDisplayedColumnTitle", argSig, args);
        }
        				 
        /// <summary>
        /// A hard string cast: a null reply is returned as null, and a non-string reply throws
        /// InvalidCastException.
        /// </summary>
        public virtual string GetCellValue( int row, string column )
        {
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	return (string) InvokeProxyWithGuiDelay("GetCellValue", argSig, args);
        }
        				 
        /// <summary>
        /// Unboxing to int throws on a null or non-int reply, so there is no "not found" sentinel
        /// on this side.
        /// </summary>
        public virtual int GetColumnPosition( string column )
        {
        	object[] args = new object[] { column } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	return (int) InvokeProxyWithGuiDelay("GetColumnPosition", argSig, args);
        }
        				 
        /// <summary>
        /// Returns the remote type name as a string via a hard cast, so null passes through.
        /// </summary>
        public virtual string GetCellType( int row, string column )
        {
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	return (string) InvokeProxyWithGuiDelay("GetCellType", argSig, args);
        }
        				 
        /// <summary>
        /// Unboxing to bool throws if the reply is null.
        /// </summary>
        public virtual bool GetCellCheckBoxChecked( int row, string column )
        {
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	return (bool) InvokeProxyWithGuiDelay("GetCellCheckBoxChecked", argSig, args);
        }
        				 
        /// <summary>
        /// The int unboxing throws on a null reply.
        /// </summary>
        public virtual int GetCellMaxLength( int row, string column )
        {
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	return (int) InvokeProxyWithGuiDelay("GetCellMaxLength", argSig, args);
        }
        				 
        /// <summary>
        /// The bool unboxing fails the same way as in GetCellCheckBoxChecked.
        /// </summary>
        public virtual bool GetCellChangeable( int row, string column )
        {
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	return (bool) InvokeProxyWithGuiDelay("GetCellChangeable", argSig, args);
        }
        				 
        /// <summary>
        /// Takes the same single-string rows form as InsertRows and DeleteRows.
        /// </summary>
        public virtual void DuplicateRows( string rows )
        {
        	object[] args = new object[] { rows } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("DuplicateRows", argSig, args);
        }
        				 
        public virtual void DeselectColumn( string column )
        {
        	object[] args = new object[] { column } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("DeselectColumn", argSig, args);
        }
        				 
        public virtual void DeleteRows( string rows )
        {
        	object[] args = new object[] { rows } ;
        	string argSig = "(L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("DeleteRows", argSig, args);
        }
        				 
        /// <summary>
        /// Sends only the remote method name, with no argument array.
        /// </summary>
        public virtual void CurrentCellMoved()
        {
        	InvokeProxyWithGuiDelay("CurrentCellMoved");
        }
        
        public virtual void ContextMenu()
        {
        	InvokeProxyWithGuiDelay("ContextMenu");
        }
        
        public virtual void ClickCurrentCell()
        {
        	InvokeProxyWithGuiDelay("ClickCurrentCell");
        }
        
        /// <summary>
        /// Explicit-cell variant of ClickCurrentCell; the row comes before the column in both args
        /// and descriptor.
        /// </summary>
        public virtual void Click( int row, string column )
        {
        	object[] args = new object[] { row, column } ;
        	string argSig = "(I" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("Click", argSig, args);
        }
        				 
        public virtual void ShowContextMenu()
        {
        	InvokeProxyWithGuiDelay("ShowContextMenu");
        }
        
        public virtual void SelectContextMenuItem( string functionCode )
        {
        	// Unlike the two methods that follow, this one is virtual, so subclasses can override
        	// only this variant.
        	InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L" + FtApiDefs.kJString + ";)" , new object[] { functionCode }  );
        }
        							
        /// <summary>
        /// Not virtual, so subclasses cannot override it, unlike SelectContextMenuItem above.
        /// </summary>
        public void SelectContextMenuItemByText( string text )
        {
        	InvokeProxyWithGuiDelay("SelectContextMenuItemByText", "(L" + FtApiDefs.kJString + ";)" , new object[] { text }  );
        }
        							
        public void SelectContextMenuByPosition( string positionDesc )
        {
        	// Sends the remote name "SelectContextMenuItemByPosition", not this method's own name.
        	InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L" + FtApiDefs.kJString + ";)" , new object[] { positionDesc }  );
        }
        							
        /// <summary>
        /// SelectMenuItem and SelectMenuItemByText both send one string and differ only in the
        /// remote method they reach.
        /// </summary>
        public virtual void SelectMenuItem( string id )
        {
        	InvokeProxyWithGuiDelay("SelectMenuItem", "(L" + FtApiDefs.kJString + ";)" , new object[] { id }  );
        }
        							
        public virtual void SelectMenuItemByText( string text )
        {
        	InvokeProxyWithGuiDelay("SelectMenuItemByText", "(L" + FtApiDefs.kJString + ";)" , new object[] { text }  );
        }
        							
        public string GetColumnName( string columnTitle )
        {
        	// Converts a displayed title to a column name. The other column parameters in this
        	// class expect names, not titles.
        	return (string) InvokeProxyWithGuiDelay("GetColumnName", "(L" + FtApiDefs.kJString + ";)" , new object[] { columnTitle } );
        }
        							
        /// <summary>
        /// With "as", both a null reply and a non-TestObject reply come back as null, so callers
        /// must check for null.
        /// </summary>
        public TestObject FindByName( string name, string type )
        {
        	return (InvokeProxyWithGuiDelay("FindByName", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";)" , new object[] { name, type }) as TestObject);
        }
        				 
        public TestObject FindById( string id, bool raiseEx )
        {
        	// raiseEx is passed through as given. With "as", a non-TestObject reply becomes null.
        	return (InvokeProxyWithGuiDelay("FindById", "(L" + FtApiDefs.kJString + ";Z)" , new object[] { id, raiseEx }) as TestObject);
        }
        				 
        public TestObject FindByNameEx( string name, long type )
        {
        	// The long type is boxed as a long, matching "J". An int here would make the boxed
        	// value disagree with the descriptor.
        	return (InvokeProxyWithGuiDelay("FindByNameEx", "(L" + FtApiDefs.kJString + ";J)" , new object[] { name, type }) as TestObject);
        }
        				 
        public TestObject[] FindAllByName( string name, string type )
        {
        	// Defaults to an empty array, so callers never receive null from this method.
        	TestObject[] ret = new TestObject[0];
        	object obj = InvokeProxyWithGuiDelay("FindAllByName", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";)" , new object[] { name, type }) ;
        	// "is" is false for null, so a null reply leaves the empty array in place.
        	if (obj is TestObject[])
        	{
        		ret =  (TestObject[]) obj ;
        	}
        	return ret;
        }

        public TestObject[] FindAllByNameEx( string name, long type )
        {
        	TestObject[] ret = new TestObject[0];
        	// Same as FindAllByName, but "J" sends the type as a 64-bit long rather than a string.
        	object obj = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L" + FtApiDefs.kJString + ";J)" , new object[] { name, type }) ;
        	// Any reply that is not a TestObject array, including a single TestObject, is
        	// discarded in favour of the empty array.
        	if (obj is TestObject[])
        	{
        		ret =  (TestObject[]) obj ;
        	}
        	return ret;
        }

        /// <summary>
        /// Virtual, so a subclass can change how focus is set without touching the other methods.
        /// </summary>
        public virtual void SetFocus()
        {
        	InvokeProxyWithGuiDelay("SetFocus");
        }
        
        public TestObject[] DumpState( string innerObject )
        {
        	// A hard cast to an array, so null passes through, unlike FindAllByName.
        	return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L" + FtApiDefs.kJString + ";)" , new object[] { innerObject }  );
        }
        							
        public bool Visualize( bool on, string innerObject )
        {
        	// Unboxing to bool throws if the reply is null or is not a boxed boolean.
        	return (bool) InvokeProxyWithGuiDelay("Visualize", "(Z" + "L" + FtApiDefs.kJString + ";)" , new object[] { on, innerObject });
        }
        				 
    }
}
