/*
 * Wraps a Flex tab navigator, built on FlexViewStackTestObject, which itself adds only
 * constructors over FlexContainerTestObject. The constructors here pass every argument straight to
 * the matching base constructor.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    
    
	public class FlexTabNavigatorTestObject : FlexViewStackTestObject
	{
        public FlexTabNavigatorTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
		{
		}

        public FlexTabNavigatorTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor) : 
                base(mappedObject, anchor)
		{
		}

        public FlexTabNavigatorTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
		{
		}

        public FlexTabNavigatorTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
		{
		}

        public FlexTabNavigatorTestObject(Rational.Test.Ft.Object.TestObject obj) : 
                base(obj)
		{
		}

        /// <summary>
        /// Sends the Subitem as the single argument of a "click" proxy call with the signature
        /// "(L.script.Subitem;)", through the InvokeProxyWithGuiDelay inherited from the base
        /// classes.
        /// </summary>
        public virtual void  click(Rational.Test.Ft.Script.Subitem item)
		{
			InvokeProxyWithGuiDelay("click", "(L.script.Subitem;)", new System.Object[]{item});
		}
	}
}
