using System.Collections;
using System.Collections.Generic;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Documents;
using System.Windows.Controls;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary> Definition class for the tesdata of a WPF control. Please note that
	/// this is an internal class that should not be used outside the .NET Win
	/// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class ParagraphProxy : BlockProxy
    {		
		public ParagraphProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject):base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Returns null for a paragraph with no inlines.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
            ProxyTestObject[] children = null;
            InlineCollection inlines = ((Paragraph)theTestObject).Inlines;
            if (inlines != null && inlines.Count > 0)
			{
                IEnumerator<Inline> iEnum = inlines.GetEnumerator();
                // The array is sized from Count before enumerating, which relies on the collection
                // not changing during the loop.
                children = new ProxyTestObject[inlines.Count];
                int i = 0;
                while(iEnum.MoveNext())
                    children[i++] = domain.GetProxy(iEnum.Current, channel);
			}
			return children;
		}
	}
}
