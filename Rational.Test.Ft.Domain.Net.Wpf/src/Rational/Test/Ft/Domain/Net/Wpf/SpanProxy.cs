/*
 * Exposes a WPF Span's inline elements as child test objects, each wrapped in the proxy that the
 * domain returns for it.
 */
using System;

using System.Windows;
using System.Windows.Documents;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Net.Wpf {

	/// <summary>
	/// Dotnet Span class
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class SpanProxy : TextElementProxy {
		public SpanProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {
		}

		/// <summary>
		/// Returns null rather than an empty array when the Span has no inlines. Otherwise the
		/// array is sized by Count and filled in enumeration order; for example, Run, Bold, Run
		/// gives three proxies in that order.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			ProxyTestObject[] children = null;
			InlineCollection inlines = ((Span)theTestObject).Inlines;
			if (inlines != null && inlines.Count > 0) {
				System.Collections.Generic.IEnumerator<Inline> inlineEn = inlines.GetEnumerator();
				children = new ProxyTestObject[inlines.Count];
				int i = 0;
				while (inlineEn.MoveNext()) {
					children[i++] = domain.GetProxy(inlineEn.Current, channel);
				}
			}
			return children;
		}
	}
}
