/*
 * Combo box handle that adds selection by item name or by index to the open, close, scroll and key
 * actions inherited from FlexComboBaseTestObject.
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    //2005-10-19
    ///<summary> 
    ///Provides access methods for the ComboBox testobject.
    ///@since   April 2005
    ///</summary>

    using Rational.Test.Ft.Object;
    using Rational.Test.Ft.Object.Map;
    using Rational.Test.Ft.Script;
    using Rational.Test.Ft.Vp;

    public class FlexComboBoxTestObject : FlexComboBaseTestObject
    {
        /// <summary>
        /// Constructors pass their arguments straight to FlexComboBaseTestObject.
        /// </summary>
        public FlexComboBoxTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }

        public FlexComboBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }

        public FlexComboBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }

        public FlexComboBoxTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
        {
        }

        public FlexComboBoxTestObject(TestObject obj) : base(obj)
        {
        }

        public virtual void select(string itemName)
        {
            // The item name is sent as the single string argument of "select".
            InvokeProxyWithGuiDelay("select", "(L.String;)",
                 new object[] {itemName}
            );
        }
//2006-11-11
        public virtual void select(int itemIndex)
        {
            // The integer overload reuses the "select" action name with descriptor "(I)", so the
            // two select forms differ only in descriptor and argument type.
            InvokeProxyWithGuiDelay("select", "(I)",
                 new object[] {itemIndex}
            );
        }
    }
}
