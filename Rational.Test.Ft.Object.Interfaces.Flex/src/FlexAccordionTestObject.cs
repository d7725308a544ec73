/*
 * Wraps an accordion control for test scripts: the constructors only forward their arguments to
 * FlexContainerTestObject, and change sends one string through InvokeProxyWithGuiDelay under the
 * action name "change".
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
    ///Provides access methods for the Accordion component testobject.
    ///@since   May 2005
    ///</summary>
    public class FlexAccordionTestObject : FlexContainerTestObject
    {
        /// <summary>
        /// Each constructor passes its arguments unchanged to the matching base constructor and
        /// adds no state of its own.
        /// </summary>
        public FlexAccordionTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexAccordionTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexAccordionTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        public FlexAccordionTestObject(TestObject obj) : base(obj)
        {
        }
        public FlexAccordionTestObject(TestObjectReference obj) : base(obj)
        {
        }
        public void change(String relatedObject)
        {
            // The descriptor "(L.String;)" declares one string parameter, which must match the
            // one-element argument array.
            InvokeProxyWithGuiDelay("change", "(L.String;)", 
                new object[] {relatedObject}
            );
        }
    }
}
