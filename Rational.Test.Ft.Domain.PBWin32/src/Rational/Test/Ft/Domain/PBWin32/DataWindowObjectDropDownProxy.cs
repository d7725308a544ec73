using Rational.Test.Ft.Util;
using System;
using Rational.Test.Ft.Sys;
using System.Collections;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// DataWindowObjectDropDownProxy - Proxy for the individual GUI elments
	/// GetProperty - returns Text property for the Combobox, property name should be "text"
	/// GetProperty - returns Value property for the Combobox, property name should be "value"
	/// </summary>
	public class DataWindowObjectDropDownProxy : DataWindowObjectBaseProxy
	{
		private static FtDebug debug = new FtDebug("DWDropDownProxy");

		protected const string PROPERTY_SELECTED_TEXT	    = "selectedtext";

		private const string TESTDATA_ALL_DATA    		= "alldata";
		protected const string TESTDATA_SELECTED		= "selectedText";

		private readonly string TESTDATA_ALL_DATA_DESCRIPTION = 
			Message.Fmt ("pb.win32.datawindow.datavp_alldata");

		protected string TESTDATA_SELECTED_DESCRIPTION = 
			Message.Fmt ("wpf.textbox.datavp_selectedtext");

		/// <summary>
		/// The Constructor
		/// </summary>
		/// <param name="theDomain"></param>
		/// <param name="theChannel"></param>
		/// <param name="theTestObject"></param>
		/// <param name="dwo"></param>
		public DataWindowObjectDropDownProxy (PdfTestDomainImplementation theDomain,
			IChannel theChannel,
			IWinControl theTestObject,
			DataWindowObject dwo) :
			base (theDomain, theChannel, theTestObject, dwo)
		{
			dwo.Role = "ComboBox";
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject (dwo.Handle, dwo.Name);
			AddRecognitionProperty (PropertyNames.PROPERTY_CLASS, "pbdwdropdown", 100);
			AddRecognitionProperty (PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
		}

		/// <summary>
		/// Return the GUI object that is located at the specified point.
		/// </summary>
		/// <param name="pt">Point at which to test</param>
		/// <returns>The object that is located at the point.</returns>
		/// Currently the list of dropdown doesn't exist, so return null for child
		public override object GetChildAtPoint (System.Drawing.Point pt)
		{
			// Hit testing never goes below the drop-down itself.
			return null;
		}

		public override string GetObjectClassName ()
		{
			return "pbdwdropdown";
		}

		public override string GetRole ()
		{
			return "ComboBox";
		}

		/// <summary>
		/// Retrieve all the items available in the drop down list
		/// </summary>
		/// <returns>array of strings</returns>
		private string[] getAllItems ()
		{
			string targetObjectName = GetTargetObjectName ();
			// The drop-down's list lives in a child DataWindow; items are read from there, not
			// from the parent.
			IntPtr childDW = (IntPtr)PBUtils.PBNDataWindowGetChild (dwo.Handle, targetObjectName);
			DataWindowData dwd = new DataWindowData (childDW);
			// Row 0 of the child data holds column names, so there are RowCount - 1 items, and
			// only the last column of each row is taken; for example RowCount 4 gives items from
			// rows 1 to 3.
			String[] allItems = new string [dwd.RowCount - 1];
			for (int i = dwd.RowCount - 1, j = 1;j <= i;j++)
			{
				allItems[j - 1] = dwd.getDataWindowRow (j)[dwd.ColumnCount - 1];
			}
			return allItems;
		}

		// For Text : DisplayColumn would be needed here for VALUE : DataColumn
		private object GetPropertyInternal (string property)
		{
			object retVal = null;
			// "value" and "selectedtext" both give the display text of the current selection;
			// "text" gives the whole item list as a string array.
			if (property.Equals (PROPERTY_VALUE) || property.Equals (PROPERTY_SELECTED_TEXT))
			{
				// Retrieve the values directly from the DataWindow
				retVal = GetSelectedText (dwo.Name);
				debug.Debug ("GetProperty 'Value' : " + retVal);
			}
			else if (property.Equals (PROPERTY_TEXT))
				retVal = getAllItems ();
			return retVal;
		}

		/// <summary>
		/// For the given name retrieve the property value
		/// </summary>
		/// <param name="propertyName">Name of the property</param>
		/// <returns>Value of the property</returns>
		public override object GetProperty (string propertyName)
		{
			// Only the three drop-down keys are handled here; every other name goes to the base
			// Describe path.
			if (propertyName.Equals (PROPERTY_VALUE) || propertyName.Equals (PROPERTY_TEXT) || propertyName.Equals (PROPERTY_SELECTED_TEXT))
				return GetPropertyInternal (propertyName);
			return base.GetProperty (propertyName);
		}

		/// <summary>
		/// Retrieves the "useful" properties of this object in a hashtable.
		/// </summary>
		/// <returns>a hashtable containing the the useful properties for this object.</returns>
		/// 
		public override Hashtable GetProperties ()
		{
			Hashtable props = base.GetProperties ();
			// The cast holds because GetSelectedText always returns a string, empty when nothing
			// matches.
			string val = (String)GetProperty (PROPERTY_VALUE);
			if (val != null)
				props.Add (PROPERTY_VALUE, val);
			string[] items = (string[])GetProperty (PROPERTY_TEXT);
			props.Add (PROPERTY_TEXT, items);
			return props;
		}

		/// <summary>
		/// returns types of test data supported, which is "State" for the datavps or "Text" for
		/// the calltestdatavPs
		/// </summary>
		/// <returns>data types</returns> 
		public override Hashtable GetTestDataTypes ()
		{
			// Starts from an empty table, so this type offers only its own two data types and none
			// from the base.
			Hashtable testDataTypes	= new HashtableEx ();
			testDataTypes.Add (TESTDATA_ALL_DATA,   TESTDATA_ALL_DATA_DESCRIPTION);
			testDataTypes.Add (TESTDATA_SELECTED,	TESTDATA_SELECTED_DESCRIPTION);
			return testDataTypes;
		}

		/// <summary>
		/// Gets the text that is currently selected for the given pbObject.
		/// </summary>
		/// <param name="targetObjectName">given pbObject name</param>
		/// <returns>currently selected text</returns>
		private string GetSelectedText (string targetObjectName)
		{
			// Finds the stored value of this column in the parent's first data row, then looks it
			// up in the child's data column to return the matching display column entry.
			IntPtr childDW = (IntPtr)PBUtils.PBNDataWindowGetChild (dwo.Handle, targetObjectName);
			DataWindowData dwd = new DataWindowData (childDW);

			// Get the DataColumn property of this object and the current value of the column
			string sDataCol, sDispCol;
			sDataCol = PBUtils.Describe (dwo.Handle, targetObjectName + ".dddw.DataColumn");
			// DisplayColumn
			sDispCol = PBUtils.Describe (dwo.Handle, targetObjectName + ".dddw.DisplayColumn");

			// Also get the current value that is displayed
			DataWindowData parentDWD = new DataWindowData (dwo.Handle); 

			// Row 0 holds column names and row 1 the first data row, so only the first record of
			// the parent is looked at.
			string[] columnNames = parentDWD.getDataWindowRow (0);
			string[] parentVal =  parentDWD.getDataWindowRow (1);

			bool iFound = false;
			string desiredValue = null;

			for (int i = 0; i < parentDWD.ColumnCount; i++)
			{
				if (columnNames[i].Equals (targetObjectName))
				{
					debug.Debug ("Column Found");
					desiredValue = parentVal != null ? parentVal [i] : null;
					iFound = true;
					break;
				}
			}

			// Stays empty when the column is not found, when either child column is null, or when
			// no data value matches.
			string strVal = "";

			// Get the Display value
			if (iFound)
			{
				if (FtDebug.DEBUG)
					debug.Debug ("Found a matching column for " + targetObjectName + "Value = " + desiredValue);
				// Now get the DataValue and DisplayValue properties and pick the appropriate items
				string[] dataCols = dwd.getDataWindowColumn (sDataCol);
				string[] dispCols = dwd.getDataWindowColumn (sDispCol);
				// Cannot use ROW becasue pent up data from that location can be different from
				// what is diplayed currently.So we need to iter thr' the DisplayValue for the
				// value found from the above step
				// In example window wincal.pbl, w_desktop, dw_calendar column c_month_display 
				// value does not match with display value
				if (dataCols != null && dispCols != null)
				{
					for (int i = 0; i < dataCols.Length; i++)
					{
						// The first matching data value wins if there are duplicates.
						if (dataCols[i].Equals (desiredValue))
						{
							strVal = dispCols[i];
							break;
						}
					}
				}
				else
				{
					if (FtDebug.DEBUG)
					{
						if (dataCols == null)
							debug.debug ("Got DataCol  as null");
						if (dispCols == null)
							debug.debug ("Got DispCol is null");
					}
				}
			}
			return strVal;
		}


		/// <summary>
		/// returns test data for the given test data type
		/// </summary>
		/// <param name="testDataType">string</param>
		/// <returns>ITestData</returns>
		public override ITestData GetTestData (String testDataType)
		{
			ITestData testData = null;
			string targetObjectName = GetTargetObjectName ();
			// The child DataWindow is looked up before the switch, even for types that fall to the
			// base.
			IntPtr childDW = (IntPtr)PBUtils.PBNDataWindowGetChild (dwo.Handle, targetObjectName);
			DataWindowData dwd = new DataWindowData (childDW);
			int i, j;
			switch (testDataType)
			{
				case TESTDATA_ALL_DATA:
					TestDataTable allDatatable = new TestDataTable ("Table data", "Table data", "TESTDATA_TABLE");
					object[] columnNames = dwd.getDataWindowRow (0);
					for (j = 0; j < dwd.ColumnCount; j++)
					{
						allDatatable.SetColumnHeader (j, columnNames [j]);
					}
					// Starts at row 1 because row 0 held the headers set above.
					for (i = 1; i < dwd.RowCount; i++)
					{
						allDatatable.Add (dwd.getDataWindowRow (i));
					}
					allDatatable.AddComparisonRegion (TestDataTableRegion.AllCells ());
					allDatatable.SetCompareBothByLeftRegions (true);
					testData = allDatatable;
					break;
					// For descendants
				case TESTDATA_SELECTED:
					string sDataCol, sDispCol;
					// The same lookup as GetSelectedText, done inline here.
					sDataCol = PBUtils.Describe (dwo.Handle, targetObjectName + ".dddw.DataColumn");
					// DisplayColumn
					sDispCol = PBUtils.Describe (dwo.Handle, targetObjectName + ".dddw.DisplayColumn");

					// Also get the current value that is displayed
					DataWindowData parentDWD = new DataWindowData (dwo.Handle); 
					string[] columnNames1 = parentDWD.getDataWindowRow (0);
					string[] parentVal =  parentDWD.getDataWindowRow (1);
					bool iFound = false;
					string desiredValue = null;

					for (j = 0; j < parentDWD.ColumnCount; j++)
					{
						if (columnNames1 [j].Equals (targetObjectName))
						{
							desiredValue = parentVal != null ? parentVal [j] : null;
							iFound = true;
							break;
						}
					}

					// Get the Display value
					string strVal = "";

					if (iFound)
					{
						if (FtDebug.DEBUG)
							debug.Debug ("Found a matching column for " + targetObjectName + "Value = " + desiredValue);
						// Now get the DataValue and DisplayValue properties and pick the appropriate items
						string[] dataCols = dwd.getDataWindowColumn (sDataCol);
						string[] dispCols = dwd.getDataWindowColumn (sDispCol);
						// Cannot use ROW becasue pent up data from that location can be different from
						// what is diplayed currently.So we need to iter thr' the DisplayValue for the
						// value found from the above step
						// In example window wincal.pbl, w_desktop, dw_calendar column c_month_display 
						// value does not match with display value
						if (dataCols != null && dispCols != null)
						{
							for (int k = 0; k < dataCols.Length; k++)
							{
								if (dataCols[k].Equals (desiredValue))
								{
									strVal = dispCols[k];
									break;
								}
							}
						}
					}
					// An unmatched selection gives empty text, not null.
					testData = new TestDataText (strVal);
					break;
				default:
					testData = base.GetTestData (testDataType);
					break;
			}
			return testData;
		}
	}
}
