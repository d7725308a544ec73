/*
 * Wraps a Flex pop-up button for test scripts, adding open and close actions. Each action forwards
 * a proxy method name, plus an optional signature and arguments, to the InvokeProxyWithGuiDelay it
 * inherits through FlexButtonTestObject.
 */
using Rational.Test.Ft.Object;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    
    
	public class FlexPopUpButtonTestObject : FlexButtonTestObject
	{
        public FlexPopUpButtonTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
		{
		}

        public FlexPopUpButtonTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor) : 
                base(mappedObject, anchor)
		{
		}

        public FlexPopUpButtonTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
		{
		}

        public FlexPopUpButtonTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
		{
		}

        public FlexPopUpButtonTestObject(Rational.Test.Ft.Object.TestObject obj) : 
                base(obj)
		{
		}

        /// <summary>
        /// The parameterless forms give only the method name to the one-argument
        /// InvokeProxyWithGuiDelay overload. The string forms also send the "(L.String;)"
        /// signature, with the trigger event as the sole argument.
        /// </summary>
        public virtual void  open()
		{
			InvokeProxyWithGuiDelay("open");
		}

		public virtual void  open(System.String triggerEvent)
		{
			InvokeProxyWithGuiDelay("open", "(L.String;)", new System.Object[]{triggerEvent});
		}

        public virtual void  close()
		{
			InvokeProxyWithGuiDelay("close");
		}

		public virtual void  close(System.String triggerEvent)
		{
			InvokeProxyWithGuiDelay("close", "(L.String;)", new System.Object[]{triggerEvent});
		}
	}
}
