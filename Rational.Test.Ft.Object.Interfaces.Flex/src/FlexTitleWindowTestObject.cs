/*
 * Wraps a Flex title window, adding only a close action on top of FlexContainerTestObject. The
 * constructors pass their arguments straight to the base constructors.
 */
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    
    
	public class FlexTitleWindowTestObject : FlexContainerTestObject
	{
        public FlexTitleWindowTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
		{
		}

        public FlexTitleWindowTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor) : 
                base(mappedObject, anchor)
		{
		}

        public FlexTitleWindowTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
		{
		}

        public FlexTitleWindowTestObject(Rational.Test.Ft.Object.TestObject obj) : 
                base(obj)
		{
		}

        public FlexTitleWindowTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : 
                base(obj)
		{
		}

        /// <summary>
        /// Passes only the method name "close" to the one-argument InvokeProxyWithGuiDelay
        /// overload; no signature string or argument array is built here.
        /// </summary>
        public virtual void  close()
		{
			InvokeProxyWithGuiDelay("close");
		}
	}
}
