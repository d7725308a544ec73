/*
 * Exposes the rows of a WPF table row group to the test domain as child proxies, each built
 * through the domain for the same channel.
 */
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using System.Windows.Documents;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class TableRowGroupProxy: TextElementProxy
    {
        public TableRowGroupProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject): 
            base(domain, channel, theTestObject) {
        }
        /// <summary>
        /// Need to return the rows as children.
        /// </summary>
        /// <returns>The list of 'TableRow' objects under the current table rowgroup</returns>
        public override ProxyTestObject[] GetChildren()
        {
            // Stays null, not an empty array, when the group has no rows, so callers must handle
            // null.
            ProxyTestObject[] children = null;
            TableRowCollection rows = ((TableRowGroup)theTestObject).Rows;
            if (rows != null && rows.Count > 0)
            {
                children = new ProxyTestObject[rows.Count];
                int counter = 0;
                for (int i = 0; i < rows.Count; i++)
                {
                    // The counter advances in step with i, so child k is the proxy for row k.
                    children[counter++] = domain.GetProxy(rows[i], channel);
                }
            }
            return children;
        }
    }
}
