using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Declares a TestObject with the properties and methods to match a
	/// SiebThreadbar test object.
	/// </summary>
	public class SiebThreadbarTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the client element that this test object stands for.
		/// </summary>
		public const string CLASSNAME = "SiebThreadbar";

		/// <summary>
		/// Create an SiebThreadbar from a mapped test object.  You can create an
		/// SiebThreadbarTestObject by specifying a mapped test object. You can obtain a mapped test object
		/// by running then Object Spy to pick up the object.  The new SiebThreadbarTestObject can then used to issue
		/// requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object </param>
		public SiebThreadbarTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		/// <summary>
		/// Create an SiebThreadbarTestObject from a mapped test object.  You can create an
		/// SiebThreadbarTestObject by specifying a mapped test object and an anchor object. The new SiebThreadbarTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		public SiebThreadbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Create an SiebThreadbarTestObject from a mapped test object with additional ScriptCommand Flags.  You can create an
		/// SiebThreadbarTestObject by specifying a mapped test object and an anchor object. The new SiebThreadbarTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		/// <param name="scriptCommandFlags">additional ScriptCommand Flags</param>
		public SiebThreadbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Create an SiebThreadbarTestObject from an object reference. You can create an SiebThreadbarTestObject by specifying a
		/// reference to an object the test domain has previously created. The new SiebThreadbarTestObject can then be used
		/// to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="ref">a test object reference</param>
		public SiebThreadbarTestObject(TestObjectReference ref_)
			: base(ref_)
		{
		}

		/// <summary>
		/// Create an SiebThreadbarTestObject wrapping the specified test object. You can create an SiebThreadbarTestObject by specifying an
		/// object the test domain has previously created.
		/// </summary>
		/// <param name="obj">the test object to be wrapped</param>
		public SiebThreadbarTestObject(TestObject obj)
			: base(obj)
		{
		}		
					
		/// <summary>
		/// Activates a thread bar link.
		/// </summary>
		public virtual void GoTo(String ThreadbarLinkName)
		{
			// The link is named by a string, as the signature below declares.
			object[] methodArguments = new object[]{ThreadbarLinkName};
			InvokeProxyWithGuiDelay("Goto", "(L.String;)", methodArguments);
			return;
		}
					
		/// <summary>
		/// Returns a repository name of a link from the thread bar control by its index. 
		/// </summary>
		public virtual String GetThreadItemByIndex(int Index)
		{
			// The index is passed boxed as an int, matching the "I" in the signature.
			object[] methodArguments = new object[]{Index};
			// The cast fails if the proxy returns a value that is not a string.
			return (System.String)InvokeProxyWithGuiDelay("GetThreadItemByIndex", "(I;)", methodArguments);
		}
					
		/// <summary>
		/// Determines whether a thread bar link exists. 
		/// </summary>
		public virtual bool IsExists(String ThreadbarLinkName)
		{
			object[] methodArguments = new object[]{ThreadbarLinkName};
			// Unboxing throws if the proxy returns null or a value that is not a Boolean.
			return (System.Boolean)InvokeProxyWithGuiDelay("IsExists", "(L.String;)", methodArguments);
		}
	}
}
