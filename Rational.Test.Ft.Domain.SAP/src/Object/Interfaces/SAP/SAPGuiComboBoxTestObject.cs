/*
 * Wraps an SAP GUI combo box so that scripts can set its key or value, give it focus, and inspect
 * or highlight it. Each call is forwarded to InvokeProxyWithGuiDelay with an argument array and a
 * JVM-style descriptor. It follows the same call-and-cast pattern as the calendar wrapper, limited
 * to these few operations.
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
    public class SAPGuiComboBoxTestObject : GuiTestObject   
    {
        public SAPGuiComboBoxTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }

        public SAPGuiComboBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }

        public SAPGuiComboBoxTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }

        public SAPGuiComboBoxTestObject(TestObjectReference obj) : base(obj) { }

        public SAPGuiComboBoxTestObject(TestObject obj) : base(obj) { }

        public override object Invoke(string method)
        {
        	return InvokeProxyWithGuiDelay("Invoke", "(L" + FtApiDefs.kJString + ";)" , new object[] { method });
        }

        public override object Invoke(string method, string methodSignature, object[] args)
        {
        	return InvokeProxyWithGuiDelay("Invoke", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";[L" + FtApiDefs.kJObject + ";)" , new object[] { method, methodSignature, args });
        }

        public virtual void SetKey( string key )
        {
        	// SetKey and SetValue each send one string and ignore whatever the proxy returns. Both
        	// are virtual, so a subclass can change how the selection is made.
        	InvokeProxyWithGuiDelay("SetKey", "(L" + FtApiDefs.kJString + ";)" , new object[] { key }  );
        }
        							
        public virtual void SetValue( string val )
        {
        	InvokeProxyWithGuiDelay("SetValue", "(L" + FtApiDefs.kJString + ";)" , new object[] { val }  );
        }
        							
        public virtual void SetFocus()
        {
        	InvokeProxyWithGuiDelay("SetFocus");
        }
        
        public TestObject[] DumpState( string innerObject )
        {
        	// This is a hard cast: null comes back as null, and any other result type throws.
        	return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L" + FtApiDefs.kJString + ";)" , new object[] { innerObject });
        }
        				 
        public bool Visualize( bool on, string innerObject )
        {
        	// The result is unboxed with (bool), so a null result throws.
        	return (bool) InvokeProxyWithGuiDelay("Visualize", "(Z" + "L" + FtApiDefs.kJString + ";)" , new object[] { on, innerObject });
        }
    }
}
