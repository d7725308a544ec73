/*
 * Exposes a flow-document List as a ParagraphProxy whose children are its list items, each turned
 * into a proxy by the domain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows;
using System.Windows.Documents;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// <para>Child Controls: <see cref="ListItemProxy"/></para>
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class ListProxy : ParagraphProxy
    {
        public ListProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        { }

        #region Proxy Implementation

        /// <summary>
        /// Returns one proxy per ListItem, in list order, on this proxy's channel; returns null for
        /// a list with no items.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] vResult = null;
            ListItemCollection listItemsColl = ((List)this.theTestObject).ListItems;
            if (listItemsColl != null && listItemsColl.Count > 0)
            {
                IEnumerator<ListItem> enumerator = listItemsColl.GetEnumerator();
                // Count sizes the array before enumeration, and the counter fills the slots in the
                // same order as the enumerator.
                vResult = new ProxyTestObject[listItemsColl.Count];
                int count = 0;
                while (enumerator.MoveNext())
                {
                    vResult[count++] = domain.GetProxy(enumerator.Current, this.channel);
                }
            }

            return vResult;
        }

        #endregion
    }
}
