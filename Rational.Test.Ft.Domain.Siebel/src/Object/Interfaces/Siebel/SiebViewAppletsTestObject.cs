using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Declares a TestObject with the properties and methods to match a
	/// SiebViewApplets test object.
	/// </summary>
	public class SiebViewAppletsTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the client element that this test object stands for.
		/// </summary>
		public const string CLASSNAME = "SiebViewApplets";

		/// <summary>
		/// Create an SiebViewApplets from a mapped test object.  You can create an
		/// SiebViewAppletsTestObject by specifying a mapped test object. You can obtain a mapped test object
		/// by running then Object Spy to pick up the object.  The new SiebViewAppletsTestObject can then used to issue
		/// requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object </param>
		public SiebViewAppletsTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		/// <summary>
		/// Create an SiebViewAppletsTestObject from a mapped test object.  You can create an
		/// SiebViewAppletsTestObject by specifying a mapped test object and an anchor object. The new SiebViewAppletsTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		public SiebViewAppletsTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Create an SiebViewAppletsTestObject from a mapped test object with additional ScriptCommand Flags.  You can create an
		/// SiebViewAppletsTestObject by specifying a mapped test object and an anchor object. The new SiebViewAppletsTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		/// <param name="scriptCommandFlags">additional ScriptCommand Flags</param>
		public SiebViewAppletsTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Create an SiebViewAppletsTestObject from an object reference. You can create an SiebViewAppletsTestObject by specifying a
		/// reference to an object the test domain has previously created. The new SiebViewAppletsTestObject can then be used
		/// to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="ref">a test object reference</param>
		public SiebViewAppletsTestObject(TestObjectReference ref_)
			: base(ref_)
		{
		}

		/// <summary>
		/// Create an SiebViewAppletsTestObject wrapping the specified test object. You can create an SiebViewAppletsTestObject by specifying an
		/// object the test domain has previously created.
		/// </summary>
		/// <param name="obj">the test object to be wrapped</param>
		public SiebViewAppletsTestObject(TestObject obj)
			: base(obj)
		{
		}		
					
		/// <summary>
		/// Switches between view applets. 
		/// </summary>
		public virtual void Select(String AppletName)
		{
			object[] methodArguments = new object[]{AppletName};
			// Switches to the applet given by name.
			InvokeProxyWithGuiDelay("Select", "(L.String;)", methodArguments);
			return;
		}
					
		/// <summary>
		/// Determines whether a view applet exists. 
		/// </summary>
		public virtual bool IsExists(String AppletName)
		{
			object[] methodArguments = new object[]{AppletName};
			// Unboxing throws if the proxy returns null instead of a Boolean.
			return (System.Boolean)InvokeProxyWithGuiDelay("IsExists", "(L.String;)", methodArguments);
		}
					
		/// <summary>
		/// Returns the repository name of a view applet by the UI name. 
		/// </summary>
		public virtual System.String GetRepositoryName(String AppletUIName)
		{
			object[] methodArguments = new object[]{AppletUIName};
			// Maps an applet's UI name to its repository name.
			return (System.String)InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;)", methodArguments);
		}
					
		/// <summary>
		/// Returns the UI name of a view applet by the repository name. 
		/// </summary>
		public virtual System.String GetUIName(String AppletRepName)
		{
			object[] methodArguments = new object[]{AppletRepName};
			// Maps an applet's repository name to its UI name.
			return (System.String)InvokeProxyWithGuiDelay("GetUIName", "(L.String;)", methodArguments);
		}
					
		/// <summary>
		/// Returns the repository name of a view applet by its index. 
		/// </summary>
		public virtual System.String GetRepositoryNameByIndex(int AppletIndex)
		{
			object[] methodArguments = new object[]{AppletIndex};
			// The index is sent as an int, matching the "I" in the signature.
			return (System.String)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;)", methodArguments);
		}
	}
}
