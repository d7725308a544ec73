/*
 * Lists each PageContent of a WPF FixedDocument, in page order, as a test-object child.
 */
using System.Windows.Documents;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class FixedDocumentProxy : FrameworkContentElementProxy
	{
		FixedDocument myFixedDoc;
		
		public FixedDocumentProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
			// The cast happens once here, so an object that is not a FixedDocument fails at
			// construction rather than later in GetChildren.
			myFixedDoc = (FixedDocument) theTestObject;
		}
		
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] children = null;
			PageContentCollection docPageViews = myFixedDoc.Pages;
			
			// An empty page collection yields null, not an empty array.
			if (docPageViews != null && docPageViews.Count > 0)
			{
				PageContent docPageView = null;
				children = new ProxyTestObject[docPageViews.Count];
				for (int i = 0; i < docPageViews.Count; i++)
				{
					docPageView = docPageViews[i];
					children[i] = domain.GetProxy(docPageView, channel);
				}
			}
			return children;
		}
	}
}
