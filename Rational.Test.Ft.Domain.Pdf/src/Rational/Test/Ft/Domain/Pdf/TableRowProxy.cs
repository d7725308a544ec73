/*
 * Represents one table row to the test framework: it reports the role "TableRow", stays out of the
 * object map, and offers its full text as its only test data type. GetChildren walks the row's
 * accessible control tree through GetRowChildren and asks the domain for a proxy for each
 * ".Columnheader", ".Cell" or ".Rowheader" control it finds. The table's grid builder casts these
 * children to cell proxies, so the order collected here becomes the column order of each grid row.
 */
using System;
using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Sys.Graphical;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Proxy for a table row; it is not mapped and exposes its cells and headers as children, with
	/// text as test data.
	/// </summary>
	public class TableRowProxy : GenericProxy
	{
        public TableRowProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
		{			
		}

        /// <summary>
        /// Rows are reached through the mapped table above them instead of being recorded on their
        /// own.
        /// </summary>
        public override bool ShouldBeMapped()
        {
            return false;
        }

        public override String GetRole()
        {
            return "TableRow";
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable cellTestData = new HashtableEx();
            cellTestData.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            return cellTestData;
        }

        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = null;
            String fullText = null;

            // Any type other than text yields null rather than a base-class result.
            switch (testDataType)
            {
                case TESTDATA_TEXT:
                    fullText = GetFullText((IWinControl)GetObject());
                    testData = new TestDataText(fullText);
                    break;
 
                default:
                    break;
            }
            return testData;
        }

        public override ProxyTestObject[] GetChildren()
        {
            ArrayList rowChildren = new ArrayList();
            // The row control itself goes through the same class-name test, so a row that is
            // itself a ".Cell" returns just that one proxy.
            GetRowChildren((IWinControl)GetObject(), rowChildren);
            return (ProxyTestObject[])rowChildren.ToArray(typeof(ProxyTestObject));
        }

        /// <summary>
        /// Depth-first search that stops at cells and headers, so anything nested inside a cell is
        /// not listed as a row child.
        /// </summary>
        private void GetRowChildren(IWinControl ctrl, ArrayList rowChildrenList)
        {
            // A null control ends this branch with nothing added.
            if (ctrl == null)
            {
                return;
            }
            // Only the first call can match here, because the loop below recurses only into
            // children that did not match.
            if (".Columnheader".Equals(ctrl.ClassName) || 
                ".Cell".Equals(ctrl.ClassName) || 
                ".Rowheader".Equals(ctrl.ClassName)) 
            {
                ProxyTestObject child = domain.GetProxy(ctrl, channel);
                rowChildrenList.Add(child);
                return;
            }
            else
            {
                IWinControl[] accessibleChildren = ctrl.AccessibleChildren;
                // Children are visited in accessible order and nested containers are expanded in
                // place, so a group holding cells A and B, followed by cell C, yields A, B, C.
                for (int index = 0; index < accessibleChildren.Length; ++index)
                {
                    IWinControl accessibleChild = accessibleChildren[index];
                    String childClassName = (string)accessibleChildren[index].ClassName;
                    if (".Columnheader".Equals(childClassName) ||
                        ".Cell".Equals(childClassName) ||
                        ".Rowheader".Equals(childClassName))
                    {
                        ProxyTestObject child = domain.GetProxy(accessibleChild, channel);
                        rowChildrenList.Add(child);
                    }
                    else
                    {
                        GetRowChildren(accessibleChild, rowChildrenList);
                    }
                }
            }
        }
	}
}
