/*
 * Gives test scripts a typed handle on the application object. It declares no actions of its own,
 * so its operations come from FlexContainerTestObject and that class's bases.
 */
using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{    //2005-09-01
    ///<summary> 
    ///Provides access methods for the Application component testobject.
    ///@since   2005-09-01
    ///</summary>
    public class FlexApplicationTestObject : FlexContainerTestObject
    {
        /// <summary>
        /// The five constructors mirror those of the base class and pass their arguments through
        /// unchanged. The object can be built from a mapped object, optionally with an anchor and
        /// command flags, or from an existing test object or reference.
        /// </summary>
        public FlexApplicationTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexApplicationTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexApplicationTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        public FlexApplicationTestObject(TestObject obj) : base(obj)
        {
        }
        public FlexApplicationTestObject(TestObjectReference obj) : base(obj)
        {
        }
    }
}
