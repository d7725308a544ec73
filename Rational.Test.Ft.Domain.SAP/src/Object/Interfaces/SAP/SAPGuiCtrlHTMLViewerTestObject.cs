/*
 * Wraps an SAP GUI HTML viewer control. Scripts can open its context menu, post SAP events, pick
 * menu entries by id, text, function code or position, search its children, and inspect its state.
 * Each member forwards through InvokeProxyWithGuiDelay with an argument array and a JVM-style
 * descriptor, as the calendar wrapper does, and converts the result by cast, as, or unboxing. Most
 * action members are virtual so a subclass can reroute them. SelectContextMenuByPosition, the
 * finders, DumpState and Visualize are not virtual.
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
    public class SAPGuiCtrlHTMLViewerTestObject : GuiTestObject   
    {
        public SAPGuiCtrlHTMLViewerTestObject(SpyMappedTestObject mappedObject) : base(mappedObject) { }

        public SAPGuiCtrlHTMLViewerTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor) { }

        public SAPGuiCtrlHTMLViewerTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags) { }

        public SAPGuiCtrlHTMLViewerTestObject(TestObject obj) : base(obj) { }

        public SAPGuiCtrlHTMLViewerTestObject(TestObjectReference obj) : base(obj) { }

        public override object Invoke(string method)
        {
        	return InvokeProxyWithGuiDelay("Invoke", "(L" + FtApiDefs.kJString + ";)" , new object[] { method });
        }

        public override object Invoke(string method, string methodSignature, object[] args)
        {
        	// args is the third element of the outer array, which matches the [L…; array parameter
        	// in the descriptor.
        	return InvokeProxyWithGuiDelay("Invoke", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";[L" + FtApiDefs.kJObject + ";)" , new object[] { method, methodSignature, args });
        }

        public virtual void ContextMenu()
        {
        	// ContextMenu and ShowContextMenu call separate remote methods, and both are sent with
        	// no arguments.
        	InvokeProxyWithGuiDelay("ContextMenu");
        }
        
        public virtual void SapEvent( string frameName, string postData, string url )
        {
        	object[] args = new object[] { frameName, postData, url } ;
        	// The descriptor holds three string entries in the order frameName, postData, url. It
        	// must change together with args.
        	string argSig = "(L" + FtApiDefs.kJString + ";" + "L" + FtApiDefs.kJString + ";" + "L" + FtApiDefs.kJString + ";" + ")";
        	InvokeProxyWithGuiDelay("SapEvent", argSig, args);
        }
        				 
        public virtual void ShowContextMenu()
        {
        	InvokeProxyWithGuiDelay("ShowContextMenu");
        }
        
        public virtual void SelectMenuItem( string id )
        {
        	InvokeProxyWithGuiDelay("SelectMenuItem", "(L" + FtApiDefs.kJString + ";)" , new object[] { id }  );
        }
        							
        public virtual void SelectMenuItemByText( string text )
        {
        	InvokeProxyWithGuiDelay("SelectMenuItemByText", "(L" + FtApiDefs.kJString + ";)" , new object[] { text }  );
        }
        							
        public virtual void SelectContextMenuItem( string functionCode )
        {
        	InvokeProxyWithGuiDelay("SelectContextMenuItem", "(L" + FtApiDefs.kJString + ";)" , new object[] { functionCode }  );
        }
        							
        public void SelectContextMenuByPosition( string positionDesc )
        {
        	// This is sent as SelectContextMenuItemByPosition, a name that differs from this
        	// member's own name.
        	InvokeProxyWithGuiDelay("SelectContextMenuItemByPosition", "(L" + FtApiDefs.kJString + ";)" , new object[] { positionDesc }  );
        }
        							
        public TestObject FindByName( string name, string type )
        {
        	return (InvokeProxyWithGuiDelay("FindByName", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";)" , new object[] { name, type }) as TestObject);
        }
        				 
        public TestObject FindById( string id, bool raiseEx )
        {
        	// raiseEx goes straight into the Z slot. The result is read with as, so a
        	// non-TestObject becomes null rather than throwing.
        	return (InvokeProxyWithGuiDelay("FindById", "(L" + FtApiDefs.kJString + ";Z)" , new object[] { id, raiseEx }) as TestObject);
        }
        				 
        public TestObject FindByNameEx( string name, long type )
        {
        	return (InvokeProxyWithGuiDelay("FindByNameEx", "(L" + FtApiDefs.kJString + ";J)" , new object[] { name, type }) as TestObject);
        }
        				 
        public TestObject[] FindAllByName( string name, string type )
        {
        	// The empty array is returned whenever the proxy returns anything other than
        	// TestObject[], including null.
        	TestObject[] ret = new TestObject[0];
        	object obj = InvokeProxyWithGuiDelay("FindAllByName", "(L" + FtApiDefs.kJString + ";L" + FtApiDefs.kJString + ";)" , new object[] { name, type }) ;
        	if (obj is TestObject[])
        	{
        		ret =  (TestObject[]) obj ;
        	}
        	return ret;
        }

        public TestObject[] FindAllByNameEx( string name, long type )
        {
        	TestObject[] ret = new TestObject[0];
        	// This uses the same empty-array fallback as FindAllByName, with the long type sent in
        	// the J slot.
        	object obj = InvokeProxyWithGuiDelay("FindAllByNameEx", "(L" + FtApiDefs.kJString + ";J)" , new object[] { name, type }) ;
        	if (obj is TestObject[])
        	{
        		ret =  (TestObject[]) obj ;
        	}
        	return ret;
        }

        public virtual void SetFocus()
        {
        	InvokeProxyWithGuiDelay("SetFocus");
        }
        
        public TestObject[] DumpState( string innerObject )
        {
        	// This is a hard cast, so only null or a TestObject[] result is accepted without
        	// throwing.
        	return (TestObject[]) InvokeProxyWithGuiDelay("DumpState", "(L" + FtApiDefs.kJString + ";)" , new object[] { innerObject }  );
        }
        							
        public bool Visualize( bool on, string innerObject )
        {
        	// The result is unboxed with (bool), which throws if the proxy returns null.
        	return (bool) InvokeProxyWithGuiDelay("Visualize", "(Z" + "L" + FtApiDefs.kJString + ";)" , new object[] { on, innerObject });
        }
        				 
    }
}
