/*
 * Maps a WPF TableRow to its cells as children: GetChildren casts the wrapped object, then asks
 * the domain for one proxy per cell, in index order, over this proxy's channel.
 */
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

using System.Windows.Documents;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class TableRowProxy: TextElementProxy
    {
        public TableRowProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject): 
            base(domain, channel, theTestObject) {
        }

        /// <summary>
        /// Need to return the cells as children.
        /// </summary>
        /// <returns>The list of 'TableCell' objects under the current table row</returns>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] children = null;
            TableCellCollection cells = ((TableRow)theTestObject).Cells;
            // A missing or empty Cells collection leaves children null instead of giving an empty
            // array.
            if (cells != null && cells.Count > 0)
            {
                children = new ProxyTestObject[cells.Count];
                int counter = 0;
                for (int i = 0; i < cells.Count; i++)
                {
                    // The counter always equals i here, so cell 2 lands in slot 2.
                    children[counter++] = domain.GetProxy(cells[i], channel);
                }
            }
            return children;
        }
    }
}
