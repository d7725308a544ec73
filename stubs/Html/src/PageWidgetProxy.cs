// Stand-in for the page-side proxies of the browser-side domains: it logs each action call it
// receives and answers getters from the widget's state.
using System.Collections;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Html
{
	public class PageWidgetProxy : ProxyTestObject
	{
		private HtmlTestDomainImplementation domain;
		private PageWidget widget;

		public PageWidgetProxy(HtmlTestDomainImplementation domain, PageWidget widget) : base(widget)
		{
			this.domain = domain;
			this.widget = widget;
		}

		/// <summary>
		/// The proxy's own methods (GetTestData ...) are reached as usual. Of the page-side ones,
		/// getAutomationChildAt(i) gives the i-th child, getX() the property x of the widget, and
		/// setText(s) sets its text; every call but a getter is logged as an action the widget
		/// received.
		/// </summary>
		public override object InvokeMethod(string method, string methodSignature, object[] args)
		{
			try
			{
				return base.InvokeMethod(method, methodSignature, args);
			}
			catch (UnsupportedMethodException)
			{
			}
			if (method == "getAutomationChildAt")
				return domain.GetProxy(widget.GetChildren()[(int)args[0]]);
			if (method.StartsWith("get"))
				return widget.GetProperties()[char.ToLowerInvariant(method[3]) + method.Substring(4)];
			TestLog.LogInfo(widget.GetProperties()[".id"] + " received " + method + " " + (methodSignature == null ? "" : methodSignature + " ") + Format(args ?? new object[0]));
			if (method == "setText")
				widget.GetProperties()["text"] = args[0];
			return null;
		}

		private static string Format(object value)
		{
			if (value is string)
				return "\"" + value + "\"";
			if (!(value is object[]))
				return value == null ? "null" : value.ToString();
			ArrayList items = new ArrayList();
			foreach (object item in (object[])value)
				items.Add(Format(item));
			return "[" + string.Join(", ", (string[])items.ToArray(typeof(string))) + "]";
		}

		public override TestDomainImplementation GetTestDomain()
		{
			return domain;
		}

		public override string GetTestObjectClassName()
		{
			return widget.GetTestObjectClassName();
		}

		public override ProxyTestObject[] GetChildren()
		{
			ArrayList children = new ArrayList();
			foreach (PageWidget child in widget.GetChildren())
				children.Add(domain.GetProxy(child));
			return (ProxyTestObject[])children.ToArray(typeof(ProxyTestObject));
		}

		public override Hashtable GetRecognitionProperties()
		{
			return widget.GetProperties();
		}

		public override ITestData GetTestData(string testDataType)
		{
			return testDataType == "text" ? new TestDataText((string)widget.GetProperties()["text"]) : base.GetTestData(testDataType);
		}
	}
}
