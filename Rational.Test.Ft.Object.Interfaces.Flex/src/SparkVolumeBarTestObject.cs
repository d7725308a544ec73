/*
 * Wraps a Spark volume bar as a FlexSliderTestObject, so it keeps the slider's change overloads
 * and adds open and muteChange. Both send only a method name through the one-argument
 * InvokeProxyWithGuiDelay. That overload passes a null signature and null arguments, and pauses
 * for the Flex delay first.
 */
using Rational.Test.Ft.Object;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    
    
	public class SparkVolumeBarTestObject : FlexSliderTestObject
	{
        public SparkVolumeBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : 
                base(mappedObject)
		{
		}

        public SparkVolumeBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor) : 
                base(mappedObject, anchor)
		{
		}

        public SparkVolumeBarTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, Rational.Test.Ft.Object.TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
		{
		}

        public SparkVolumeBarTestObject(Rational.Test.Ft.Object.TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
		{
		}

        public SparkVolumeBarTestObject(Rational.Test.Ft.Object.TestObject obj) : 
                base(obj)
		{
		}

        public void  open()
		{
			InvokeProxyWithGuiDelay("open");
		}

		/// <summary>
		/// muteChange, like open, is not virtual, so subclasses can hide it but not override it.
		/// </summary>
		public void  muteChange()
		{
			InvokeProxyWithGuiDelay("muteChange");
		}
	}
}
