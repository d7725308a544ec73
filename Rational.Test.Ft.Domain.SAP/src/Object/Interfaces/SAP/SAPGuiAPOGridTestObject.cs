using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	/// <summary>
	/// Wrapper for an APO grid. Cells are given by column, then row, both from zero; a set of rows
	/// is a string such as "1,3-5".
	/// </summary>
	public class SAPGuiAPOGridTestObject : GuiTestObject
	{
		public SAPGuiAPOGridTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiAPOGridTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiAPOGridTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiAPOGridTestObject(TestObject obj) : base(obj) 
			    {}	
		
		public SAPGuiAPOGridTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		/// <summary>Sets the value of a cell.</summary>
		public virtual    void CellValue(System.Int32 column, System.Int32 row, System.String value)
		{
			// Recorded as SAP's CellValue call; the proxy's method is SetCellValue.
			 InvokeProxyWithGuiDelay("SetCellValue", "(IIL.String;)", new object[] {column, row, value}); 
		}

		/// <summary>Selects a cell.</summary>
		public virtual    void SelectCell(System.Int32 column, System.Int32 row)
		{
			 InvokeProxyWithGuiDelay("SelectCell", "(II)", new object[] {column, row}); 
		}

		/// <summary>Deselects a cell.</summary>
		public virtual    void DeselectCell(System.Int32 column, System.Int32 row)
		{
			 InvokeProxyWithGuiDelay("DeselectCell", "(II)", new object[] {column, row}); 
		}

		/// <summary>Selects a row.</summary>
		public virtual    void SelectRow(System.Int32 row)
		{
			 InvokeProxyWithGuiDelay("SelectRow", "(I)", new object[] {row}); 
		}

		/// <summary>Deselects a row.</summary>
		public virtual    void DeselectRow(System.Int32 row)
		{
			 InvokeProxyWithGuiDelay("DeselectRow", "(I)", new object[] {row}); 
		}

		/// <summary>Selects a column.</summary>
		public virtual    void SelectColumn(System.Int32 column)
		{
			 InvokeProxyWithGuiDelay("SelectColumn", "(I)", new object[] {column}); 
		}

		/// <summary>Deselects a column.</summary>
		public virtual    void DeselectColumn(System.Int32 column)
		{
			 InvokeProxyWithGuiDelay("DeselectColumn", "(I)", new object[] {column}); 
		}

		/// <summary>Selects all rows.</summary>
		public virtual    void SelectAll()
		{
			InvokeProxyWithGuiDelay("SelectAll");
		}

		/// <summary>Clears the selection of rows, columns and cells.</summary>
		public virtual    void ClearSelection()
		{
			InvokeProxyWithGuiDelay("ClearSelection");
		}

		/// <summary>Cuts the selected cells.</summary>
		public virtual    void Cut()
		{
			InvokeProxyWithGuiDelay("Cut");
		}

		/// <summary>Cancels the cut.</summary>
		public virtual    void CancelCut()
		{
			InvokeProxyWithGuiDelay("CancelCut");
		}

		/// <summary>The cell at a point of the screen, "column,row".</summary>
		public    System.String HitTest(System.Int32 xScreen, System.Int32 yScreen)
		{
			return (System.String)InvokeProxyWithGuiDelay("HitTest", "(II)", new object[] {xScreen, yScreen});
		}

		/// <summary>Scrolls the row to the first visible place.</summary>
		public virtual    void SetFirstVisibleRow(System.Int32 row)
		{
			 InvokeProxyWithGuiDelay("SetFirstVisibleRow", "(I)", new object[] {row}); 
		}

		/// <summary>Scrolls the column to the first visible place.</summary>
		public virtual    void SetFirstVisibleColumn(System.Int32 column)
		{
			 InvokeProxyWithGuiDelay("SetFirstVisibleColumn", "(I)", new object[] {column}); 
		}

		/// <summary>Selects the rows, such as "1,3-5".</summary>
		public virtual    void SetSelectedRows(System.String rows)
		{
			 InvokeProxyWithGuiDelay("SetSelectedRows", "(L.String;)", new object[] {rows}); 
		}

	}
} // namespace
