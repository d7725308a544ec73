/*
 * Exposes chart actions to test scripts. open sends a bare action name, and select sends one item
 * name as a string; both go through InvokeProxyWithGuiDelay.
 */
using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    //2005-10-19
    ///<summary> 
    ///Provides access methods for the Chart component testobject.
    ///@since   2005-10-18
    ///</summary>
    public class FlexChartTestObject : FlexObjectTestObject
    {
        /// <summary>
        /// Constructors add nothing beyond passing their arguments to FlexObjectTestObject.
        /// </summary>
        public FlexChartTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexChartTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexChartTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        public FlexChartTestObject(TestObjectReference ref_Renamed)
            : base(ref_Renamed)
        {
        }
        public FlexChartTestObject(TestObject obj) : base(obj)
        {
        }
        /// <summary>
        /// Sends "open" with no descriptor and no arguments.
        /// </summary>
        public virtual void open()
        {
            InvokeProxyWithGuiDelay("open");
        }
        public virtual void select(String itemName)
        {
            // itemName goes unchanged as the only string argument of the "select" action.
            InvokeProxyWithGuiDelay("select", "(L.String;)",
                new object[] {itemName}
            );
        }
//2006-11-11
    }
}
