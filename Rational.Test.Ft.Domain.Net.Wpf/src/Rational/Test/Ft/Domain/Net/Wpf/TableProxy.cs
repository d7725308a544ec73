using System.Collections.Generic;
using System.Windows.Documents;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class TableProxy: ParagraphProxy
    {
        public TableProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject): 
            base(domain, channel, theTestObject) {
        }

        /// <summary>
        /// NOTE: Please dont call other UI methods in this routine since this 
        /// would cause a deadlock at packaged object in O3. Deadlock would also be 
        /// caused by the callback methods being put on the manager (instrumentable) 
        /// thread.
        /// </summary>
       
        private List<TableCell> getChildCells()
        {
            List<TableCell> childCells = new List<TableCell>();
            Table table = (Table)theTestObject;
            // Checking for RowGroups!=null would not help since this
            // property is initialized to a default list, hence we checking
            // for count==0 to make sure that there are no children.
            TableRowGroupCollection rowGroups = table.RowGroups;
            if (rowGroups != null && rowGroups.Count > 0)
            {
                foreach(TableRowGroup routeGroup in rowGroups)
                {
                    TableRowCollection rows = routeGroup.Rows;
                    if (rows != null && rows.Count > 0)
                    {
                        foreach (TableRow row in rows)
                        {
                            TableCellCollection cells = row.Cells;
                            if(cells !=null && cells.Count > 0)
                            {
                                foreach (TableCell cell in cells)
                                {
                                    childCells.Add(cell);
                                }
                            }
                        }
                    }
                }
            }
            return childCells;
        }

        /// <summary>
        /// Need to return the table cells as children.
        /// </summary>
        /// <returns>The list of 'TableCell' objects under the current table</returns>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] children = null;
            List<TableCell> childCells = getChildCells();
            if(childCells.Count > 0)
            {
                int counter=0;
                children = new ProxyTestObject[childCells.Count];
                foreach (TableCell cell in childCells)
                {
                    children[counter++] = domain.GetProxy(cell, channel);
                }
            }
            return children;
        }
    }
}
