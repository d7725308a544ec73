/*
 * Drives a whole SAP GUI session from a script: sending commands, starting and ending
 * transactions, opening a new session and locating controls by id or screen position. Unlike the
 * other wrappers it derives from TestObject rather than GuiTestObject, and every call goes through
 * plain InvokeProxy instead of InvokeProxyWithGuiDelay.
 */
using System;
using System.Collections;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;


namespace Rational.Test.Ft.Object.Interfaces.SAP
{
	public class SAPGuiSessionTestObject : TestObject
	{
		public SAPGuiSessionTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject) : base(mappedObject)
			    {}	
		
		public SAPGuiSessionTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
			    {}	
		
		public SAPGuiSessionTestObject(Rational.Test.Ft.Object.Map.SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : base(mappedObject, anchor, scriptCommandFlags)
			    {}	
		
		public SAPGuiSessionTestObject(TestObject obj) : base(obj) 
			    {}	
		
		public SAPGuiSessionTestObject(Rational.Test.Ft.Object.TestObjectReference obj) : base(obj) 
			    {}	
		
		/// <summary>Invokes the specified method</summary>
		public  override object Invoke(System.String method)
		{
			return InvokeProxy("Invoke", "(L.String;)", new object[] {method});
		}

		/// <summary>Invokes the specified method with arguments</summary>
		public  override object Invoke(System.String method, System.String methodSignature, object[] args)
		{
			return InvokeProxy("Invoke", "(L.String;L.String;[L.Object;)", new object[] {method, methodSignature, args});
		}

		/// <summary>FindById method</summary>
		public    Rational.Test.Ft.Object.TestObject FindById(System.String id)
		{
			// The signature declares a Boolean second argument, but callers cannot set it: false
			// is always sent. The direct cast passes null through but throws InvalidCastException
			// if the proxy returns anything other than a TestObject.
			return (Rational.Test.Ft.Object.TestObject)InvokeProxy("FindById", "(L.String;Z)", new object[] {id, false} );
		}

		/// <summary>SendCommand method - send a transaction code</summary>
		public    void SendCommand(System.String command)
		{
			InvokeProxy("SendCommand", "(L.String;)", new object[] {command});
			
		}

		/// <summary>CreateSession method</summary>
		public    void CreateSession()
		{
			InvokeProxy("CreateSession");
			
		}

		/// <summary>StartTransaction method</summary>
		public    void StartTransaction(System.String transaction)
		{
			InvokeProxy("StartTransaction", "(L.String;)", new object[] {transaction});
			
		}

		/// <summary>EndTransaction method</summary>
		public    void EndTransaction()
		{
			InvokeProxy("EndTransaction");
			
		}

		/// <summary>GetVKeyDescription method</summary>
		public    System.String GetVKeyDescription(System.Int32 vKey)
		{
			// The result is cast, not converted, so a reply that is not a string throws
			// InvalidCastException.
			return (System.String)InvokeProxy("GetVKeyDescription", "(I)", new object[] {vKey} );
		}

		/// <summary>GetSessionInfo method</summary>
		public    System.Collections.Hashtable GetSessionInfo()
		{
			// The proxy reply must be a Hashtable or null; any other type makes the cast throw.
			return (System.Collections.Hashtable)InvokeProxy("GetSessionInfo");
		}

		/// <summary>Get object for a given position</summary>
		public    Rational.Test.Ft.Object.TestObject FindByPosition(System.Int32 x, System.Int32 y)
		{
			// x and y are boxed as two Int32 values to match "(II)". As with FindById, the hard
			// cast throws on a reply that is not a TestObject.
			return (Rational.Test.Ft.Object.TestObject)InvokeProxy("FindByPosition", "(II)", new object[] {x, y} );
		}

	}
} // namespace
