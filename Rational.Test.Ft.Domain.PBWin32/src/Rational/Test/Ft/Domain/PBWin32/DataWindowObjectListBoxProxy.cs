using System;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain.Pdf;
using System.Collections;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// DataWindowObjectListBoxProxy - Proxy for the individual GUI elments
	/// </summary>
	public class DataWindowObjectListBoxProxy : DataWindowObjectBaseProxy
	{
		private static FtDebug debug = new FtDebug("DWListBoxProxy");

		private const string TESTDATA_ALL_DATA  	= "alldata";
		protected const string TESTDATA_SELECTED	= "selectedText";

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
		public DataWindowObjectListBoxProxy (PdfTestDomainImplementation theDomain,
			IChannel theChannel,
			IWinControl theTestObject,
			DataWindowObject dwo)
			: base (theDomain, theChannel, theTestObject, dwo)
		{
			dwo.Role = "ComboListBox";
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject (dwo.Handle, dwo.Name);

			AddRecognitionProperty (PropertyNames.PROPERTY_CLASS, "pbdwlistbox", 100);
			AddRecognitionProperty (PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
		}

		public override string GetObjectClassName ()
		{
			return "pbdwlistbox";
		}

		public override string GetRole ()
		{
			return "ComboListBox";
		}

		/// <summary>
		/// Return the GUI object that is located at the specified point.
		/// </summary>
		/// <param name="pt">Point at which to test</param>
		/// <returns>The object that is located at the point.</returns>
		/// Currently the list of dropdown doesn't exist, so return null for child
		public override object GetChildAtPoint (System.Drawing.Point pt)
		{
			return null;
		}

		/// <summary>
		/// Gets the test data types for this datawindow object
		/// </summary>
		/// <returns>data types</returns>
		/// 

		public override Hashtable GetTestDataTypes ()
		{
			Hashtable testDataTypes	= new HashtableEx ();
			testDataTypes.Add (TESTDATA_ALL_DATA,   TESTDATA_ALL_DATA_DESCRIPTION);
			testDataTypes.Add (TESTDATA_SELECTED,	TESTDATA_SELECTED_DESCRIPTION);
			return testDataTypes;
		}

		/// <summary>
		/// Returns test data for the given test data type or null if
		/// the test data type is not supported by this test object.
		/// </summary>
		/// <param name="testDataType">The type of test data to get</param>
		/// <returns></returns>
		public override ITestData GetTestData (string testDataType)
		{
			int i = 0;
			ITestData testData = null;
			string targetObjectName = GetTargetObjectName ();
			// DWListBox does not provide data to the "value" property
			// So better to do getProperty for "Values"
			string propVal = PBUtils.Describe (dwo.Handle, targetObjectName + ".values");
			propVal = propVal.Trim ();
			if (FtDebug.DEBUG)
				debug.Debug ("Values = " + propVal);

			string[] stringArr = propVal.Split ('/');
			TestDataTable dt = new TestDataTable ("Table data", "Table data", "TESTDATA_TABLE");

			switch (testDataType)
			{
				case TESTDATA_ALL_DATA:
					object[] columnNames = new object [2]{"DisplayValue", "DataValue"};
					dt.SetColumnHeader (0, columnNames[0]);
					dt.SetColumnHeader (1, columnNames[1]);
					try
					{
						// A malformed item stops filling at that point; rows added before it stay
						// in the table.
						for (i = 0; i < stringArr.Length; i++)
						{
							dt.Add (getDataWindowRowAt (i, stringArr [i]));
						}
					}
					catch (Exception e)
					{
						if (FtDebug.DEBUG)
							debug.Debug ("Exception " + e.Message);
					}
					dt.AddComparisonRegion (TestDataTableRegion.AllCells ());
					dt.SetCompareBothByLeftRegions (true);
					testData = dt;
					break;
				case TESTDATA_SELECTED:
					// For descendants
					DataWindowData parentDWD = new DataWindowData (dwo.Handle); 
					bool iFound = false;
					string desiredValue = null;
					string[] columnNames1 = parentDWD.getDataWindowRow (0);
					string[] parentVal  =  parentDWD.getDataWindowRow (1);

					for (i = 0; i < parentDWD.ColumnCount; i++)
					{
						if (columnNames1 [i].Equals (targetObjectName))
						{
							desiredValue = parentVal != null ? parentVal [i] : null;
							iFound = true;
							break;
						}
					}
					// Get the corresponding row out of this array
					string row = "";
					if (iFound)
					{
						// The stored column value is matched against the data part of each item
						// in the values list.
						for (int val = 0; val < stringArr.Length; val++)
						{
							string[] tmp = stringArr [val].Split ('\t');
							if (tmp.Length > 1 && tmp [1].Equals (desiredValue))
							{
								// return just the display value
								row = tmp [0];
								break;
							}
						}
					}
					testData = new TestDataText (row);
					break;
				default:
					// Unknown types give null instead of going to the base.
					break;
			}
			return testData;
		}


		/// <summary>
		/// Construct the row to be displayed in the final test datavp
		/// </summary>
		/// <param name="nIndex">Index of the row</param>
		/// <param name="rowData">data with the separator</param>
		/// <returns>string of objects</returns>
		private object[] getDataWindowRowAt (int nIndex, string rowData)
		{
			object[] val = new object [2];
			// An item with no tab throws IndexOutOfRangeException on the second part, which stops
			// the caller's loop.
			string[] tmp = rowData.Split ('\t');
			// we need both the entries
			val[0] = tmp[0];
			val[1] = tmp[1];
			return val;
		}
	}
}
