/*
 * Color picker handle built on FlexComboBaseTestObject. It adds a string-based change action and
 * takes open, close, scroll and key input from the base.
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
    ///Provides access methods for the ColorPicker component testobject.
    ///@since   May 2005
    ///</summary>
    public class FlexColorPickerTestObject : FlexComboBaseTestObject
    {
        /// <summary>
        /// Each constructor forwards directly to the base constructor with the same parameters.
        /// </summary>
        public FlexColorPickerTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexColorPickerTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexColorPickerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        public FlexColorPickerTestObject(TestObjectReference ref_Renamed)
            : base(ref_Renamed)
        {
        }
        public FlexColorPickerTestObject(TestObject obj) : base(obj)
        {
        }
        public virtual void change(String itemName)
        {
            // The chosen value is sent as one string under the action name "change" and is not
            // checked before sending.
            InvokeProxyWithGuiDelay("change", "(L.String;)",
                new object[] {itemName}
            );
        }
    }
}
