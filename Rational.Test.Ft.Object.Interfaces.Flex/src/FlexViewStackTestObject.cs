/*
 * Wraps a Flex view stack for test scripts. It adds no actions of its own, only constructors that
 * pass their arguments straight to FlexContainerTestObject, and FlexTabNavigatorTestObject builds
 * on it.
 */
using Rational.Test.Ft.Object;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    
    
	public class FlexViewStackTestObject : FlexContainerTestObject
	{
        /// <summary>
        /// Each of the five constructors mirrors a base constructor with the same parameter list,
        /// so any way of building a FlexContainerTestObject also works here.
        /// </summary>
        public FlexViewStackTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
		{
		}

        public FlexViewStackTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor) : 
                base(mappedObject, anchor)
		{
		}

        public FlexViewStackTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
		{
		}

        public FlexViewStackTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
		{
		}

        public FlexViewStackTestObject(Rational.Test.Ft.Object.TestObject obj) : 
                base(obj)
		{
		}
	}
}
