/*
 * Drives an APO grid control through Submit. Each public member names one SAP grid member and says
 * whether it is called as a method, read as a property or written as a property. Its arguments are
 * packed into an object array, and any result is cast back to a C# type. The proxy keeps no state
 * of its own, and cell addresses are passed column first, then row. A private helper expands range
 * strings such as "1,3-5" into int arrays.
 */
using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiCtrlAPOGridProxy : SAPGuiComponentProxy
	{
		public const string OBJECT_CLASSNAME = "SAPGuiAPOGridTestObject";
		/// <summary>
		/// GetObjectClassName returns CLASSNAME and GetTestObjectClassName returns
		/// OBJECT_CLASSNAME, so these two strings name the grid on the proxy side and on the
		/// test-object side.
		/// </summary>
		public const string CLASSNAME = "SAPGuiAPOGrid";

		/// datapool types
		protected const string TESTDATA_CONTENTS						= "contents" ;
		/// <summary>
		/// Each description is the readable label for the data-type key declared with it: contents,
		/// selected rows, selected columns and selected cells.
		/// </summary>
		protected const string TESTDATA_CONTENTS_DESCRIPTION			= "Table Contents" ;
		protected const string TESTDATA_SELECTED_ROW					= "selected Rows" ;
		protected const string TESTDATA_SELECTED_COLUMN					= "selected Columns" ;
		protected const string TESTDATA_SELECTED_CELLS					= "selected Cells" ;
		protected const string TESTDATA_SELECTED_ROW_DESCRIPTION		= "Selected Rows" ;
		protected const string TESTDATA_SELECTED_COLUMN_DESCRIPTION		= "Selected Columns" ;
		protected const string TESTDATA_SELECTED_CELLS_DESCRIPTION		= "Selected Cells" ;
		
		/// <summary>Methods</summary>
		public SAPGuiCtrlAPOGridProxy ( SAPTestDomainImplementation domain, IChannel channel, object theTestObject ) : base ( domain, channel, theTestObject )
		{
			// Logged once for each proxy built, which marks in the log when this grid was wrapped.
			Log ( "SAPGuiCtrlAPOGrid Proxy created :" );
		}
		
		public override string GetObjectClassName ()
		{
			return CLASSNAME ;
		}

		public override string GetTestObjectClassName ()
		{
			return OBJECT_CLASSNAME ;
		}
        /// <summary>
        /// Expands a comma-separated list of numbers and "low-high" ranges. For example, "1,3-5"
        /// gives { 1, 3, 4, 5 }. An empty string gives an empty int array.
        /// </summary>
        private Array ConvertRangeToArray( String range )
        {
            ArrayList theList = new System.Collections.ArrayList(  );
            String tempString = range.Clone() as string;
            if(range == null || range.CompareTo("") == 0)
                return theList.ToArray(typeof(int));
            // Each pass takes the text up to the next comma. When no comma is left, the last part
            // is taken and tempString is emptied, which ends the loop.
            while(tempString.CompareTo("") != 0)
            {
                int pos = tempString.IndexOf(",");
                if(pos > -1)
                {
                    String temp = tempString.Substring(0,pos);
                    int ctr = temp.IndexOf("-");
                    if(ctr > -1)
                    {
                        String lowerRange = temp.Substring(0,ctr);
                        String higherRange = temp.Substring(ctr + 1);
                        // A part such as "3-5" adds every number from 3 to 5. If the high end is
                        // below the low end, nothing is added for that part.
                        for(int i = int.Parse(lowerRange);i <= int.Parse(higherRange);i++)
                            theList.Add(i);
                    }
                    else
                        theList.Add(int.Parse(temp));
                    
                }
                else
                {
                    String temp = tempString;
                    int ctr = temp.IndexOf("-");
                    if (ctr > -1)
                    {
                        String lowerRange = temp.Substring(0, ctr);
                        String higherRange = temp.Substring(ctr + 1);
                        for (int i = int.Parse(lowerRange); i <= int.Parse(higherRange); i++)
                            theList.Add(i);
                    }
                    else
                        theList.Add(int.Parse(temp));

                    // Emptying tempString here lets the shared Substring(pos + 1) below run with
                    // pos = -1, which is Substring(0) of the empty string. That yields "" and
                    // stops the loop.
                    tempString = "";
                }
                // On the comma branch this drops the part just handled and its comma. For example,
                // "1,3-5" becomes "3-5".
                tempString = tempString.Substring(pos + 1);
            }
            return theList.ToArray(typeof(int));
        }

        /// <summary>
        /// CancelCut
        /// </summary>
         public virtual void CancelCut()
        {
            // The second argument selects the kind of call ("Method", "GetProperty" or
            // "SetProperty"), and null stands for no arguments.
            Submit("CancelCut", "Method", null);
        }


        /// <summary>
        /// ClearSelection
        /// </summary>
         public virtual void ClearSelection()
        {
            Submit("ClearSelection", "Method", null);
        }


        /// <summary>
        /// Cut
        /// </summary>
         public virtual void Cut()
        {
            Submit("Cut", "Method", null);
        }

        /// <summary>DeselectCell 
		/// </summary>
         public virtual void DeselectCell(int column, int row)
        {
            // Arguments go column first, then row. Every cell-addressed member of this proxy keeps
            // that order.
            object[] Args = new object[]{column, row};
            Submit("DeselectCell", "Method", Args);
        }


        /// <summary>DeselectColumn
		/// </summary>
        public virtual void DeselectColumn(int column)
        {
            object[] Args = new object[]{column};
            Submit("DeselectColumn", "Method", Args);
        }


        /// <summary>DeselectRow
		/// </summary>
        public virtual void DeselectRow(int row)
        {
            object[] Args = new object[]{row};
            Submit("DeselectRow", "Method", Args);
        }


        /// <summary>
        /// DoubleClickCell
        /// </summary>
         public virtual void DoubleClickCell(int column, int row)
        {
            object[] Args = new object[]{column, row};
            Submit("DoubleClickCell", "Method", Args);
        }


        /// <summary>
        /// GetCellChangeable
        /// </summary>
         public virtual bool GetCellChangeable(int column, int row)
        {
            object[] Args = new object[]{column, row};
            // The (bool) cast throws if Submit returns null or a value that is not a boxed bool.
            // The "as string" casts elsewhere turn such results into null instead.
            return (bool) Submit("CellChangeable", "GetProperty", Args);
        }


        /// <summary>
        /// GetCellFormat
        /// </summary>
         public virtual string GetCellFormat(int column, int row)
        {
            object[] Args = new object[]{column, row};
            // "as string" gives null when the submitted read returns something other than a
            // string.
            return Submit("CellFormat", "GetProperty", Args) as string;
        }


        /// <summary>
        /// GetCellTooltip
        /// </summary>
         public virtual string GetCellTooltip(int column, int row)
        {
            object[] Args = new object[]{column, row};
            // The tooltip is fetched with "Method", unlike the other cell reads here, which use
            // "GetProperty".
            return Submit("CellTooltip", "Method", Args) as string;
        }


        /// <summary>
        /// GetCellValue
        /// </summary>
         public virtual string GetCellValue(int column, int row)
        {
            object[] Args = new object[]{column, row};
            return Submit("CellValue", "GetProperty", Args) as string;
        }


        /// <summary>
        /// GetRect
        /// </summary>
         public virtual object GetRect(string innerObject)
        {
            object[] Args = new object[]{innerObject};
            // The rectangle is returned as Submit gives it, with no conversion to a C# type.
            return Submit("Rect", "GetProperty", Args);
        }


        /// <summary>
        /// HitTest
        /// </summary>
         public virtual string HitTest(int xScreen, int yScreen)
        {
            object[] Args = new object[]{xScreen, yScreen};
            // Screen coordinates go x first, then y. The result is cast with "as string", so any
            // non-string answer becomes null.
            return Submit("HitTest", "Method", Args) as string;
        }


        /// <summary>
        /// IsReadOnlyCall
        /// </summary>
         public virtual int IsReadOnlyCall(int dispId)
        {
            object[] Args = new object[]{dispId};
            // Unboxing to int requires Submit to return a boxed int. Null or another type throws.
            return (int) Submit("IsReadOnlyCall", "Method", Args);
        }


        /// <summary>
        /// Notify
        /// </summary>
         public virtual void Notify(int Type, int Param)
        {
            object[] Args = new object[]{Type, Param};
            Submit("Notify", "Method", Args);
        }


        /// <summary>
        /// NotifyContainerSink
        /// </summary>
         public virtual void NotifyContainerSink(object pSink)
        {
            object[] Args = new object[]{pSink};
            Submit("NotifyContainerSink", "Method", Args);
        }


        /// <summary>
        /// NotifyControlEvent
        /// </summary>
         public virtual void NotifyControlEvent(int idEvent, bool isShellEvent, object arrayParams)
        {
            // The three values are passed in this order, with arrayParams forwarded as an untyped
            // object.
            object[] Args = new object[]{idEvent, isShellEvent, arrayParams};
            Submit("NotifyControlEvent", "Method", Args);
        }


        /// <summary>
        /// Paste
        /// </summary>
         public virtual void Paste(object CellValues, int ColumnCount)
        {
            // CellValues is forwarded as an untyped object together with the column count.
            object[] Args = new object[]{CellValues, ColumnCount};
            Submit("Paste", "Method", Args);
        }


        /// <summary>
        /// PressEnter
        /// </summary>
         public virtual void PressEnter()
        {
            // A null argument array here means the same as the literal null used by CancelCut.
            object[] Args = null;
            Submit("PressEnter", "Method", Args);
        }


        /// <summary>
        /// SelectAll
        /// </summary>
         public virtual void SelectAll()
        {
            object[] Args = null;
            Submit("SelectAll", "Method", Args);
        }


        /// <summary>
        /// SelectCell
        /// </summary>
         public virtual void SelectCell(int column, int row)
        {
            object[] Args = new object[]{column, row};
            Submit("SelectCell", "Method", Args);
        }


        /// <summary>
        /// SelectColumn
        /// </summary>
         public virtual void SelectColumn(int column)
        {
            object[] Args = new object[]{column};
            Submit("SelectColumn", "Method", Args);
        }


        /// <summary>
        /// SelectRow
        /// </summary>
         public virtual void SelectRow(int row)
        {
            object[] Args = new object[]{row};
            Submit("SelectRow", "Method", Args);
        }


        /// <summary>SetCellValue
		/// </summary>
         public virtual void SetCellValue(int column, int row, string value)
        {
            object[] Args = new object[]{ column, row, value };
            // Column, row and the new value are sent in that order as a "Method" call on
            // CellValue.
            Submit("CellValue", "Method", Args);
        }

        /// <summary>
        /// GetChangeable
        /// </summary>
         public virtual bool GetChangeable()
        {
            object[] Args = null;
            return (bool) Submit("Changeable", "GetProperty", Args);
        }


        /// <summary>GetColumnCount
		/// </summary>
         public virtual int GetColumnCount()
        {
            object[] Args = null;
            // The count comes back boxed, and the (int) cast throws unless Submit returns an int.
            return (int) Submit("ColumnCount", "GetProperty", Args);
        }


        /// <summary>SetControl
		/// </summary>
         public virtual void SetControl( object Value )
        {
            object[] Args = new object[]{Value};
            // Writes the Control property with the given value as its only argument.
            Submit("Control", "SetProperty", Args);
        }


        /// <summary>GetFirstVisibleColumn
		/// </summary>
         public virtual int GetFirstVisibleColumn()
        {
            object[] Args = null;
            return (int) Submit("FirstVisibleColumn", "GetProperty", Args);
        }


        /// <summary>SetFirstVisibleColumn
		/// </summary>
         public virtual void SetFirstVisibleColumn(int Value)
        {
            object[] Args = new object[]{Value};
            // A write call: the new value is the only element of the argument array.
            Submit("FirstVisibleColumn", "SetProperty", Args);
        }


        /// <summary>GetFirstVisibleRow
		/// </summary>
         public virtual int GetFirstVisibleRow()
        {
            object[] Args = null;
            return (int) Submit("FirstVisibleRow", "GetProperty", Args);
        }


        /// <summary>SetFirstVisibleRow
		/// </summary>
         public virtual void SetFirstVisibleRow(int Value)
        {
            object[] Args = new object[]{Value};
            Submit("FirstVisibleRow", "SetProperty", Args);
        }


        /// <summary>
        /// GetFixedColumnsLeft
        /// </summary>
         public virtual int GetFixedColumnsLeft()
        {
            object[] Args = null;
            // Like the other count reads, this is unboxed straight to int.
            return (int) Submit("FixedColumnsLeft", "GetProperty", Args);
        }


        /// <summary>
        /// GetFixedColumnsRight
        /// </summary>
         public virtual int GetFixedColumnsRight()
        {
            object[] Args = null;
            return (int) Submit("FixedColumnsRight", "GetProperty", Args);
        }


        /// <summary>
        /// GetFixedRowsBottom
        /// </summary>
         public virtual int GetFixedRowsBottom()
        {
            object[] Args = null;
            return (int) Submit("FixedRowsBottom", "GetProperty", Args);
        }


        /// <summary>
        /// GetFixedRowsTop
        /// </summary>
         public virtual int GetFixedRowsTop()
        {
            object[] Args = null;
            return (int) Submit("FixedRowsTop", "GetProperty", Args);
        }


        /// <summary>
        /// GetRowCount
        /// </summary>
         public virtual int GetRowCount()
        {
            object[] Args = null;
            return (int) Submit("RowCount", "GetProperty", Args);
        }


        /// <summary>
        /// GetSelectedCells
        /// </summary>
         public virtual object GetSelectedCells()
        {
			object[] Args = null;
            // Returned as an untyped object, so the caller has to know the shape of the
            // selected-cells value.
            return Submit("SelectedCells", "GetProperty", Args);
        }


        /// <summary>
        /// GetSelectedColumns
        /// </summary>
         public virtual string GetSelectedColumns()
        {
            object[] Args = null;
            // A direct (string) cast passes null through but throws InvalidCastException for any
            // other non-string result.
            return (string) Submit("SelectedColumns", "GetProperty", Args);
        }


        /// <summary>
        /// GetSelectedRows
        /// </summary>
         public virtual string GetSelectedRows()
        {
            object[] Args = null;
            return (string) Submit("SelectedRows", "GetProperty", Args);
        }


        /// <summary>
        /// SetSelectedRows
        /// </summary>
         public virtual string SetSelectedRows(string rows)
        {
            object[] Args = new object[]{rows};
            // The property write's result is cast to string and returned. A null result comes back
            // as null.
            return (string) Submit("SelectedRows", "SetProperty", Args);
        }


        /// <summary>
        /// GetText
        /// </summary>
         public virtual string GetText()
        {
            object[] Args = null;
            // Text is read with "as string" while Tooltip below uses a direct cast, so a
            // non-string result gives null here but throws there.
            return Submit("Text", "GetProperty", Args) as string;
        }


        /// <summary>
        /// SetText
        /// </summary>
         public virtual void SetText(string Value)
        {
            object[] Args = new object[]{Value};
            Submit("Text", "SetProperty", Args);
        }


        /// <summary>
        /// GetTooltip
        /// </summary>
         public virtual string GetTooltip()
        {
            object[] Args = null;
            return (string) Submit("Tooltip", "GetProperty", Args);
        }

    }
}
