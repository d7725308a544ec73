using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Declares a TestObject with the properties and methods to match a
	/// SiebTextArea test object.
	/// </summary>
	public class SiebTextAreaTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the client element that this test object stands for.
		/// </summary>
		public const string CLASSNAME = "SiebTextArea";

		/// <summary>
		/// Create an SiebTextArea from a mapped test object.  You can create an
		/// SiebTextAreaTestObject by specifying a mapped test object. You can obtain a mapped test object
		/// by running then Object Spy to pick up the object.  The new SiebTextAreaTestObject can then used to issue
		/// requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object </param>
		public SiebTextAreaTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		/// <summary>
		/// Create an SiebTextAreaTestObject from a mapped test object.  You can create an
		/// SiebTextAreaTestObject by specifying a mapped test object and an anchor object. The new SiebTextAreaTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		public SiebTextAreaTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Create an SiebTextAreaTestObject from a mapped test object with additional ScriptCommand Flags.  You can create an
		/// SiebTextAreaTestObject by specifying a mapped test object and an anchor object. The new SiebTextAreaTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		/// <param name="scriptCommandFlags">additional ScriptCommand Flags</param>
		public SiebTextAreaTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Create an SiebTextAreaTestObject from an object reference. You can create an SiebTextAreaTestObject by specifying a
		/// reference to an object the test domain has previously created. The new SiebTextAreaTestObject can then be used
		/// to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="ref">a test object reference</param>
		public SiebTextAreaTestObject(TestObjectReference ref_)
			: base(ref_)
		{
		}

		/// <summary>
		/// Create an SiebTextAreaTestObject wrapping the specified test object. You can create an SiebTextAreaTestObject by specifying an
		/// object the test domain has previously created.
		/// </summary>
		/// <param name="obj">the test object to be wrapped</param>
		public SiebTextAreaTestObject(TestObject obj)
			: base(obj)
		{
		}		
					
		/// <summary>
		/// Enter text into this text box.
		/// </summary>
		public virtual void SetText(String Text)
		{
			// Passes the text as the single string argument the signature below declares.
			object[] methodArguments = new object[]{Text};
			// The signature string must match the argument array; one string here.
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", methodArguments);
			return;
		}
	}
}
