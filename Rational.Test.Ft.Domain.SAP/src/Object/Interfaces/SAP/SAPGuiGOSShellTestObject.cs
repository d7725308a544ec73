using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object.Interfaces.SAP
{
    /// <summary> 
    /// TestObject class to represent SAPGuiGOSShell test objects (the container of the Generic
    /// Object Services), the class that SAPGuiGOSShellProxy names.
    /// </summary>
    public class SAPGuiGOSShellTestObject : GuiTestObject
    {
        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        public SAPGuiGOSShellTestObject( SpyMappedTestObject mappedObject )
            : base( mappedObject )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and an anchor.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        public SAPGuiGOSShellTestObject( SpyMappedTestObject mappedObject, TestObject anchor )
            : base( mappedObject, anchor )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and command flags.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        /// <param name='scriptCommandFlags'> The flags to execute the commands that can not be tabled </param>
        public SAPGuiGOSShellTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags )
            : base( mappedObject, anchor, scriptCommandFlags )
        {
        }

        /// <summary>
        /// Constructs a test object using an TestObject.
        /// </summary>
        /// <param name="obj"> the TestObject of the mapped object </param>
        public SAPGuiGOSShellTestObject( TestObject obj ) : base( obj ) { }

        /// <summary>
        /// Constructs a test object using an object reference.
        /// </summary>
        /// <param name="obj"> the TestObject reference of the mapped object </param>
        public SAPGuiGOSShellTestObject( TestObjectReference obj ) : base( obj ) { }

        /// <summary>
        /// The component at that Id below the shell (or absolute), as its test object; null when
        /// there is none and raiseEx is false.
        /// </summary>
        public TestObject FindById( System.String id, System.Boolean raiseEx )
        {
            return InvokeProxyWithGuiDelay("FindById", "(L.String;Z)", new object[] { id, raiseEx }) as TestObject;
        }
    }
}
