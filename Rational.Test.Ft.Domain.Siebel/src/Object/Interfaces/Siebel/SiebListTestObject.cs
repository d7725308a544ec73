using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebListTestObject
	/// <summary>
	/// SiebListTestObject is a type of SiebTestObject used for working with SiebList controls.
	/// </summary>
	public class SiebListTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebList test object.
		/// </summary>
		public const string CLASSNAME = "SiebList";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebListTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebList.</param>
		public SiebListTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebListTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebList.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebList.</param>
		public SiebListTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebListTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebList.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebList.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebList.</param>
		public SiebListTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebListTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebListTestObject.</param>
		public SiebListTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebListTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebListTestObject from.</param>
		public SiebListTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method NextRowSet
		/// <summary>
		/// Calls the <b>NextRowSet</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void NextRowSet(		)
		{
			// Takes no arguments, and the result is discarded.
			InvokeProxyWithGuiDelay("NextRowSet");
		}
		#endregion Method NextRowSet

		#region Method LastRowSet
		/// <summary>
		/// Calls the <b>LastRowSet</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void LastRowSet(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("LastRowSet");
		}
		#endregion Method LastRowSet

		#region Method NextRow
		/// <summary>
		/// Calls the <b>NextRow</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void NextRow(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("NextRow");
		}
		#endregion Method NextRow

		#region Method PreviousRowSet
		/// <summary>
		/// Calls the <b>PreviousRowSet</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void PreviousRowSet(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("PreviousRowSet");
		}
		#endregion Method PreviousRowSet

		#region Method FirstRowSet
		/// <summary>
		/// Calls the <b>FirstRowSet</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void FirstRowSet(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("FirstRowSet");
		}
		#endregion Method FirstRowSet

		#region Method PreviousRow
		/// <summary>
		/// Calls the <b>PreviousRow</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void PreviousRow(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("PreviousRow");
		}
		#endregion Method PreviousRow

		#region Method ClickHier
		/// <summary>
		/// Calls the <b>ClickHier</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ClickHier(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("ClickHier");
		}
		#endregion Method ClickHier

		#region Method ActivateRow
		/// <summary>
		/// Calls the <b>ActivateRow</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ActivateRow(	int RowId	)
		{
			// The row is given as an int id, boxed to match "(I;)".
			object[] parameters = new object[]{RowId};
			InvokeProxyWithGuiDelay("ActivateRow", "(I;)", parameters);
		}
		#endregion Method ActivateRow

		#region Method IsRowExpanded
		/// <summary>
		/// Calls the <b>IsRowExpanded</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual bool IsRowExpanded(	int RowId	)
		{
			// The result is unboxed to bool, so a null result throws.
			object[] parameters = new object[]{RowId};
			return (bool)(InvokeProxyWithGuiDelay("IsRowExpanded", "(I;)", parameters));
		}
		#endregion Method IsRowExpanded

		#region Method DrillDownColumn
		/// <summary>
		/// Calls the <b>DrillDownColumn</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void DrillDownColumn(	string ColumnName	, 	int RowId	)
		{
			// The column name comes before the row id, matching "(L.String;I;)". Swapping them
			// breaks the call.
			object[] parameters = new object[]{ColumnName, RowId};
			InvokeProxyWithGuiDelay("DrillDownColumn", "(L.String;I;)", parameters);
		}
		#endregion Method DrillDownColumn

		#region Method AscendSort
		/// <summary>
		/// Calls the <b>AscendSort</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void AscendSort(	string ColumnName	)
		{
			// The column is addressed by name.
			object[] parameters = new object[]{ColumnName};
			InvokeProxyWithGuiDelay("AscendSort", "(L.String;)", parameters);
		}
		#endregion Method AscendSort

		#region Method DescendSort
		/// <summary>
		/// Calls the <b>DescendSort</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void DescendSort(	string ColumnName	)
		{
			// The column is addressed by name.
			object[] parameters = new object[]{ColumnName};
			InvokeProxyWithGuiDelay("DescendSort", "(L.String;)", parameters);
		}
		#endregion Method DescendSort

		#region Method IsColumnExists
		/// <summary>
		/// Calls the <b>IsColumnExists</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual bool IsColumnExists(	string ColumnName	)
		{
			// The result is unboxed to bool, so a null result throws.
			object[] parameters = new object[]{ColumnName};
			return (bool)(InvokeProxyWithGuiDelay("IsColumnExists", "(L.String;)", parameters));
		}
		#endregion Method IsColumnExists

		#region Method IsColumnDrillDown
		/// <summary>
		/// Calls the <b>IsColumnDrillDown</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual bool IsColumnDrillDown(	string ColumnName	)
		{
			// The result is unboxed to bool, so a null result throws.
			object[] parameters = new object[]{ColumnName};
			return (bool)(InvokeProxyWithGuiDelay("IsColumnDrillDown", "(L.String;)", parameters));
		}
		#endregion Method IsColumnDrillDown

		#region Method GetColumnRepositoryName
		/// <summary>
		/// Calls the <b>GetColumnRepositoryName</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetColumnRepositoryName(	string ColumnName	)
		{
			// The column name is used to look up its repository name.
			object[] parameters = new object[]{ColumnName};
			return (string)(InvokeProxyWithGuiDelay("GetColumnRepositoryName", "(L.String;)", parameters));
		}
		#endregion Method GetColumnRepositoryName

		#region Method GetColumnUIName
		/// <summary>
		/// Calls the <b>GetColumnUIName</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetColumnUIName(	string ColumnName	)
		{
			// The column name is used to look up its UI name.
			object[] parameters = new object[]{ColumnName};
			return (string)(InvokeProxyWithGuiDelay("GetColumnUIName", "(L.String;)", parameters));
		}
		#endregion Method GetColumnUIName

		#region Method GetColumnType
		/// <summary>
		/// Calls the <b>GetColumnType</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetColumnType(	string ColumnName	)
		{
			// The type comes back as a string.
			object[] parameters = new object[]{ColumnName};
			return (string)(InvokeProxyWithGuiDelay("GetColumnType", "(L.String;)", parameters));
		}
		#endregion Method GetColumnType

		#region Method GetColumnRepositoryNameByIndex
		/// <summary>
		/// Calls the <b>GetColumnRepositoryNameByIndex</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetColumnRepositoryNameByIndex(	int ColumnIndex	)
		{
			object[] parameters = new object[]{ColumnIndex};
			return (string)(InvokeProxyWithGuiDelay("GetColumnRepositoryNameByIndex", "(I;)", parameters));
		}
		#endregion Method GetColumnRepositoryNameByIndex

		#region Method GetColumnSort
		/// <summary>
		/// Calls the <b>GetColumnSort</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetColumnSort(	string ColumnName	)
		{
			// The sort state comes back as a string.
			object[] parameters = new object[]{ColumnName};
			return (string)(InvokeProxyWithGuiDelay("GetColumnSort", "(L.String;)", parameters));
		}
		#endregion Method GetColumnSort

		#region Method SelectRow
		/// <summary>
		/// Calls the <b>SelectRow</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SelectRow(	int RowNum	, 	string SelectType	)
		{
			// The int row comes first, then the string type. This is the reverse of
			// DrillDownColumn's order.
			object[] parameters = new object[]{RowNum, SelectType};
			InvokeProxyWithGuiDelay("SelectRow", "(I;L.String;)", parameters);
		}
		#endregion Method SelectRow

		#region Method GetCellText
		/// <summary>
		/// Calls the <b>GetCellText</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetCellText(	string ColumnName	, 	int RowNum	)
		{
			// The column name comes first, then the row number.
			object[] parameters = new object[]{ColumnName, RowNum};
			return (string)(InvokeProxyWithGuiDelay("GetCellText", "(L.String;I;)", parameters));
		}
		#endregion Method GetCellText

		#region Method GetTotalsValue
		/// <summary>
		/// Calls the <b>GetTotalsValue</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetTotalsValue(	string ColumnName	)
		{
			// The totals value is returned as a string, not as a number.
			object[] parameters = new object[]{ColumnName};
			return (string)(InvokeProxyWithGuiDelay("GetTotalsValue", "(L.String;)", parameters));
		}
		#endregion Method GetTotalsValue

		#region Method GetActiveControlName
		/// <summary>
		/// Calls the <b>GetActiveControlName</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetActiveControlName(		)
		{
			// The result is returned as a string, and null passes through.
			return (string)(InvokeProxyWithGuiDelay("GetActiveControlName"));
		}
		#endregion Method GetActiveControlName

		#region Method SetActiveControl
		/// <summary>
		/// Calls the <b>SetActiveControl</b> method in the <b>SiebList</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetActiveControl(	string ControlRepName	)
		{
			// The argument is a repository name.
			object[] parameters = new object[]{ControlRepName};
			InvokeProxyWithGuiDelay("SetActiveControl", "(L.String;)", parameters);
		}
		#endregion Method SetActiveControl

		/// <summary>
		/// Calls the <b>ToggleFrozenColumns</b> method in the <b>SiebList</b> test object.  
		/// </summary>
		/// <param name="columnRepName">
		/// The repository name of the column within the list that will toggle between
		/// freezing and unfreezing the columns.
		/// </param>
		public void ToggleFrozenColumns(string columnRepName)
		{
			// The argument is the column's repository name.
			object[] parameters = new object[] {columnRepName};
			InvokeProxyWithGuiDelay("ToggleFrozenColumns", "(L.String;)", parameters);
		}

		/// <summary>
		/// Calls the <b>DoubleClick</b> method in the <b>SiebList</b> test object.  
		/// </summary>
		/// <param name="rowNumber">The List Row Number.</param>
		/// <param name="columnRepName">The Column Repository Name.</param>
		public void DoubleClick(int rowNumber, string columnRepName)
		{
			// The row number comes first, then the column name, matching "(I;L.String;)".
			object[] parameters = new object[] {rowNumber, columnRepName};
			InvokeProxyWithGuiDelay("DoubleClick", "(I;L.String;)", parameters);
		}
		#endregion Proxy Methods

	}
	#endregion Class SiebListTestObject
}
