/*
 * Date field handle built on FlexComboBaseTestObject. It adds change and scroll actions that each
 * take one string.
 */
using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    //2005-10-19
    ///<summary> 
    ///Provides access methods for the DateField component testobject.
    ///@since   May 2005
    ///</summary>
    public class FlexDateFieldTestObject : FlexComboBaseTestObject
    {
        /// <summary>
        /// Constructors forward their arguments to the base class unchanged.
        /// </summary>
        public FlexDateFieldTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexDateFieldTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexDateFieldTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        public FlexDateFieldTestObject(TestObjectReference ref_Renamed)
            : base(ref_Renamed)
        {
        }
        public FlexDateFieldTestObject(TestObject obj) : base(obj)
        {
        }
        public virtual void change(String itemName)
        {
            // The new value is sent as the single string argument of "change".
            InvokeProxyWithGuiDelay("change", "(L.String;)",
                new object[] {itemName}
            );
        }
        public virtual void scroll(String dateScrollDetails)
        {
            // This overload takes only a string and sends descriptor "(L.String;)", unlike the
            // inherited scroll overloads that take a position or subitem.
            InvokeProxyWithGuiDelay("scroll", "(L.String;)",
                new object[] {dateScrollDetails}
            );
        }
    }
}
