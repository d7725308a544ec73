/*
 * Exposes the neighbours of a WPF document Block as test objects: the next block, the previous
 * block and the whole collection the block sits in, each wrapped through the domain's GetProxy on
 * the same channel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Value = Rational.Test.Ft.Value;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using System.Windows.Automation;
using System.Windows.Forms;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Spy definition for System.Windows.Documents.Block
	/// Abstract Class
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class BlockProxy : FrameworkContentElementProxy
	{
		public BlockProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public ProxyTestObject NextBlock()
		{
			ProxyTestObject returnChild=null;
			System.Windows.Documents.Block child=((System.Windows.Documents.Block)theTestObject).NextBlock;
			// The first and last blocks have no neighbour on one side, which is reported as null
			// rather than as an empty proxy.
			if (child!=null)
			{
				returnChild=domain.GetProxy(child,channel);
			}
			return returnChild;
		}

		public ProxyTestObject PreviousBlock()
		{
			ProxyTestObject returnChild=null;
			System.Windows.Documents.Block child=((System.Windows.Documents.Block)theTestObject).PreviousBlock;
			if (child!=null)
			{
				returnChild=domain.GetProxy(child,channel);
			}
			return returnChild;
		}

		/// <summary>
		/// The collection includes this block itself; when it is null or empty the method returns
		/// null instead of an empty array.
		/// </summary>
		public ProxyTestObject[] SiblingBlocks()
		{
			ProxyTestObject[] returnChildren=null;
			System.Windows.Documents.BlockCollection children=((System.Windows.Documents.Block)theTestObject).SiblingBlocks;
			if (children!=null && children.Count>0)
			{
				IEnumerator<System.Windows.Documents.Block> eN=children.GetEnumerator();
				// The array is sized from Count and filled in enumeration order.
				returnChildren=new ProxyTestObject[children.Count];
				int i=0;
				while (eN.MoveNext())
				{
					returnChildren[i++]=domain.GetProxy(eN.Current,channel);
				}
			}
			return returnChildren;
		}
	}
}
