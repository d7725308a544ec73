/*
 * Exposes a flow-document ListItem as a ParagraphProxy whose children are the blocks it contains,
 * such as paragraphs and nested lists.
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
    /// <para>Child Controls: <see cref="ParagraphProxy"/> and nested <see cref="ListProxy"/></para>
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class ListItemProxy : ParagraphProxy
    {
        public ListItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        { }

        /// <summary>
        /// Returns one proxy per block, in block order, each made by the domain on this proxy's
        /// channel; returns null when the item has no blocks.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] vResult = null;
            BlockCollection subBlocks = ((ListItem)this.theTestObject).Blocks;
            if (subBlocks != null && subBlocks.Count > 0)
            {
                IEnumerator<Block> enumerator = subBlocks.GetEnumerator();
                // The array is sized from Count before enumerating, so each block fills exactly
                // one slot in order.
                vResult = new ProxyTestObject[subBlocks.Count];
                int count = 0;
                while (enumerator.MoveNext())
                {
                    vResult[count++] = domain.GetProxy(enumerator.Current, this.channel);
                }
            }

            return vResult;
        }
    }
}
