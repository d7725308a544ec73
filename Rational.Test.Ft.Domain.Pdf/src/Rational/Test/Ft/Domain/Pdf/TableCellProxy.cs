/*
 * Proxy for a single table cell, kept out of the object map, that exposes only text test data read
 * from the cell's control through GetFullText.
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
	public class TableCellProxy : GenericProxy
	{
        public TableCellProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
		{			
		}

        /// <summary>
        /// Cells are not mapped on their own; TableProxy reads their text when it builds grid test
        /// data.
        /// </summary>
        public override bool ShouldBeMapped()
        {
            return false;
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable cellTestData = new HashtableEx();
            cellTestData.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            return cellTestData;
        }

        /// <summary>
        /// Any type other than text yields null rather than an exception.
        /// </summary>
        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = null;
            String fullText = null;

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
    }
}
