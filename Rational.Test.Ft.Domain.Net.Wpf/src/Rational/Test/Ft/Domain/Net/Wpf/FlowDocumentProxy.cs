/*
 * Reports a FlowDocument's top-level blocks as its children in the test object hierarchy, turning
 * each block into a proxy through the domain, in document order.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class FlowDocumentProxy : FrameworkContentElementProxy
	{
		public FlowDocumentProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}
		
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] children = null;
			BlockCollection grandChildren = ((FlowDocument)theTestObject).Blocks;
			// A missing or empty block collection leaves the result null rather than an empty
			// array, as the fixed document and page proxies do.
			if (grandChildren != null && grandChildren.Count > 0)
			{
				// The array is sized from Count before enumerating, which assumes the block
				// collection does not change during the loop.
				IEnumerator<Block> grandChildrenEnum = grandChildren.GetEnumerator();
				children = new ProxyTestObject[grandChildren.Count];
				int idx = 0;
                
				while (grandChildrenEnum.MoveNext())
				{
					children[idx++] = domain.GetProxy(grandChildrenEnum.Current, channel);
				}
			}
			return children;		
		}
	}
}
