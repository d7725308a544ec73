/*
 * Proxy for a table control, mapped with the role "Table". Its children are the row controls found
 * by walking the accessible tree depth first and stopping at each ".Row" class. Grid test data is
 * built from those rows and the full text of their cells: the first row becomes the column headers
 * if any of its cells is a ".Columnheader", and otherwise it is an ordinary data row. Action
 * arguments are the click point made relative to the table's screen rectangle.
 */
using System;
using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Sys.Graphical;
using Message = Rational.Test.Ft.Util.Message;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
	public class TableProxy : GenericProxy
	{
        /// <summary>
        /// Key for grid test data, offered alongside plain text.
        /// </summary>
        protected const String TESTDATA_GRID = "grid";
        protected String TESTDATA_GRID_DESCRIPTION = Message.Fmt("pdfsupport.tableproxy.grid");
		public TableProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
			: base(domain, channel, theTestObject)
		{			
		}

        public override bool ShouldBeMapped()
        {
            return true;
        }

        public override String GetRole()
        {
            return "Table";
        }

        public override ProxyTestObject[] GetChildren()
        {
            ArrayList tableChildren = new ArrayList();
            GetTableChildren((IWinControl)GetObject(), tableChildren);
            return (ProxyTestObject[])tableChildren.ToArray(typeof(ProxyTestObject));
        }

        /// <summary>
        /// Recursive search. A control that is itself a row is added without looking inside it, so
        /// rows nested in rows are never collected. Rows are kept in tree order, and null ends the
        /// branch.
        /// </summary>
        private void GetTableChildren(IWinControl ctrl, ArrayList tableChildrenList)
        {
            if (ctrl == null) 
            {
                return;
            }
            if (".Row".Equals(ctrl.ClassName)) 
            {
                ProxyTestObject child = domain.GetProxy(ctrl, channel);
                tableChildrenList.Add(child);
                return;
            }
            else 
            {
                // Children that are not rows are searched recursively, so rows inside intermediate
                // containers are still found.
                IWinControl[] accessibleChildren = ctrl.AccessibleChildren;
                for(int index = 0; index < accessibleChildren.Length; ++index) 
                {
                    IWinControl accessibleChild = accessibleChildren[index];
                    String childClassName = (string)accessibleChildren[index].ClassName;
                    if (".Row".Equals(childClassName))
                    {
                        ProxyTestObject child = domain.GetProxy(accessibleChild, channel);
                        tableChildrenList.Add(child);
                    }
                    else
                    {
                        GetTableChildren(accessibleChild, tableChildrenList);
                    }
                }
            }
        }

        /// <summary>
        /// With the table at screen (100,50), a click at (130,70) gives the single argument
        /// (30,20).
        /// </summary>
        protected override ArrayList GetActionArgs(Point point)
        {
            ArrayList args = new ArrayList(2);
            Rectangle relativeToApplicationRect = GetScreenRectangle();
            args.Add(new Point(point.X - relativeToApplicationRect.Left, point.Y - relativeToApplicationRect.Top));
            return args;
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable tableTestData = new HashtableEx();
            tableTestData.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            tableTestData.Add(TESTDATA_GRID, TESTDATA_GRID_DESCRIPTION);
            return tableTestData;
        }

        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = null;
            String fullText = null;

            switch (testDataType)
            {
                case TESTDATA_TEXT:
                    fullText = GetFullText((IWinControl)GetObject());
                    testData = new TestDataText(fullText);
                    break;
                
                case TESTDATA_GRID:
                    // Null for a table that has no rows.
                    testData = getTableGridTestData();
                    break;
                
                default:
                    break;
            }
            return testData;
        }

        /// <summary>
        /// The casts require the domain to produce TableRowProxy objects for rows and
        /// TableCellProxy objects for their children.
        /// </summary>
        private ITestDataTable getTableGridTestData()
        {
            TestDataTable tableTestData = new TestDataTable(TESTDATA_GRID, TESTDATA_GRID, "");
            ProxyTestObject[] rows = GetChildren();
            // Null rather than an empty table when there are no rows.
            if (rows == null || rows.Length == 0)
            {
                return null;
            }

            // first get the headers
            TableRowProxy headerRow = (TableRowProxy)rows[0];
            ProxyTestObject[] headerCells = headerRow.GetChildren();
            String[] headerValues = new String[headerCells.Length];
            // A single ".Columnheader" cell is enough to treat the whole first row as headers.
            bool bHeaders = false;
            for (int index = 0; index < headerCells.Length; ++index)
            {
                TableCellProxy cell = (TableCellProxy)headerCells[index];
                IWinControl ctrl = (IWinControl)cell.GetObject();
                if (".Columnheader".Equals(ctrl.ClassName))
                {
                    bHeaders = true;
                }
                headerValues[index] = GetFullText((IWinControl)cell.GetObject());
            }
            // A first row with no cells adds nothing.
            if (headerValues.Length > 0)
            {
                if (bHeaders)
                {
                    tableTestData.SetColumnHeaders(headerValues);
                }
                else
                {
                    // Without headers, the first row is kept as data. Three rows with no header
                    // cells give three data rows; with a header cell they give headers plus two
                    // rows.
                    tableTestData.Add(headerValues);
                }
            }
            // now for all the rows
            for (int index = 1; index < rows.Length; ++index)
            {
                // Starts at 1 because row 0 was handled above.
                TableRowProxy tableRow = (TableRowProxy)rows[index];
                ProxyTestObject[] currCells = tableRow.GetChildren();
                String[] cellValues = new String[currCells.Length];
                for (int cellIndex = 0; cellIndex < currCells.Length; ++cellIndex)
                {
                    TableCellProxy cell = (TableCellProxy)currCells[cellIndex];
                    cellValues[cellIndex] = GetFullText((IWinControl)cell.GetObject());
                }
                // Rows are added with their own cell counts, so ragged rows stay ragged.
                tableTestData.Add(cellValues); 
            }

            // Every cell is a comparison region.
            tableTestData.AddComparisonRegion(TestDataTableRegion.AllCells());
            tableTestData.SetCompareBothByLeftRegions(false);
            return tableTestData;
        }
    }
}
