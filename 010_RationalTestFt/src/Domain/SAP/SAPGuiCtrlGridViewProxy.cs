using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Log;
using Rational.Test.Ft.Map;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script.Internal;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Domain.SAP.Constants;
using Rational.Test.Ft.Sys;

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


		public SAPGuiCtrlGridViewProxy( SAPTestDomainImplementation domain, IChannel channel, Object theTestObject  ):base( domain, channel, theTestObject )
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
        #endregion Methods

	}
}
