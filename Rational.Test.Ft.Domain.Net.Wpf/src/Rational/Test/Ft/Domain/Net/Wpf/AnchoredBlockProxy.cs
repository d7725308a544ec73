using System;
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
	/// Spy definition for System.Windows.Documents.AnchoredBlock
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class AnchoredBlockProxy : TextElementProxy
	{
		public AnchoredBlockProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Provides the children of the of the current Visual object.
		/// </summary>
		/// <returns><c>ProxyTestObject[]</c> containing all the children, or <c>null</c> if there is no children</returns>
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] returnChildren=null;
			System.Windows.Documents.BlockCollection blocks=((System.Windows.Documents.AnchoredBlock)theTestObject).Blocks;
			if (blocks!=null && blocks.Count>0)
			{
				IEnumerator<System.Windows.Documents.Block> eN=blocks.GetEnumerator();
				// The array is sized from Count before enumerating. This assumes the collection
				// does not change while the loop runs.
				returnChildren=new ProxyTestObject[blocks.Count];
				int i=0;
				while (eN.MoveNext())
				{
					returnChildren[i++]=domain.GetProxy(eN.Current,channel);
				}
				//BlockCollection cannot be cast to an Array
			}
			return returnChildren;
		}
	}
}
