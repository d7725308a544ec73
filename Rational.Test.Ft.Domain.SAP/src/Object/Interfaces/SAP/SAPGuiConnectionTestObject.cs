/*
 * Represents an open SAP GUI connection, which is the type that OpenConnection on the application
 * wrapper returns. Its few operations go through the plain InvokeProxy rather than the GUI-delay
 * variant. Lookups and session closing are each a single proxy call with a JVM-style descriptor.
 */
using System;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Interfaces.SAP;
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Object.Interfaces.SAP
{
    public class SAPGuiConnectionTestObject : TestObject   
    {
        public SAPGuiConnectionTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }

        public SAPGuiConnectionTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }

        public SAPGuiConnectionTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }

        public SAPGuiConnectionTestObject(TestObject obj) : base(obj) { }

        public SAPGuiConnectionTestObject(TestObjectReference obj) : base(obj) { }

        public override object Invoke(string method)
        {
        	return InvokeProxy("Invoke", "(L" + FtApiDefs.kJString + ";)" , new object[] { method });
        }

        public override object Invoke(string method, string methodSignature, object[] args)
        {
        	return InvokeProxy("Invoke", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";[L" + FtApiDefs.kJObject + ";)" , new object[] { method, methodSignature, args });
        }

        public TestObject FindById( string id )
        {
        	// The boolean slot is fixed to false. A result that is not a TestObject throws on the
        	// cast, while null passes through.
        	return (TestObject) InvokeProxy("FindById", "(L" + FtApiDefs.kJString + ";Z)" , new object[] { id, false });
        }
        				 
        public void CloseSession( string sessionId )
        {
        	// Any value that CloseSession returns is discarded.
        	InvokeProxy("CloseSession", "(L" + FtApiDefs.kJString + ";)" , new object[] { sessionId }  );
        }
        							
    }
}
