using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Sys;
using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy for a GridView shell; always mapped and reported with the role "Grid".
	/// </summary>
	public class SAPGuiCtrlGridViewProxy : SAPGuiShellProxy
	{
		protected const string PROPERTY_CURRENTCELLROW				= "CurrentCellRow" ;
		protected const string PROPERTY_CURRENTCELLCOLUMN			= "CurrentCellColumn" ;
		protected const string PROPERTY_SELECTEDCOLUMNS				= "SelectedColumns" ;
		protected const string PROPERTY_SELECTEDROWS				= "SelectedRows" ;
		protected const string PROPERTY_FIRSTVISIBLEROW				= "FirstVisibleRow" ;
		protected const string PROPERTY_FIRSTVISIBLECOLUMN			= "FirstVisibleColumn" ;
		protected const string PROPERTY_SELECTEDCELLS				= "SelectedCells" ;
		protected const string PROPERTY_COLUMNORDER					= "ColumnOrder" ;
		protected const string PROPERTY_TITLE 						= "Title";
		protected const string PROPERTY_TOOLBARBUTTONCOUNT			= "ToolbarButtonCount" ;
		protected const string PROPERTY_FROZENCOLUMNCOUNT			= "FrozenColumnCount" ;
		protected const string PROPERTY_ROWCOUNT					= "RowCount" ;
		protected const string PROPERTY_COLUMNCOUNT					= "ColumnCount" ;
		protected const string PROPERTY_SELECTIONMODE				= "SelectionMode" ;
		protected const string PROPERTY_VISIBLEROWCOUNT				= "VisibleRowCount" ;

		/// datapool types
		public String [] columnTitles ;
		protected const string TESTDATA_LIST							= "list" ;
		protected const string TESTDATA_SELECTED						= "selected" ;
		protected const string TESTDATA_CURRENTCELL						= "currentcell" ;
		protected const string TESTDATA_SELECTED_FREE					= "selectedcells" ;
		protected const string TESTDATA_TOOLBARITEMS					= "toolbaritems" ;
		/// <summary>
		/// The descriptions are looked up as localized messages when the proxy is built, so they
		/// are fields rather than constants.
		/// </summary>
		protected readonly string TESTDATA_LIST_DESCRIPTION				= Rational.Test.Ft.Util.Message.Fmt	( "sap.control.datavp_list" );
		protected readonly string TESTDATA_SELECTED_DESCRIPTION			= Rational.Test.Ft.Util.Message.Fmt	( "sap.grid.datavp_selected" );
		protected readonly string TESTDATA_CURRENTCELL_DESCRIPTION		= Rational.Test.Ft.Util.Message.Fmt	( "sap.grid.datavp_currentcell" );
		protected readonly string TESTDATA_SELECTED_DESCRIPTION_FREE	= Rational.Test.Ft.Util.Message.Fmt ("sap.grid.datavp_selectedcells");
		protected readonly string TESTDATA_TOOLBARITEMS_DESCRIPTION		= Rational.Test.Ft.Util.Message.Fmt ("sap.grid.datavp_toolbaritems");


		public SAPGuiCtrlGridViewProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject  ):base( domain, channel, theTestObject )
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiCtrlGridViewTestObject";
		}

		public override string GetRole()
		{
			return "Grid" ;
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}



	    #region Properties
        public override Hashtable GetProperties()
        {
			Hashtable b;

			b							= base.GetProperties ();

			// Hashtable.Add throws if a base class already added any of these keys.
			b.Add( PROPERTY_CURRENTCELLROW, GetPropertyInternal( PROPERTY_CURRENTCELLROW ) );
			b.Add( PROPERTY_CURRENTCELLCOLUMN, GetPropertyInternal( PROPERTY_CURRENTCELLCOLUMN ) );
			b.Add( PROPERTY_SELECTEDROWS, GetPropertyInternal( PROPERTY_SELECTEDROWS ) );
			b.Add( PROPERTY_FIRSTVISIBLEROW, GetPropertyInternal( PROPERTY_FIRSTVISIBLEROW ) );
			b.Add( PROPERTY_FIRSTVISIBLECOLUMN, GetPropertyInternal( PROPERTY_FIRSTVISIBLECOLUMN ) );
			b.Add( PROPERTY_TITLE, GetPropertyInternal( PROPERTY_TITLE ) );
			b.Add( PROPERTY_TOOLBARBUTTONCOUNT, GetPropertyInternal( PROPERTY_TOOLBARBUTTONCOUNT ) );
			b.Add( PROPERTY_FROZENCOLUMNCOUNT, GetPropertyInternal( PROPERTY_FROZENCOLUMNCOUNT ) );
			b.Add( PROPERTY_ROWCOUNT, GetPropertyInternal( PROPERTY_ROWCOUNT ) );
			b.Add( PROPERTY_COLUMNCOUNT, GetPropertyInternal( PROPERTY_COLUMNCOUNT ) );
			b.Add( PROPERTY_SELECTIONMODE, GetPropertyInternal( PROPERTY_SELECTIONMODE ) );
			b.Add( PROPERTY_VISIBLEROWCOUNT, GetPropertyInternal( PROPERTY_VISIBLEROWCOUNT ) );

			return b;
       }

        public override Hashtable GetNonValueProperties()
        {
			Hashtable b;

			b							= base.GetNonValueProperties ();

			// Selected columns, selected cells and column order go in the non-value set and are
			// kept out of GetProperties.
			b.Add( PROPERTY_SELECTEDCOLUMNS,	GetPropertyInternal( PROPERTY_SELECTEDCOLUMNS ) );
			b.Add( PROPERTY_SELECTEDCELLS,		GetPropertyInternal( PROPERTY_SELECTEDCELLS ) );
			b.Add( PROPERTY_COLUMNORDER,		GetPropertyInternal( PROPERTY_COLUMNORDER ) );

			return b;
		}
        #endregion SetGet Property




       #region Methods
		/// <summary>Utility function to post process the Id string and and
		/// get the index of the column
		/// If the column of the GridView does not come with a title, SAP adds the column 
		/// index at the end of the column name e.g. A[10] indicates that the column index is 10 and 
		/// the Id of the column is A
		/// If this function finds an index at the end of the column id, it returns it, else it returns -1
		/// </summary>
		/// <param name="id">the column id of the grid view. e.g 3,"A[10]" 3 indicates the row 
		/// and A[10] indicates the column</param>
		/// <returns>-1 if the column index could not be fetched from the id property,else the index value</returns>
		public int GetColumnNumberFromIdProperty(string id)
		{
			// -1 is returned for null input, for an id without a comma, and for a column part
			// whose text after the last '[' does not parse.
			int intNumber=-1 ;
			if(id == null)
				return intNumber;
	 
			// Only the second-to-last comma field is taken as the column; for "3,A[10]" that is
			// "3", so the parse gives 3.
			string [] bId	= id.Split(new char [] {','}) ;

			if(bId.Length > 1)
			{
				string [] NumVal=bId[bId.Length -2].Split(new char [] {'['});
				if(NumVal.Length > 0)
				{
					string Num=NumVal[NumVal.Length -1];
					try
					{
						// Parse failures are swallowed on purpose so the -1 result stands.
						intNumber=int.Parse(Num);
					}
					catch(Exception)
					{
					}
				}
			}

			return intNumber;
		} 

		/// <summary>Underlying function called to resolve the selectedrows string 
		/// called in GetSelectedRows and SetSelectedRows function.
        /// selected rows string is of the form 1,3-6.from this function we extract the individual numbers
        /// i.e rows 1,3,4,5 and 6.
		/// </summary>
        /// <param name="selectedRowsString">string indicating the selected rows</param>
		/// <returns>string array indicating the selected rows</returns>
		private int [] GetSelectedRows(string selectedRowsString)
		{
			//selected rows is a comma separated string indicating the rows selected
			//some of the rows might be in sets separated by '-'
			// e.g A string 1,3-5,7,8-10
			//means that the rows 1,3,4,5,7,8,9,10 is selected .
			//first we need to split it into individual rows
			String strNumbers="";

			// Splits "1,3-5,7" into items; a dash item is expanded inclusively, so this gives
			// {1,3,4,5,7}.
			String [] SelectedRows	=	selectedRowsString.Split(new char[]{','});

			for(int i=0;i<SelectedRows.Length;i++)
			{
				if(SelectedRows[i].LastIndexOf("-") >=0)
				{  
					//we will break and add all the strings sepearted by '-'

					String [] MultipleSel	=	SelectedRows[i].Split(new char [] {'-'});

					// Only the first two dash parts are used; an empty part makes Convert.ToInt32
					// throw.
					for(int j=Convert.ToInt32(MultipleSel[0]);j<=Convert.ToInt32(MultipleSel[1]);j++)
						strNumbers +=  j.ToString() + ",";
				}
				else
					strNumbers += SelectedRows[i]+ ","; 
			}

			// strNumbers always ends with a comma, so the last split entry is empty and is left
			// out by the Length-1 bound.
			String [] NewSelectedRows = strNumbers.Split(new char[] {','});
			int [] myIntArray = new int[NewSelectedRows.Length-1];
            for( int i=0;i< NewSelectedRows.Length-1;i++ )
                myIntArray[i] = Convert.ToInt32( NewSelectedRows[i] );
			return myIntArray;
		}

		public void SetCurrentCellRow(int row)
		{
			Invoke("set_CurrentCellRow", null, new object[] { row });
		}

		public void SetCurrentCellColumn(string column)
		{
			Invoke("set_CurrentCellColumn", null, new object[] { column });
		}

		public void SetCurrentCell(int row, string column)
		{
			Invoke("SetCurrentCell", null, new object[] { row, column });
		}

		/// <summary>
		/// Selects the rows of a list such as "1,3-5" (sets SelectedRows).
		/// </summary>
		public void SetSelectedRows(string rows)
		{
			Invoke("set_SelectedRows", null, new object[] { rows });
		}

		public void SetFirstVisibleRow(int row)
		{
			Invoke("set_FirstVisibleRow", null, new object[] { row });
		}

		public void SetFirstVisibleColumn(string column)
		{
			Invoke("set_FirstVisibleColumn", null, new object[] { column });
		}

		public void SetColumnWidth(string column, int width)
		{
			Invoke("SetColumnWidth", null, new object[] { column, width });
		}

		public void ClearSelection()
		{
			Invoke("ClearSelection", null, new object[0]);
		}

		public void SelectAll()
		{
			Invoke("SelectAll", null, new object[0]);
		}

		public void SelectColumn(string column)
		{
			Invoke("SelectColumn", null, new object[] { column });
		}

		public void DeselectColumn(string column)
		{
			Invoke("DeselectColumn", null, new object[] { column });
		}

		/// <summary>
		/// Tells the server that the selection has changed.
		/// </summary>
		public void SelectionChanged()
		{
			Invoke("SelectionChanged", null, new object[0]);
		}

		/// <summary>
		/// Tells the server that the current cell has moved.
		/// </summary>
		public void CurrentCellMoved()
		{
			Invoke("CurrentCellMoved", null, new object[0]);
		}

		public void Click(int row, string column)
		{
			Invoke("Click", null, new object[] { row, column });
		}

		public void ClickCurrentCell()
		{
			Invoke("ClickCurrentCell", null, new object[0]);
		}

		public void DoubleClick(int row, string column)
		{
			Invoke("DoubleClick", null, new object[] { row, column });
		}

		public void DoubleClickCurrentCell()
		{
			Invoke("DoubleClickCurrentCell", null, new object[0]);
		}

		/// <summary>
		/// Presses the button in the cell at that row and column.
		/// </summary>
		public void PressButton(int row, string column)
		{
			Invoke("PressButton", null, new object[] { row, column });
		}

		public void PressButtonCurrentCell()
		{
			Invoke("PressButtonCurrentCell", null, new object[0]);
		}

		/// <summary>
		/// Presses the total row button in the cell at that row and column.
		/// </summary>
		public void PressTotalRow(int row, string column)
		{
			Invoke("PressTotalRow", null, new object[] { row, column });
		}

		public void PressTotalRowCurrentCell()
		{
			Invoke("PressTotalRowCurrentCell", null, new object[0]);
		}

		public void PressColumnHeader(string column)
		{
			Invoke("PressColumnHeader", null, new object[] { column });
		}

		public void PressEnter()
		{
			Invoke("PressEnter", null, new object[0]);
		}

		public void PressF1()
		{
			Invoke("PressF1", null, new object[0]);
		}

		public void PressF4()
		{
			Invoke("PressF4", null, new object[0]);
		}

		public void PressToolbarButton(string id)
		{
			Invoke("PressToolbarButton", null, new object[] { id });
		}

		/// <summary>
		/// Presses the toolbar button with that id that opens a context menu.
		/// </summary>
		public void PressToolbarContextButton(string id)
		{
			Invoke("PressToolbarContextButton", null, new object[] { id });
		}

		public void SelectToolbarMenuItem(string id)
		{
			Invoke("SelectToolbarMenuItem", null, new object[] { id });
		}

		public void ModifyCell(int row, string column, string val)
		{
			Invoke("ModifyCell", null, new object[] { row, column, val });
		}

		public void ModifyCheckBox(int row, string column, bool check)
		{
			Invoke("ModifyCheckBox", null, new object[] { row, column, check });
		}

		public void InsertRows(string rows)
		{
			Invoke("InsertRows", null, new object[] { rows });
		}

		public void DeleteRows(string rows)
		{
			Invoke("DeleteRows", null, new object[] { rows });
		}

		public void DuplicateRows(string rows)
		{
			Invoke("DuplicateRows", null, new object[] { rows });
		}

		/// <summary>
		/// Moves the rows fromRow to toRow before the row destRow.
		/// </summary>
		public void MoveRows(int fromRow, int toRow, int destRow)
		{
			Invoke("MoveRows", null, new object[] { fromRow, toRow, destRow });
		}

		public string GetCellValue(int row, string column)
		{
			return (string)Invoke("GetCellValue", null, new object[] { row, column });
		}

		public string GetCellType(int row, string column)
		{
			return (string)Invoke("GetCellType", null, new object[] { row, column });
		}

		public bool GetCellCheckBoxChecked(int row, string column)
		{
			return (bool)Invoke("GetCellCheckBoxChecked", null, new object[] { row, column });
		}

		public int GetCellMaxLength(int row, string column)
		{
			return (int)Invoke("GetCellMaxLength", null, new object[] { row, column });
		}

		public bool GetCellChangeable(int row, string column)
		{
			return (bool)Invoke("GetCellChangeable", null, new object[] { row, column });
		}

		public int GetRowTotalLevel(int row)
		{
			return (int)Invoke("GetRowTotalLevel", null, new object[] { row });
		}

		/// <summary>
		/// The position of the column among those shown, from 1.
		/// </summary>
		public int GetColumnPosition(string column)
		{
			return (int)Invoke("GetColumnPosition", null, new object[] { column });
		}

		public string GetDisplayedColumnTitle(string column)
		{
			return (string)Invoke("GetDisplayedColumnTitle", null, new object[] { column });
		}

		/// <summary>
		/// The name of the column with that title.
		/// </summary>
		public string GetColumnName(string columnTitle)
		{
			return (string)Invoke("GetColumnName", null, new object[] { columnTitle });
		}

		public string GetToolbarButtonId(int buttonPos)
		{
			return (string)Invoke("GetToolbarButtonId", null, new object[] { buttonPos });
		}

		public string GetToolbarButtonText(int buttonPos)
		{
			return (string)Invoke("GetToolbarButtonText", null, new object[] { buttonPos });
		}

		public string GetToolbarButtonType(int buttonPos)
		{
			return (string)Invoke("GetToolbarButtonType", null, new object[] { buttonPos });
		}

		public bool GetToolbarButtonEnabled(int buttonPos)
		{
			return (bool)Invoke("GetToolbarButtonEnabled", null, new object[] { buttonPos });
		}

		public bool GetToolbarButtonChecked(int buttonPos)
		{
			return (bool)Invoke("GetToolbarButtonChecked", null, new object[] { buttonPos });
		}

		/// <summary>
		/// The title of the column at that index (from 0) of the grid's ColumnOrder, or null when
		/// there is none. As in SAPGuiTableControlProxy.GetColumnTitle, the titles are kept in
		/// columnTitles and read again only for an index beyond them.
		/// </summary>
		public string GetColumnTitle(int columnNumber)
		{
			if (columnNumber < 0)
			{
				return null;
			}
			if (columnTitles != null && columnNumber < columnTitles.Length)
			{
				return columnTitles[columnNumber];
			}

			GuiCollection columnOrder = (GuiCollection)Invoke("get_ColumnOrder", null, new object[0]);
			int count = columnOrder.Count;
			columnTitles = new string[count];
			for (int i = 0; i < count; i++)
			{
				columnTitles[i] = GetDisplayedColumnTitle((string)columnOrder.ElementAt(i));
			}

			return columnNumber < count ? columnTitles[columnNumber] : null;
		}
        #endregion Methods

	}
}
