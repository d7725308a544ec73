using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Declares a TestObject with the properties and methods to match a
	/// SiebTree test object.
	/// </summary>
	public class SiebTreeTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the client element that this test object stands for.
		/// </summary>
		public const string CLASSNAME = "SiebTree";

		/// <summary>
		/// Create an SiebTree from a mapped test object.  You can create an
		/// SiebTreeTestObject by specifying a mapped test object. You can obtain a mapped test object
		/// by running then Object Spy to pick up the object.  The new SiebTreeTestObject can then used to issue
		/// requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object </param>
		public SiebTreeTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		/// <summary>
		/// Create an SiebTreeTestObject from a mapped test object.  You can create an
		/// SiebTreeTestObject by specifying a mapped test object and an anchor object. The new SiebTreeTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		public SiebTreeTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Create an SiebTreeTestObject from a mapped test object with additional ScriptCommand Flags.  You can create an
		/// SiebTreeTestObject by specifying a mapped test object and an anchor object. The new SiebTreeTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		/// <param name="scriptCommandFlags">additional ScriptCommand Flags</param>
		public SiebTreeTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Create an SiebTreeTestObject from an object reference. You can create an SiebTreeTestObject by specifying a
		/// reference to an object the test domain has previously created. The new SiebTreeTestObject can then be used
		/// to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="ref">a test object reference</param>
		public SiebTreeTestObject(TestObjectReference ref_)
			: base(ref_)
		{
		}

		/// <summary>
		/// Create an SiebTreeTestObject wrapping the specified test object. You can create an SiebTreeTestObject by specifying an
		/// object the test domain has previously created.
		/// </summary>
		/// <param name="obj">the test object to be wrapped</param>
		public SiebTreeTestObject(TestObject obj)
			: base(obj)
		{
		}		
					
		/// <summary>
		/// Returns the number of child items of this tree item. 
		/// </summary>
		public virtual int GetChildCount(Subitem PathOrIndex)
		{
			// The Subitem can carry either a path or an index; the signature names the script
			// Subitem type.
			return (int)InvokeProxyWithGuiDelay("GetChildCount", "(L.script.Subitem;)", new object[]{PathOrIndex});
		}
					
		/// <summary>
		/// Returns the tree item name by path string or tree item index. 
		/// </summary>
		public virtual System.String GetTreeItemName(Subitem PathOrIndex)
		{
			// Returns the name of the item that the path or index addresses.
			return (String)InvokeProxyWithGuiDelay("GetTreeItemName", "(L.script.Subitem;)", new object[]{PathOrIndex});
		}
					
		/// <summary>
		/// Goes to the next page of the tree. 
		/// </summary>
		public virtual void NextPage()
		{			
			// Paging takes no arguments, so no signature is needed.
			InvokeProxyWithGuiDelay("NextPage");
			return;
		}
					
		/// <summary>
		/// Goes to the previous page of the tree. 
		/// </summary>
		public virtual void PreviousPage()
		{			
			InvokeProxyWithGuiDelay("PreviousPage");
			return;
		}
					
		/// <summary>
		/// Expands the tree item. 
		/// </summary>
		public virtual void Expand(Subitem PathOrIndex)
		{
			object[] methodArguments = new object[]{PathOrIndex};
			// The signature must name the Subitem type so the proxy picks this overload and not
			// the string one.
			InvokeProxyWithGuiDelay("Expand", "(L.script.Subitem;)", methodArguments);
			return;
		}
					
		/// <summary>
		/// Collapses the tree item. 
		/// </summary>
		public virtual void Collapse(Subitem PathOrIndex)
		{
			object[] methodArguments = new object[]{PathOrIndex};
			InvokeProxyWithGuiDelay("Collapse", "(L.script.Subitem;)", methodArguments);
			return;
		}
					
		/// <summary>
		/// Clicks the tree item. 
		/// </summary>
		public virtual void Select(String Position)
		{
			// This overload sends a plain string position; the Subitem overload below uses a
			// different signature.
			object[] methodArguments = new object[]{Position};
			InvokeProxyWithGuiDelay("Select", "(L.String;)", methodArguments);
			return;
		}
		
		/// <summary>
		/// Clicks the tree item. 
		/// </summary>
		public virtual void Select(Subitem PathOrIndex)
		{
			// The Subitem form of Select, told apart from the string form by its signature.
			object[] methodArguments = new object[]{PathOrIndex};
			InvokeProxyWithGuiDelay("Select", "(L.script.Subitem;)", methodArguments);
			return;
		}
					
		/// <summary>
		/// Determines whether a tree item is expanded. 
		/// </summary>
		public virtual bool IsExpanded(Subitem PathOrIndex)
		{
			object[] methodArguments = new object[]{PathOrIndex};
			// Unboxing throws if the proxy returns null instead of a Boolean.
			return (System.Boolean)InvokeProxyWithGuiDelay("IsExpanded", "(L.script.Subitem;)", methodArguments);
		}
					
		/// <summary>
		/// Determines whether a tree item is selected. 
		/// </summary>
		public virtual bool IsSelected(Subitem PathOrIndex)
		{
			object[] methodArguments = new object[]{PathOrIndex};
			return (System.Boolean)InvokeProxyWithGuiDelay("IsSelected", "(L.script.Subitem;)", methodArguments);
		}
					
		/// <summary>
		/// Determines whether a tree item exists.
		/// </summary>
		public virtual bool IsExists(Subitem PathOrIndex)
		{
			object[] methodArguments = new object[]{PathOrIndex};
			// Unboxing throws if the proxy returns null instead of a Boolean.
			return (System.Boolean)InvokeProxyWithGuiDelay("IsExists", "(L.script.Subitem;)", methodArguments);
		}
	}
}
