/*
 * Date chooser handle whose actions each forward to InvokeProxyWithGuiDelay. change and scroll
 * take one string each, while inputKeys and type send keystrokes with an optional integer
 * modifier. The type overloads send the same "inputKeys" action as inputKeys.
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
    ///Provides access methods for the DateChooser component testobject.
    ///@since   May 2005
    ///</summary>
    public class FlexDateChooserTestObject : FlexObjectTestObject
    {
        /// <summary>
        /// Constructors forward their arguments to FlexObjectTestObject unchanged.
        /// </summary>
        public FlexDateChooserTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexDateChooserTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexDateChooserTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        public FlexDateChooserTestObject(TestObjectReference ref_Renamed)
            : base(ref_Renamed)
        {
        }
        public FlexDateChooserTestObject(TestObject obj) : base(obj)
        {
        }
        public virtual void change(String itemName)
        {
            // The value is passed as one string under "change"; no parsing happens here.
            InvokeProxyWithGuiDelay("change", "(L.String;)",
                new object[] {itemName}
            );
        }
        public virtual void scroll(String dateScrollDetails)
        {
            // dateScrollDetails is forwarded as one string, and its contents are not checked here.
            InvokeProxyWithGuiDelay("scroll", "(L.String;)",
                new object[] {dateScrollDetails}
            );
        }
        //2005-09-09
        //2005-10-19
        public virtual void inputKeys(String keyCode)
        {
            // The keystroke string is sent as is under "inputKeys".
            InvokeProxyWithGuiDelay("inputKeys", "(L.String;)",
                new object[] {keyCode}
            );
        }
        //2005-09-09
        public virtual void inputKeys(String keyCode, int keyModifier)
        {
            // The descriptor "(L.String;I)" marks the second argument as an int, matching
            // keyModifier's boxed integer in the array.
            InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)",
                new object[] {keyCode, keyModifier}
            );
        }
        //2005-12-07
        public virtual void type(String keyCode)
        {
            // type sends the action name "inputKeys" rather than "type", with the same descriptor
            // and arguments, so both methods produce identical calls.
            InvokeProxyWithGuiDelay("inputKeys", "(L.String;)",
                                                new object[] {keyCode}
            );
        }

        public virtual void type(String keyCode, int keyModifier)
        {

            // Identical to inputKeys(keyCode, keyModifier), including the "inputKeys" action name.
            InvokeProxyWithGuiDelay("inputKeys", "(L.String;I)",
                                                new object[] {keyCode, keyModifier}
            );
        }
    }
}
