using System.Collections.Generic;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using System.Windows.Documents;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary> Definition class for the tesdata of a WPF control. Please note that
	/// this is an internal class that should not be used outside the .NET Win
	/// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class SectionProxy : BlockProxy
    {		
		public SectionProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject):base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Returns null when the section has no blocks; otherwise one proxy per block in document
		/// order.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
            ProxyTestObject[] children = null;
            BlockCollection blocks = ((Section)theTestObject).Blocks;
            if (blocks != null && blocks.Count > 0)
			{
                IEnumerator<Block> iEnum = blocks.GetEnumerator();
                children = new ProxyTestObject[blocks.Count];
                int i = 0;
                while(iEnum.MoveNext())
                    children[i++] = domain.GetProxy(iEnum.Current, channel);
			}
			return children;
		}
	}
}
