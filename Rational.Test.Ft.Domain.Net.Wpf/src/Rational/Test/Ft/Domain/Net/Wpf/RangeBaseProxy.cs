/*
 * Base proxy for WPF RangeBase controls, such as the progress bar. It adds a properties data type
 * that captures Maximum, Minimum, LargeChange, SmallChange and Value in one masked property set.
 * All other data types are delegated to the base proxy.
 */
using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Controls.Primitives;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary> Definition class for the tesdata of a WPF control. Please note that
    /// this is an internal class that should not be used outside the .NET Win
    /// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class RangeBaseProxy : ControlWithSubobjectsProxy
    {
        /// <summary>
        /// Typed copy of theTestObject, cast once in the constructor; the cast throws for a
        /// non-RangeBase object.
        /// </summary>
        RangeBase myTestObject;

        public RangeBaseProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            myTestObject = (RangeBase)theTestObject;
        }

        #region TestData

        public override Hashtable GetTestDataTypes()
        {
            Hashtable hashtable = base.GetTestDataTypes();
            hashtable.Add(TESTDATA_PROPERTIES, TESTDATA_PROPERTIES_DESCRIPTION);
            return hashtable;
        }

        public override ITestData GetTestData(string testDataType)
        {
            // Filled only for the properties type; in the other branch it is replaced by the base
            // result.
            ITestData testData = new TestData();
            if (testDataType == TESTDATA_PROPERTIES)
            {
                MaskedPropertySet testDataObj = new MaskedPropertySet();
                // Populate the test data object     								

                testDataObj.AddProperty("Maximum", myTestObject.Maximum, false);
                // The five values are read at call time. For example, a bar with Minimum 0,
                // Maximum 100 and Value 40 records those numbers together with LargeChange and
                // SmallChange.
                testDataObj.AddProperty("Minimum", myTestObject.Minimum, false);
                testDataObj.AddProperty("LargeChange", myTestObject.LargeChange, false);
                testDataObj.AddProperty("SmallChange", myTestObject.SmallChange, false);
                testDataObj.AddProperty("Value", myTestObject.Value, false);
                testData.SetData(testDataObj);
            }
            else
            {
                testData = base.GetTestData(testDataType);
            }

            return testData;
        }
 
        #endregion
    }
}
