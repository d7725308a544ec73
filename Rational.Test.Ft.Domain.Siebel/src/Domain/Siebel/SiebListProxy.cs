/*
 * Exposes a list control in the application as a test object. Most operations take the list's ODS
 * from the wrapped SiebelWrapperObject and send a named command, with any arguments, through
 * Submit. The reply is cast to bool or string, and most queries turn a null reply into false or an
 * empty string. Row and column arguments are checked first against the RowsCount and ColumnsCount
 * properties and against IsColumnExists, so one public call can make several round trips to the
 * application. GetChildren builds one child wrapper per column from the column repository names
 * and types. GetTestData turns the GetData reply into a table of selected rows, and
 * version-dependent calls compare GetVersion with siebel77Version before choosing a path.
 */
using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for a list control; most calls are sent to the application by name with this list's
	/// ODS.
	/// </summary>
	public class SiebListProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Static, so the last clicked row is shared by every list proxy, not kept per list.
		/// </summary>
		private static int lastClickedRow = -1;

		/// <summary>
		/// Names returned by GetPropertyNames. RowsCount, ColumnsCount and SelectedRows are also
		/// read by the methods below, for range checks and for the selected-text data.
		/// </summary>
		private static object[] m_properties = {"ClassName", "RepositoryName", "UIName", "RowsCount", "ColumnsCount", "ActiveRow", "SelectedRows"};

		/// <summary>
		/// Key under which GetTestDataTypes registers the selected-text data type; GetTestData
		/// compares its argument with this same constant to pick the table path.
		/// </summary>
		protected const string TESTDATA_SELECTEDTEXT = "selected text";
		/// <summary>
		/// Description paired with the key, formatted from a message resource each time a proxy is
		/// created.
		/// </summary>
		protected readonly string TESTDATA_SELECTEDTEXT_DESCRIPTION = Message.Fmt("siebel.list.datavp_selectedelements");

		public SiebListProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base (domain, channel, theObject)
		{
			Log("SiebListProxy created - ");
		}

		public override string GetTestObjectClassName()
		{
                	return SIEBLISTOBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "List";
		}

		public override bool IsEnabled()
		{
			return true;
		}

		public override bool IsShowing()
		{
			return true;
		}

		/// <summary>
		/// One child per column. When a column matches the active control, only that column's proxy
		/// is returned. If ColumnsCount cannot be read the array is empty.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			int i = 0;
			string objName = null;
			string objClsName = null;

			// Convert.ToInt32 turns a null property into 0, and the catch turns a failed
			// conversion into 0. Either way the loop does not run.
			int ColumnsCount = 0;
			try {
				ColumnsCount = Convert.ToInt32(GetProperty("ColumnsCount"));
			}catch (Exception) {}

			ProxyTestObject[] proxyChildren = new ProxyTestObject[ColumnsCount];
			SiebelWrapperObject thisTestObj = theTestObject as SiebelWrapperObject;
			// Read once before the loop. On versions after 7.7 this is its own application call,
			// so every enumeration pays for a version lookup and a query.
			string activeControl = GetActiveControlName();
			for (; i < ColumnsCount; i++)
			{
				// Each index goes through GetColumnRepositoryNameByIndex, which rereads
				// ColumnsCount and range-checks it, so a column count that shrinks during the loop
				// makes it throw.
				objName = GetColumnRepositoryNameByIndex(i);
				objClsName = GetColumnType(objName);
				// GetColumnType throws when the column is unknown, which stops the whole child
				// enumeration.
				SiebelWrapperObject tTestObj = SiebelWrapperObject.AppendChild(thisTestObj, objClsName, objName);
				// Example: with columns A, B and C and active control B, A's proxy is stored
				// first. The array is then replaced by a one-element array holding B's proxy, so A
				// is discarded and C is never built.
				if (objName != null && objName.Equals(activeControl))
				{
					proxyChildren = null;
					proxyChildren = new ProxyTestObject[1];
					proxyChildren[0] = domain.GetProxy(tTestObj);
					break;
				}
				else
				{
					// Slot i matches column index i, so without an active-column match the array
					// stays in column order.
					proxyChildren[i] = domain.GetProxy(tTestObj);
				}
			}
			return proxyChildren;
		}

		public override Hashtable GetTestDataTypes()
		{
			// Extends the base table rather than replacing it. Hashtable.Add throws if the base
			// table already holds the same key.
			Hashtable testDataTypes = base.GetTestDataTypes();
			testDataTypes.Add (TESTDATA_SELECTEDTEXT, TESTDATA_SELECTEDTEXT_DESCRIPTION);

			return testDataTypes;
		}

		/// <summary>
		/// For selected text, row 0 of the returned grid is always added first, followed by each
		/// selected row shifted by one. Example: SelectedRows "2|5" gives display rows 0, 3 and 6.
		/// </summary>
		public override Rational.Test.Ft.Vp.ITestData GetTestData(string testDataType)
		{
			Log("GetTestData - " + testDataType);
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				return null;
			}
			string ODS = tTestObj.ODS;
			ITestData testData = null;

			// Called before the type check, so it runs for every data type, including those handed
			// on to the base.
			GetDataMethods();
			object vlivOutArgs = null;
			string error = null;
			if (testDataType == TESTDATA_SELECTEDTEXT)
			{
				// Submit fills vlivOutArgs with the reply and error with any message. A nonzero
				// return, a non-empty error or a null reply each give an empty text instead of a
				// table.
				int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ODS, "GetData", null, out vlivOutArgs, out error);
				if (ret == 0)
				{
					if (error == string.Empty || error == null)
					{
						if (vlivOutArgs != null)
						{
							TestDataTable td = new TestDataTable("Table data", "Table data", "TESTDATA_TABLE");
							// The reply is read as a rectangular array, with dimension 0 as rows
							// and dimension 1 as columns. Row 0 is always copied first.
							object[,] objViewData = vlivOutArgs as object[,];
							// Holds one row of cells and is reused, so the table receives the same
							// array for every added row.
							object[] selectedrows = new object[objViewData.GetUpperBound(1) + 1];
							// SelectedRows is split on '|'. One selected row gives one entry, and
							// an empty value gives a single empty entry that the catch below
							// handles.
							string[] indexes = GetProperty("SelectedRows").ToString().Split('|');
							// One slot more than the entries, for the leading row 0. An entry that
							// fails to parse leaves its slot at 0.
							int[] displayIndexes = new int[indexes.GetLength(0) + 1];
							displayIndexes[0] = 0;
							int totalCount = indexes.GetLength(0);
							for (int index = 0; index < totalCount; index++)
							{
								try
								{
									// Offset by one because row 0 of the data is always taken
									// first, ahead of the selected rows.
									displayIndexes[index + 1] = Convert.ToInt32(indexes[index]) + 1;
								}
								catch
								{
									// An empty selection string with more than two data rows falls
									// back to data row 1, the first row after row 0.
									if (totalCount == 1 && indexes[index].CompareTo("") == 0 && objViewData.GetUpperBound(0) > 1)
									{
										displayIndexes[index + 1] = 1;
									}
								}
							}
							// Example: SelectedRows is empty and the reply has 3 rows, so
							// displayIndexes is [0, 1]. Both rows pass the check below, and rows 0
							// and 1 are added. With only 2 rows, slot 1 stays 0 and only row 0 is
							// added.
							for (int rowCnt=0; rowCnt<totalCount+1; rowCnt++) 
							{
								for (int j=objViewData.GetLowerBound(1); j<=objViewData.GetUpperBound(1); j++) 
								{
									int rowIndex = displayIndexes[rowCnt];
									object cellData = objViewData[rowIndex,j];
									// Null cells become empty strings, so every column of an added
									// row holds a value.
									if (cellData == null) { cellData = String.Empty; }
									selectedrows[j] = cellData;
								}
								// Skips rows whose index stayed 0 because parsing failed, except
								// the always-kept row 0; for example rowCnt 1 with index 0 is
								// dropped.
								if (rowCnt <= displayIndexes[rowCnt])
								{
									td.Add(selectedrows);
								}
							}
							testData = td;
						}
						else
						{
							// A null reply gives an empty text rather than null, as do the error
							// cases below. Callers get null only when there is no wrapper.
							testData = new TestDataText("");
						}
					}
					else
					{
						testData = new TestDataText("");
					}
				}
				else
				{
					testData = new TestDataText("");
				}
			}
			else
			{
				// Other data types are left entirely to the base proxy.
				testData = base.GetTestData(testDataType);
			}

			return testData;
		}

		/// <summary>
		/// This and the next five commands share one pattern. With no wrapper they log and return;
		/// otherwise the command is sent with no argument and any reply is dropped.
		/// </summary>
		public void NextRowSet()
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::NextRowSet testObj is null. returning");
				return;
			}
			base.Submit(tTestObj.ODS, "NextRowSet", null);
		}

		public void LastRowSet()
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::LastRowSet testObj is null. returning");
				return;
			}
			base.Submit(tTestObj.ODS, "LastRowSet", null);
		}

		public void NextRow()
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::NextRow testObj is null. returning");
				return;
			}
			base.Submit(tTestObj.ODS, "NextRow", null);
		}

		public void PreviousRowSet()
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::PreviousRowSet testObj is null. returning");
				return;
			}
			base.Submit(tTestObj.ODS, "PreviousRowSet", null);
		}

		public void FirstRowSet()
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::FirstRowSet testObj is null. returning");
				return;
			}
			base.Submit(tTestObj.ODS, "FirstRowSet", null);
		}

		public void PreviousRow()
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::PreviousRow testObj is null. returning");
				return;
			}
			base.Submit(tTestObj.ODS, "PreviousRow", null);
		}

		/// <summary>
		/// Sent without argument and without checks, like the row-set commands above.
		/// </summary>
		public void ClickHier()
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::ClickHier testObj is null. returning");
				return;
			}
			base.Submit(tTestObj.ODS, "ClickHier", null);
		}

		/// <summary>
		/// Validates RowId against the visible row count before the object check; range is 0 to
		/// RowsCount minus one.
		/// </summary>
		public void ActivateRow(int RowId)
		{
			// RowsCount is reread on every call. A null property gives 0, which rejects every row
			// and reports the range [0..-1].
			int RowsCount = Convert.ToInt32(GetProperty("RowsCount"));
			if (RowId < 0 || RowId >= RowsCount)
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.ActivateRow({0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", RowId, RowsCount - 1));	
			}

			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::ActivateRow testObj is null. returning");
				return;
			}
			Submit(tTestObj.ODS, "ActivateRow", RowId);
		}

		public bool IsRowExpanded(int RowId)
		{
			int RowsCount = Convert.ToInt32(GetProperty("RowsCount"));
			if (RowId < 0 || RowId >= RowsCount)
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.IsRowExpanded({0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", RowId, RowsCount - 1));	
			}

			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::IsRowExpanded testObj is null. returning");
				// Reached only after the range check passes, so an out-of-range row throws rather
				// than returning false.
				return false;
			}
			// A null or non-bool reply makes this cast throw.
			return (bool)Submit(tTestObj.ODS, "IsRowExpanded", RowId);
		}

		public void DrillDownColumn(string ColumnName, int RowId)
		{
			// The column is checked before the row, so an unknown column with a bad row reports
			// the column error.
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.DrillDownColumn({0}, ..), Column {0} is not found", ColumnName));	
			}
			int RowsCount = Convert.ToInt32(GetProperty("RowsCount"));
			if (RowId < 0 || RowId >= RowsCount)
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebelList.DrillDownColumn(..,{0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", RowId, RowsCount - 1));	
			}

			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::DrillDownColumn testObj is null. returning");
				return;
			}
			// Arguments go column first, then row; DoubleClick sends them the other way round.
			Submit(tTestObj.ODS, "DrillDownColumn", ColumnName, RowId);
		}

		public void AscendSort(string ColumnName)
		{
			// The existence check is its own Submit, so each sort makes two calls to the
			// application.
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.AscendSort({0}),Column {0} is not found", ColumnName));	
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::AscendSort testObj is null. returning");
				return;
			}
			Submit(tTestObj.ODS, "AscendSort", ColumnName);
		}

		/// <summary>
		/// Mirrors AscendSort, including its column check, but sends the DescendSort command.
		/// </summary>
		public void DescendSort(string ColumnName)
		{
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.DescendSort({0}),Column {0} is not found", ColumnName));	
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::DescendSort testObj is null. returning");
				return;
			}
			Submit(tTestObj.ODS, "DescendSort", ColumnName);
		}

		public bool IsColumnExists(string ColumnName)
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::IsColumnExists testObj is null. returning");
				return false;
			}
			// A null reply counts as missing. With no wrapper this also returns false, so the
			// column-checked methods below throw SiebelItemNotFoundException before reaching their
			// own null-wrapper check.
			object exist = Submit(tTestObj.ODS, "IsColumnExists", ColumnName);
			if (exist == null)
			{
				return false;
			}
			return (bool)exist;
		}

		public bool IsColumnDrillDown(string ColumnName)
		{
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.IsColumnDrillDown({0}),Column {0} is not found", ColumnName));	
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::IsColumnDrillDown testObj is null. returning");
				return false;
			}
			// A null reply means the column is not a drill-down; any other reply is cast to bool.
			object isDrillDown = Submit(tTestObj.ODS, "IsColumnDrillDown", ColumnName);
			if (isDrillDown == null)
			{
				return false;
			}
			return (bool)isDrillDown;
		}

		/// <summary>
		/// Takes a UI name and makes no existence check. An unknown name yields whatever the
		/// application replies, with null mapped to an empty string.
		/// </summary>
		public string GetColumnRepositoryName(string ColumnUIName)
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::GetColumnRepositoryName testObj is null. returning");
				// Null here means there is no wrapper, while an empty string means the application
				// replied with null. The other string queries keep the same split.
				return null;
			}
			object colName = Submit(tTestObj.ODS, "GetColumnRepositoryName", ColumnUIName);
			if (colName == null)
			{
				return "";
			}
			return (string)colName;
		}

		public string GetColumnUIName(string ColumnName)
		{
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.GetColumnUIName({0}),Column {0} is not found", ColumnName));	
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::GetColumnUIName testObj is null. returning");
				return null;
			}
			object colUIName = Submit(tTestObj.ODS, "GetColumnUIName", ColumnName);
			if (colUIName == null)
			{
				return "";
			}
			return (string)colUIName;
		}

		public string GetColumnType(string ColumnName)
		{
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.GetColumnType({0}),Column {0} is not found", ColumnName));	
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::GetColumnType testObj is null. returning");
				return null;
			}
			// GetChildren passes this result as the child's ClassName when it appends the column
			// wrapper.
			object colType = Submit(tTestObj.ODS, "GetColumnType", ColumnName);
			if (colType == null)
			{
				return "";
			}
			return (string)colType;
		}

		/// <summary>
		/// Index must lie in 0 to ColumnsCount minus one; the count is read fresh on every call.
		/// </summary>
		public string GetColumnRepositoryNameByIndex(int ColumnIndex)
		{
			// Example: a ColumnsCount of 4 accepts indexes 0 to 3; index 4 throws and reports the
			// range [0..3].
			int ColumnsCount = Convert.ToInt32(GetProperty("ColumnsCount"));
			if (ColumnIndex < 0 || ColumnIndex >= ColumnsCount)
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebelList.GetColumnRepositoryNameByIndex({0}), Column index {0} is not valid; Valid range is [0..{1}];", ColumnIndex, ColumnsCount - 1));	
			}

			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::GetColumnRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			object name = Submit(tTestObj.ODS, "GetColumnRepositoryNameByIndex", ColumnIndex);
			if (name == null)
			{
				return "";
			}
			return (string)name;
		}

		public string GetColumnSort(string ColumnName)
		{
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.GetColumnSort({0}),Column {0} is not found", ColumnName));	
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::GetColumnSort testObj is null. returning");
				return null;
			}
			// The reply string is passed on as it comes; its form is set by the application.
			object strType = Submit(tTestObj.ODS, "GetColumnSort", ColumnName);
			if (strType == null)
			{
				return "";
			}
			return (string)strType;
		}
		
		public void SelectRow(int RowNum, string SelectType)
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::SelectRow testObj is null. returning");
				return;
			}
			// With no selection type the row is simply activated, including ActivateRow's range
			// check.
			if (SelectType == null || SelectType.Equals(String.Empty))
			{
				ActivateRow(RowNum);
				return;
			}
			// A non-empty SelectType is sent with the row number as given. No RowsCount range
			// check applies on this path.
			Submit(tTestObj.ODS, "SelectRow", RowNum, SelectType);
		}

		public string GetCellText(string ColumnName, int RowNum)
		{
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
						string.Format("SiebList.GetCellText({0}, ..),Column {0} is not found", ColumnName));	
			}
			// Same order as DrillDownColumn: the column check comes first, then the row range.
			// Arguments are sent column first.
			int RowsCount = Convert.ToInt32(GetProperty("RowsCount"));
			if (RowNum < 0 || RowNum >= RowsCount)
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebelList.GetCellText(..,{0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", RowNum, RowsCount - 1));	
			}

			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::GetCellText testObj is null. returning");
				return null;
			}
			object textStr = Submit(tTestObj.ODS, "GetCellText", ColumnName, RowNum);
			if (textStr == null)
			{
				return "";
			}
			return (string)textStr;
		}

		public string GetTotalsValue(string ColumnName)
		{
			if (!IsColumnExists(ColumnName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.GetTotalsValue({0}),Column {0} is not found", ColumnName));	
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::GetTotalsValue testObj is null. returning");
				return null;
			}
			// Takes only a column and makes no row check, since no row number is sent.
			object textStr = Submit(tTestObj.ODS, "GetTotalsValue", ColumnName);
			if (textStr == null)
			{
				return "";
			}
			return (string)textStr;
		}

		public int GetLastClickedRow()
		{
			// Within this class only SetLastClickedRow writes this value, so it stays -1 until
			// that is called on any list proxy.
			return SiebListProxy.lastClickedRow;
		}

		public void SetLastClickedRow(int val)
		{
			SiebListProxy.lastClickedRow = val;
		}

		/// <summary>
		/// Up to and including the 7.7 version the base lookup is used; later versions ask the list
		/// itself. Each call fetches the version from the application.
		/// </summary>
		public string GetActiveControlName()
		{
			if (compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) <= 0)
			{
				return base.GetActiveControlName();
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::ClickHier testObj is null. returning");
				return null;
			}
			// Sent with no argument. A null reply becomes an empty string, which GetChildren
			// matches only against a column whose repository name is empty.
			object ControlName = base.Submit(tTestObj.ODS, "GetActiveControlName", null);
			if (ControlName == null)
			{
				return "";
			}
			return (string)ControlName;
		}

		/// <summary>
		/// Throws on versions up to 7.7, before the object is checked.
		/// </summary>
		public void SetActiveControl(string ControlRepName)
		{
			if (compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version) <= 0)
			{
				throw new SiebelInvalidMethodException(
					string.Format("SetActiveControl() API is supported only from Siebel 7.8 onwards for SiebList Control"));	
			}
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::GetTotalsValue testObj is null. returning");
				return;
			}
			// Reached only on versions above the threshold and only with a wrapper; the name is
			// sent without a column check.
			Submit(tTestObj.ODS, "SetActiveControl", ControlRepName);
		}

		public void ToggleFrozenColumns(string ControlRepName)
		{
			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::ToggleFrozenColumns testObj is null. returning");
				return;
			}
			// Sends the control name with no existence test, unlike the sort methods.
			Submit(tTestObj.ODS, "ToggleFrozenColumns", ControlRepName);
		}	

		/// <summary>
		/// Same column and row checks as GetCellText, whose name the error messages also carry;
		/// arguments are sent row first, then column.
		/// </summary>
		public void DoubleClick(int rowNumber, string columnRepName)
		{
			if (!IsColumnExists(columnRepName))
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebList.GetCellText({0}, ..),Column {0} is not found", columnRepName));	
			}
			int RowsCount = Convert.ToInt32(GetProperty("RowsCount"));
			if (rowNumber < 0 || rowNumber >= RowsCount)
			{
				throw new SiebelItemNotFoundException(
					string.Format("SiebelList.GetCellText(..,{0}), Row index {0} is not valid or visible; Valid range is [0..{1}];", rowNumber, RowsCount - 1));	
			}

			SiebelWrapperObject tTestObj = theTestObject as SiebelWrapperObject;
			if (tTestObj == null)
			{
				Log("SiebList::DoubleClick testObj is null. returning");
				return;
			}
			Submit(tTestObj.ODS, "DoubleClick", rowNumber, columnRepName);
		}

        /// <summary>
        /// Returns the shared static array, so a caller that changes it changes the names for every
        /// list proxy.
        /// </summary>
        protected override object[] GetPropertyNames()
        {
            return m_properties;
        }
	}
}
