/*
 * Exposes a WPF Page to the test framework. A page whose Content is a visual element reports that
 * element as its single child; otherwise the base proxy's children are used. The page Title is
 * added as a text data type, and other data types fall through to the base.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Media;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class PageProxy : FrameworkElementProxy
    {
        public PageProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        /// <summary>
        /// Content that is null or not a Visual, such as a plain string, falls back to the base
        /// proxy's children.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] children = null;
            Page page = (Page)theTestObject;
            if (page.Content != null && page.Content is Visual)
            {
                children = new ProxyTestObject[1];
                children[0] = domain.GetProxy(page.Content, channel);
            }
            else
            {
                children = base.GetChildren();
            }
            return children;
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable hashtable = base.GetTestDataTypes();
            hashtable.Add(TESTDATA_TITLE, TESTDATA_TITLE_DESCRIPTION);
            return hashtable;
        }

        public override ITestData GetTestData(string testDataType)
        {
            // This placeholder is replaced in both branches below.
            ITestData testData = new TestData();
            if (testDataType == TESTDATA_TITLE)
            {
                Page page = (Page)theTestObject;
                // Title is passed as it stands, including when it is null or empty.
                testData = new TestDataText(page.Title);
            }
            else
            {
                testData = base.GetTestData(testDataType);
            }

            return testData;
        }
    }
}
