using System;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Object.Interfaces.SAP
{
    /// <summary> 
    /// TestObject class to represent SAPGuiCustomControl test objects.
    /// </summary>
    public class SAPGuiCustomControlTestObject : GuiTestObject
    {
        /// <summary>
        /// This holds the class name as a public constant that other code can compare against.
        /// Changing the text changes every match that relies on it.
        /// </summary>
        public const string CLASSNAME = "SAPGuiCustomControl";
    
        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        public SAPGuiCustomControlTestObject( SpyMappedTestObject mappedObject )
            : base( mappedObject )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and an anchor.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        public SAPGuiCustomControlTestObject( SpyMappedTestObject mappedObject, TestObject anchor )
            : base( mappedObject, anchor )
        {
        }

        /// <summary>
        /// Constructs a test object of the appropriate class given a mapping and command flags.
        /// </summary>
        /// <param name='mappedObject'> test object class-signature pair for object to create </param>
        /// <param name='anchor'> the anchor for the test object going to be created </param>
        /// <param name='scriptCommandFlags'> The flags to execute the commands that can not be tabled </param>
        public SAPGuiCustomControlTestObject( SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags )
            : base( mappedObject, anchor, scriptCommandFlags )
        {
        }

        /// <summary>
        /// Constructs a test object using an TestObject.
        /// </summary>
        /// <param name="obj"> the TestObject of the mapped object </param>
        public SAPGuiCustomControlTestObject( TestObject obj ) : base( obj ) { }

        /// <summary>
        /// Constructs a test object using an object reference.
        /// </summary>
        /// <param name="obj"> the TestObject reference of the mapped object </param>
        public SAPGuiCustomControlTestObject( TestObjectReference obj ) : base( obj ) { }


        //
        // Methods
        //
    
        #region ----------- script methods -----------

        /// <summary>
        /// Calls a method on the object.
        /// </summary>
        /// <param name='method'> a <see cref="System.String"/> representation of the method to call </param>
        /// <returns> method specific return type </returns>
        /// <seealso cref='Invoke(string, string, object[])'/>
        public override object Invoke( System.String method )
        { 
            // The script method name is the only argument to the proxy's "Invoke".
            return InvokeProxyWithGuiDelay("Invoke", "(L.String;)", new object[] { method });
        }

        /// <summary>
        /// Calls a method on the object.
        /// </summary>
        /// <param name='method'> a <see cref="System.String"/> representation of the method to call </param>
        /// <param name='methodSignature'> a <see cref="System.String"/> representation of the method signature to call (ie.,"()V") </param>
        /// <param name='args'> a <see cref="System.Object"/> array of the arguments to the method call </param>
        /// <returns> method specific return type </returns>
        public override object Invoke( System.String method, System.String methodSignature, System.Object[] args )
        {
            // The args array travels as one element, so the proxy always gets three arguments.
            return InvokeProxyWithGuiDelay("Invoke", "(L.String;L.String;[L.Object;)", new System.Object[] { method, methodSignature, args });
        }
    
         /// <summary>
        /// Set the focus on this control. Make this control the target of the basic commands.
        /// </summary>
        public virtual void SetFocus()
        {
            // This takes no arguments. It passes through the GUI delay like every other call.
            InvokeProxyWithGuiDelay("SetFocus");
        }
    
        /// <summary>
        /// This function dumps the state of the object to the output having the &lt;on/off
        /// state&gt; for each *compound object* on this level (i.e. explicit objects that
        /// _getObject / getCOu can deliver). The output always has the &lt;on/off state&gt; in
        /// each *compound object* of the element. Nevertheless the compound object can
        /// deliver only a part of its internal states (but always the main part).
        /// </summary>
        /// <param name='innerObject'> the path to the inner object whose sub-level will be dumped </param>
        /// <returns> an array of TestObject is returned </returns>
        public TestObject[] DumpState( System.String innerObject )
        {
            // The direct cast throws on a result of another type, and null passes through.
            return (TestObject[])InvokeProxyWithGuiDelay("DumpState", "(L.String;)", new object[] { innerObject });
        }
    
        /// <summary>
        /// This function highlights / unhighlights the defined GuiComponent(s). It will
        /// signal the user each time this GuiComponent now is encountered. The Visualize
        /// call will cause a switch in the information status.
        /// </summary>
        /// <param name='on'> TRUE or FALSE for switch visualization ON or OFF </param>
        /// <param name='innerObject'> the path to the inner object to visualize </param>
        /// <returns> TRUE is returned on success and FALSE on error </returns>
        public System.Boolean Visualize( System.Boolean on, System.String innerObject )
        {
            // The cast unboxes a bool, so the proxy must return a boxed bool.
            return (System.Boolean)InvokeProxyWithGuiDelay("Visualize", "(ZL.String;)", new object[] { on, innerObject });
        }
        #endregion
    }
}
