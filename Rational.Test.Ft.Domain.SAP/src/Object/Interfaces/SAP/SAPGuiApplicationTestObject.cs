/*
 * Exposes an SAP GUI application object to test scripts by forwarding each call to the inherited
 * InvokeProxy, together with a JVM-style type descriptor built from FtApiDefs class names, and
 * then casting the returned object. OpenConnection and OpenConnectionByConnectionString return
 * SAPGuiConnectionTestObject, which follows the same proxy pattern for its own lookups and for
 * closing sessions. SetHistoryEnabled is the one member that goes through SetProperty instead of a
 * proxied method call.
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
    public class SAPGuiApplicationTestObject : TestObject   
    {
        public SAPGuiApplicationTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }

        public SAPGuiApplicationTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }

        public SAPGuiApplicationTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }

        public SAPGuiApplicationTestObject(TestObject obj) : base(obj) { }

        public SAPGuiApplicationTestObject(TestObjectReference obj) : base(obj) { }

        public override object Invoke(string method)
        {
        	// The descriptor uses JVM notation: L<class>; marks an object parameter, and only the
        	// parameter types appear inside the parentheses.
        	return InvokeProxy("Invoke", "(L" + FtApiDefs.kJString + ";)" , new object[] { method });
        }

        public override object Invoke(string method, string methodSignature, object[] args)
        {
        	// args is sent as the third element of the outer array, which matches the single [L…;
        	// array entry in the descriptor.
        	return InvokeProxy("Invoke", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";[L" + FtApiDefs.kJObject + ";)" , new object[] { method, methodSignature, args });
        }

        public TestObject FindById( string id )
        {
        	// The Z slot is always sent as false, so callers cannot change it here. The hard cast
        	// lets null through but throws on any other non-TestObject result.
        	return (TestObject) InvokeProxy("FindById", "(L" + FtApiDefs.kJString + ";Z)" , new object[] { id, false });
        }
        				 
        public SAPGuiConnectionTestObject OpenConnection( string connectionDescription, bool inSync, bool raiseOnFail )
        {
        	// Because of as, a result that is not a SAPGuiConnectionTestObject comes back as null,
        	// so callers must check for null rather than catch a cast error.
        	return (InvokeProxy("OpenConnection", "(L" + FtApiDefs.kJString + ";ZZ)" , new object[] { connectionDescription, inSync, raiseOnFail }) as SAPGuiConnectionTestObject);
        }
        				 
        public SAPGuiConnectionTestObject OpenConnectionByConnectionString( string connectionString, bool inSync, bool raiseOnFail )
        {
        	return (InvokeProxy("OpenConnectionByConnectionString", "(L" + FtApiDefs.kJString + ";ZZ)" , new object[] { connectionString, inSync, raiseOnFail }) as SAPGuiConnectionTestObject);
        }
        				 
        public bool AddHistoryEntry( string fieldName, string val )
        {
        	// Unboxing with (bool) throws if the proxy returns null or a value that is not a bool.
        	return (bool) InvokeProxy("AddHistoryEntry", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";)" , new object[] { fieldName, val });
        }
        
        public bool DropHistory()
        {
        	return (bool) InvokeProxy("DropHistory");
        }
        
        public void SetHistoryEnabled( bool enabled )
        {
        	SetProperty("HistoryEnabled", enabled);
        }
    }
}
