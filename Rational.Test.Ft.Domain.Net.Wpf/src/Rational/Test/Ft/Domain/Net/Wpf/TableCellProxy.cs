/*
 * Exposes a WPF TableCell's blocks as test-object children: GetChildren casts the wrapped object
 * to TableCell and asks the domain for a proxy of each block, in collection order, over this
 * proxy's channel.
 */
using System.Collections;

using System.Windows;
using System.Windows.Documents;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class TableCellProxy: TextElementProxy
    {
        public TableCellProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject): 
            base(domain, channel, theTestObject) {
        }

        /// <summary>
        /// Returns one child per block in the cell, or null when the cell has no blocks.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] children = null;
            TableCell cell = (TableCell)theTestObject;
            BlockCollection blocks = cell.Blocks;
            if (blocks != null && blocks.Count > 0)
            {
                System.Collections.Generic.IEnumerator<Block> blockEnum = blocks.GetEnumerator();
                // The array is sized from Count before enumerating, so each block fills exactly
                // one slot.
                children = new ProxyTestObject[blocks.Count];
                int counter = 0;
                while (blockEnum.MoveNext())
                {
                    // For a cell with three blocks, slots 0, 1 and 2 are filled in block order.
                    children[counter++] = domain.GetProxy(blockEnum.Current, channel);
                }
            }

            return children;
        }
    }
}
