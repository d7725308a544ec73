using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Declares a TestObject with the properties and methods to match a
	/// SiebToolbar test object.
	/// </summary>
	public class SiebToolbarTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the client element that this test object stands for.
		/// </summary>
		public const string CLASSNAME = "SiebToolbar";

		/// <summary>
		/// Create an SiebToolbar from a mapped test object.  You can create an
		/// SiebToolbarTestObject by specifying a mapped test object. You can obtain a mapped test object
		/// by running then Object Spy to pick up the object.  The new SiebToolbarTestObject can then used to issue
		/// requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object </param>
		public SiebToolbarTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		/// <summary>
		/// Create an SiebToolbarTestObject from a mapped test object.  You can create an
		/// SiebToolbarTestObject by specifying a mapped test object and an anchor object. The new SiebToolbarTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		public SiebToolbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Create an SiebToolbarTestObject from a mapped test object with additional ScriptCommand Flags.  You can create an
		/// SiebToolbarTestObject by specifying a mapped test object and an anchor object. The new SiebToolbarTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		/// <param name="scriptCommandFlags">additional ScriptCommand Flags</param>
		public SiebToolbarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Create an SiebToolbarTestObject from an object reference. You can create an SiebToolbarTestObject by specifying a
		/// reference to an object the test domain has previously created. The new SiebToolbarTestObject can then be used
		/// to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="ref">a test object reference</param>
		public SiebToolbarTestObject(TestObjectReference ref_)
			: base(ref_)
		{
		}

		/// <summary>
		/// Create an SiebToolbarTestObject wrapping the specified test object. You can create an SiebToolbarTestObject by specifying an
		/// object the test domain has previously created.
		/// </summary>
		/// <param name="obj">the test object to be wrapped</param>
		public SiebToolbarTestObject(TestObject obj)
			: base(obj)
		{
		}		
					
		/// <summary>
		/// Activates a toolbar link.
		/// </summary>
		public virtual void PerformAction(String ItemName)
		{
			// The item is identified by the given name string.
			object[] methodArguments = new object[]{ItemName};
			InvokeProxyWithGuiDelay("PerformAction", "(L.String;)", methodArguments);
			return;
		}
					
		/// <summary>
		/// Determines whether a toolbar item exists.
		/// </summary>
		public virtual bool IsControlExists(String ItemRepositoryName)
		{
			object[] methodArguments = new object[]{ItemRepositoryName};
			// Unboxing throws if the proxy returns null instead of a Boolean.
			return (System.Boolean)InvokeProxyWithGuiDelay("IsControlExists", "(L.String;)", methodArguments);
		}
					
		/// <summary>
		/// Returns a repository name of a link from the toolbar by its index.
		/// </summary>
		public virtual System.String GetRepositoryNameByIndex(int Index)
		{
			object[] methodArguments = new object[]{Index};
			// The index is sent as an int, matching the "I" in the signature.
			return (System.String)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;)", methodArguments);
		}
					
		/// <summary>
		/// Returns a repository name of a link from the toolbar.
		/// </summary>
		public virtual System.String GetRepositoryName(String ItemUIName)
		{
			object[] methodArguments = new object[]{ItemUIName};
			// Maps a displayed UI name to its repository name.
			return (System.String)InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;)", methodArguments);
		}
					
		/// <summary>
		/// Returns a UI name of a link from the toolbar.
		/// </summary>
		public virtual System.String GetUIName(String ItemRepositoryName)
		{
			object[] methodArguments = new object[]{ItemRepositoryName};
			// Maps a repository name back to its displayed UI name.
			return (System.String)InvokeProxyWithGuiDelay("GetUIName", "(L.String;)", methodArguments);
		}
					
		/// <summary>
		/// Determines whether a toolbar item is enabled.
		/// </summary>
		public virtual bool IsControlEnabled(String ItemRepositoryName)
		{
			object[] methodArguments = new object[]{ItemRepositoryName};
			// Unboxing throws if the proxy returns something that is not a Boolean.
			return (System.Boolean)InvokeProxyWithGuiDelay("IsControlEnabled", "(L.String;)", methodArguments);
		}
	}
}
