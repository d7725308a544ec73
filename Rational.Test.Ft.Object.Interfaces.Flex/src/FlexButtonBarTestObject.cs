/*
 * Typed handle for a button bar. It adds only constructors and takes all of its actions from
 * FlexNavigationBarTestObject.
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    using Rational.Test.Ft.Object;
    using Rational.Test.Ft.Object.Map;
    using Rational.Test.Ft.Script;
    using Rational.Test.Ft.Vp;
    
    //2005-10-19
    ///<summary> 
    ///Provides access methods for the ButtonBar component testobject.
    ///@since   May 2005
    ///</summary>
    public class FlexButtonBarTestObject : FlexNavigationBarTestObject
    {
        /// <summary>
        /// Each constructor forwards to the base constructor with the same parameters and keeps no
        /// state here.
        /// </summary>
        public FlexButtonBarTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexButtonBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexButtonBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor,scriptCommandFlags)
        {
        }
        /// <summary>
        /// ref_Renamed is forwarded as is to the reference-taking base constructor.
        /// </summary>
        public FlexButtonBarTestObject(TestObjectReference ref_Renamed)
            : base(ref_Renamed)
        {
        }
        public FlexButtonBarTestObject(TestObject obj) : base(obj)
        {
        }
    }
}
