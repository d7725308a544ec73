/*
 * Divided box handle that adds a drag action taking a Point to the container actions of
 * FlexContainerTestObject.
 */
using System;
using System.Drawing;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    //2005-10-19
    ///<summary> 
    ///Provides access methods for the DividedBox component testobject.
    ///@since   May 2005
    ///</summary>
    public class FlexDividedBoxTestObject : FlexContainerTestObject
    {
        /// <summary>
        /// Constructors add no state and forward their arguments to the base class.
        /// </summary>
        public FlexDividedBoxTestObject(SpyMappedTestObject mappedObject)
            : base(mappedObject)
        {
        }
        public FlexDividedBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
            : base(mappedObject, anchor)
        {
        }
        public FlexDividedBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
            : base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        public FlexDividedBoxTestObject(TestObjectReference ref_Renamed)
            : base(ref_Renamed)
        {
        }
        public FlexDividedBoxTestObject(TestObject obj) : base(obj)
        {
        }
        public void drag(Point point)
        {
            // The Point is placed into the argument array as is, matched by the "(L.Point;)"
            // descriptor; its coordinates are not checked here.
            InvokeProxyWithGuiDelay("drag", "(L.Point;)",
                new object[] {point}
            );
        }
    }
}
