using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Declares a TestObject with the properties and methods to match a
	/// SiebView test object.
	/// </summary>
	public class SiebViewTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the client element that this test object stands for.
		/// </summary>
		public const string CLASSNAME = "SiebView";

		/// <summary>
		/// Create an SiebView from a mapped test object.  You can create an
		/// SiebViewTestObject by specifying a mapped test object. You can obtain a mapped test object
		/// by running then Object Spy to pick up the object.  The new SiebViewTestObject can then used to issue
		/// requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object </param>
		public SiebViewTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		/// <summary>
		/// Create an SiebViewTestObject from a mapped test object.  You can create an
		/// SiebViewTestObject by specifying a mapped test object and an anchor object. The new SiebViewTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		public SiebViewTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Create an SiebViewTestObject from a mapped test object with additional ScriptCommand Flags.  You can create an
		/// SiebViewTestObject by specifying a mapped test object and an anchor object. The new SiebViewTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		/// <param name="scriptCommandFlags">additional ScriptCommand Flags</param>
		public SiebViewTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Create an SiebViewTestObject from an object reference. You can create an SiebViewTestObject by specifying a
		/// reference to an object the test domain has previously created. The new SiebViewTestObject can then be used
		/// to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="ref">a test object reference</param>
		public SiebViewTestObject(TestObjectReference ref_)
			: base(ref_)
		{
		}

		/// <summary>
		/// Create an SiebViewTestObject wrapping the specified test object. You can create an SiebViewTestObject by specifying an
		/// object the test domain has previously created.
		/// </summary>
		/// <param name="obj">the test object to be wrapped</param>
		public SiebViewTestObject(TestObject obj)
			: base(obj)
		{
		}		
					
		/// <summary>
		/// Returns the count of business components related to the class. 
		/// </summary>
		public virtual int GetClassCount(String ClassName)
		{
			object[] methodArguments = new object[]{ClassName};
			// Unboxing throws if the proxy returns something other than an Int32.
			return (System.Int32)InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", methodArguments);
		}
					
		/// <summary>
		/// Returns the repository name of the business component related to the class by index. 
		/// </summary>
		public virtual System.String GetRepositoryNameByIndex(String ClassName, int Index)
		{
			// Arguments follow the signature order, class name first and then the int index.
			object[] methodArguments = new object[]{ClassName, Index};
			return (System.String)InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", methodArguments);
		}
					
		/// <summary>
		/// Looks up the repository name of the item with the given class name and UI name, sending
		/// both as strings in that order.
		/// </summary>
		public virtual System.String GetRepositoryName(String ClassName, String UIName)
		{
			object[] methodArguments = new object[]{ClassName, UIName};
			return (System.String)InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", methodArguments);
		}
					
		/// <summary>
		/// Returns the count of applets. 
		/// </summary>
		public virtual int AppletCount()
		{			
			// Unboxing throws if the proxy returns something other than an int.
			return (int)InvokeProxyWithGuiDelay("AppletCount");
		}
					
		/// <summary>
		/// Returns the repository name of the current applet. 
		/// </summary>
		public virtual System.String ActiveApplet()
		{			
			return (System.String)InvokeProxyWithGuiDelay("ActiveApplet");
		}

		/// <summary>
		/// Builds a new dictionary on every read, so it reflects the applets at that moment, and
		/// repeated reads repeat the search.
		/// </summary>
		public SiebAppletTestObjectDictionary Applets
		{
			get
			{
				// Only direct children of class SiebApplet are gathered, keyed by repository name.
				return SiebAppletTestObjectDictionary.CreateDictionary(GetChildrenOfType(this, "SiebApplet"));
			}
		}
	}
}
