/*
 * Exposes a WPF PageContent to the test framework. Its only child is the FixedPage it hosts. It
 * adds a link-targets data type that lists the names of the page's LinkTargets, and all other data
 * types are delegated to the base proxy.
 */
using System;
using System.Collections;
using System.Windows.Documents;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary> Definition class for the tesdata of a WPF control. Please note that
	/// this is an internal class that should not be used outside the .NET Win
	/// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class PageContentProxy : FrameworkElementProxy
    {
		
		public PageContentProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject):base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Returns null, not an empty array, when the PageContent has no FixedPage.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
            ProxyTestObject[] children = null;
            FixedPage child = ((PageContent)theTestObject).Child;
			if (child != null)
			{
                children = new ProxyTestObject[1];
                // The domain supplies the proxy for the FixedPage, so that page's own proxy
                // handles deeper children.
                children[0] = domain.GetProxy(child, channel);
			}
			return children;
		}

        public override Hashtable GetTestDataTypes()
        {
            Hashtable hashtable = base.GetTestDataTypes();
            // Hashtable.Add throws if the base table already contains this key.
            hashtable.Add(TESTDATA_LINK_TARGETS, TESTDATA_LINK_TARGETS_DESCRIPTION);
            return hashtable;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData testData = null;
            debug.Debug("getting testdata: " + testDataType);

            if (testDataType == TESTDATA_LINK_TARGETS)
            {
                // May be null when the page has no link targets; the null is passed on into the
                // element list unchanged.
                object[] testDataRows = getLinksData();
                ITestDataElementList linkTargetList = new TestDataElementList(testDataRows);
                ITestDataList linkTargetRows = new TestDataList(linkTargetList);
                testData = linkTargetRows;
            }
            else
            {
                testData = base.GetTestData(testDataType);
            }

            return testData;
        }

        /// <summary>
        /// Collects link-target names in collection order and returns null for a missing or empty
        /// collection. For example, targets named "a" and "b" give ["a", "b"].
        /// </summary>
        private object[] getLinksData()
        {
            object[] retVal = null;
            LinkTargetCollection linkTargets = ((PageContent)theTestObject).LinkTargets;
            if (linkTargets != null && linkTargets.Count > 0)
            {
                string[] linkTargetNames = new string[linkTargets.Count];
                for (int i = 0; i < linkTargets.Count; i++)
                    linkTargetNames[i] = linkTargets[i].Name;

                retVal = linkTargetNames;
            }
            return retVal;
        }
	}
}
