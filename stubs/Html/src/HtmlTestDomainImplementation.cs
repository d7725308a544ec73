// Stand-in for the browser-side domains (HTML, Dojo, Flex, SAP portal), which are not here: it
// shows the page of widgets in page.txt, beside the program, and gives each widget a
// PageWidgetProxy.
using System.Collections;
using System.IO;

namespace Rational.Test.Ft.Domain.Html
{
	public class HtmlTestDomainImplementation : TestDomainImplementation
	{
		private ArrayList page;

		public HtmlTestDomainImplementation() : base("Html")
		{
			page = PageWidget.Load(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "page.txt"));
		}

		public override IEnumerator GetTopLevelObjects()
		{
			return page.GetEnumerator();
		}

		public override ProxyTestObject GetProxy(object theObject)
		{
			return new PageWidgetProxy(this, (PageWidget)theObject);
		}
	}
}
