using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Declares a TestObject with the properties and methods to match a
	/// SiebText test object.
	/// </summary>
	public class SiebTextTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the client element that this test object stands for.
		/// </summary>
		public const string CLASSNAME = "SiebText";

		/// <summary>
		/// Create an SiebText from a mapped test object.  You can create an
		/// SiebTextTestObject by specifying a mapped test object. You can obtain a mapped test object
		/// by running then Object Spy to pick up the object.  The new SiebTextTestObject can then used to issue
		/// requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object </param>
		public SiebTextTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		/// <summary>
		/// Create an SiebTextTestObject from a mapped test object.  You can create an
		/// SiebTextTestObject by specifying a mapped test object and an anchor object. The new SiebTextTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		public SiebTextTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Create an SiebTextTestObject from a mapped test object with additional ScriptCommand Flags.  You can create an
		/// SiebTextTestObject by specifying a mapped test object and an anchor object. The new SiebTextTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		/// <param name="scriptCommandFlags">additional ScriptCommand Flags</param>
		public SiebTextTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Create an SiebTextTestObject from an object reference. You can create an SiebTextTestObject by specifying a
		/// reference to an object the test domain has previously created. The new SiebTextTestObject can then be used
		/// to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="ref">a test object reference</param>
		public SiebTextTestObject(TestObjectReference ref_)
			: base(ref_)
		{
		}

		/// <summary>
		/// Create an SiebTextTestObject wrapping the specified test object. You can create an SiebTextTestObject by specifying an
		/// object the test domain has previously created.
		/// </summary>
		/// <param name="obj">the test object to be wrapped</param>
		public SiebTextTestObject(TestObject obj)
			: base(obj)
		{
		}		
					
		/// <summary>
		/// Enter text into this text box.
		/// </summary>
		public virtual void SetText(String Text)
		{
			// The text travels as the single string argument the signature declares.
			object[] methodArguments = new object[]{Text};
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", methodArguments);
			return;
		}

		/// <summary>
		/// Opens the text's popup picklist.
		/// </summary>
		public virtual void OpenPopup()
		{			
			// Takes no arguments, so the overload without a signature is used.
			InvokeProxyWithGuiDelay("OpenPopup");
			return;
		}
					
		/// <summary>
		/// Sends key code to the operating system. 
		/// </summary>
		public virtual void ProcessKey(String KeyName)
		{
			// The key name is sent as a string; the proxy interprets it.
			object[] methodArguments = new object[]{KeyName};
			InvokeProxyWithGuiDelay("ProcessKey", "(L.String;)", methodArguments);
			return;
		}
	}
}
