using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Declares a TestObject with the properties and methods to match a
	/// Siebel applications test object.
	/// </summary>
	public class SiebTestObject : GuiTestObject, ISiebTestObject
	{
		/// <summary>
		/// Create an SiebTestObject from a mapped test object.  You can create an
		/// SiebTestObject by specifying a mapped test object. You can obtain a mapped test object
		/// by running then Object Spy to pick up the object.  The new SiebTestObject can then used to issue
		/// requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object </param>
		public SiebTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		/// <summary>
		/// Create an SiebTestObject from a mapped test object.  You can create an
		/// SiebTestObject by specifying a mapped test object and an anchor object. The new SiebTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		public SiebTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Create an SiebTestObject from a mapped test object with additional ScriptCommand Flags.  You can create an
		/// SiebTestObject by specifying a mapped test object and an anchor object. The new SiebTestObject
		/// can then used to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="mappedObject">an attached mapped test object</param>
		/// <param name="anchor">an anchor object</param>
		/// <param name="scriptCommandFlags">additional ScriptCommand Flags</param>
		public SiebTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Create an SiebTestObject from an object reference. You can create an SiebTestObject by specifying a
		/// reference to an object the test domain has previously created. The new SiebTestObject can then be used
		/// to issue requests with the same semantics as a user.
		/// </summary>
		/// <param name="ref">a test object reference</param>
		public SiebTestObject(TestObjectReference ref_)
			: base(ref_)
		{
		}

		/// <summary>
		/// Create an SiebTestObject wrapping the specified test object. You can create an SiebTestObject by specifying an
		/// object the test domain has previously created.
		/// </summary>
		/// <param name="obj">the test object to be wrapped</param>
		public SiebTestObject(TestObject obj)
			: base(obj)
		{
		}		

		/// <summary>
		/// Forwards to the overload that takes method arguments, passing null for them.
		/// </summary>
		public object Submit(string method)
		{				
			return Submit(method, null);
		}

		/// <summary>
		/// Asks the proxy to run the named method with the given arguments and waits for the GUI to
		/// settle before returning.
		/// </summary>
		public object Submit(string method, params object[] methodArguments)
		{
			// A null method name is rejected here, before any call crosses to the proxy.
			if (method == null)
			{
				throw new System.ArgumentNullException("method");
			}
			// The signature tells the proxy to expect a string followed by an object array,
			// matching the two-element argument list built below.
			string methodSignature = "(L.String;[L.Object;)";

			// The method name and its argument array travel together as the two arguments of a
			// single "Submit" call on the proxy.
			return InvokeProxyWithGuiDelay("Submit", methodSignature, new object[] {method, methodArguments});
		}

		/// <summary>
		/// The instance finders below all pass this object as the parent to the matching static
		/// helper.
		/// </summary>
		public TestObject[] GetChildren()
		{
			return GetChildren(this);
		}

		public TestObject GetChildOfName(string repositoryName)
		{
			return GetChildOfName(this, repositoryName);
		}

		public TestObject GetChildOfUIName(string UIName)
		{
			return GetChildOfUIName(this, UIName);
		}

		public TestObject GetChildOfNameAndType(string repositoryName, string typeName)
		{
			return GetChildOfNameAndType(this, repositoryName, typeName);
		}

		public TestObject GetChildOfUINameAndType(string UIName, string typeName)
		{
			return GetChildOfUINameAndType(this, UIName, typeName);
		}

		public TestObject[] GetChildrenOfType(string typeName)
		{
			return GetChildrenOfType(this, typeName);
		}

		public TestObject[] GetDescendantsOfName(string repositoryName)
		{
			return GetDescendantsOfName(this, repositoryName);
		}
				
		public TestObject[] GetDescendantsOfUIName(string UIName)
		{
			return GetDescendantsOfUIName(this, UIName);
		}

		public TestObject[] GetDescendantsOfType(string typeName)
		{
			return GetDescendantsOfType(this, typeName);
		}

		public TestObject[] GetDescendantsOfNameAndType(string repositoryName, string typeName)
		{
			return GetDescendantsOfNameAndType(this, repositoryName, typeName);
		}
				
		public TestObject[] GetDescendantsOfUINameAndType(string UIName, string typeName)
		{
			return GetDescendantsOfUINameAndType(this, UIName, typeName);
		}

		/// <summary>
		/// Limits the search to direct children whose domain is Siebel, so objects from other test
		/// domains are never returned.
		/// </summary>
		protected static TestObject[] GetChildren(TestObject parent)
		{
			Property[] properties = new Property[] 
			{new Property(".domain", "Siebel")};

			return parent.Find(AtChild(properties));
		}

		/// <summary>
		/// Returns the child only when exactly one match exists; no match, several matches or a
		/// null result all give null.
		/// </summary>
		protected static TestObject GetChildOfName(TestObject parent, string repositoryName)
		{
			Property[] properties = new Property[] 
				{
					new Property(".domain", "Siebel"),
					new Property("RepositoryName", repositoryName)
				};

			TestObject[] allObj = parent.Find(AtChild(properties));

			// With two children sharing the repository name, null is returned rather than picking
			// one of them.
			if (allObj != null && allObj.Length == 1)
			{
				return allObj[0];
			}

			return null;
		}

		/// <summary>
		/// Follows the same single-match rule as the repository-name lookup, but matches on the
		/// displayed UI name.
		/// </summary>
		protected static TestObject GetChildOfUIName(TestObject parent, string UIName)
		{
			Property[] properties = new Property[] 
				{
					new Property(".domain", "Siebel"),
					new Property("UIName", UIName)
				};
			
			TestObject[] allObj = parent.Find(AtChild(properties));

			if (allObj != null && allObj.Length == 1)
			{
				return allObj[0];
			}

			return null;
		}

		/// <summary>
		/// Matching on both class name and repository name narrows the search so that one match is
		/// more likely.
		/// </summary>
		protected static TestObject GetChildOfNameAndType(TestObject parent, string repositoryName, string typeName)
		{
			Property[] properties = new Property[]
				{
					new Property(".domain", "Siebel"),
					new Property("ClassName", typeName),
					new Property("RepositoryName", repositoryName)
				};

			TestObject[] allObj = parent.Find(AtChild(properties));

			if (allObj != null && allObj.Length == 1)
			{
				return allObj[0];
			}

			return null;
		}

		/// <summary>
		/// Returns null unless exactly one child matches both the class name and the UI name.
		/// </summary>
		protected static TestObject GetChildOfUINameAndType(TestObject parent, string UIName, string typeName)
		{
			Property[] properties = new Property[]
				{
					new Property(".domain", "Siebel"),
					new Property("ClassName", typeName),
					new Property("UIName", UIName)
				};

			TestObject[] allObj = parent.Find(AtChild(properties));

			if (allObj != null && allObj.Length == 1)
			{
				return allObj[0];
			}

			return null;
		}

		/// <summary>
		/// Unlike the single-child lookups, every match is returned, and the caller handles the
		/// empty or null case.
		/// </summary>
		protected static TestObject[] GetChildrenOfType(TestObject parent, string typeName)
		{
			Property[] properties = new Property[] 
			{
				new Property(".domain", "Siebel"),
				new Property("ClassName", typeName)
			};

			return parent.Find(AtChild(properties));
		}

		/// <summary>
		/// Searches the whole subtree below the parent, not just direct children, and returns every
		/// match.
		/// </summary>
		protected static TestObject[] GetDescendantsOfName(TestObject parent, string repositoryName)
		{
			Property[] properties = new Property[] 
				{
					new Property(".domain", "Siebel"),
					new Property("RepositoryName", repositoryName)
				};

			return parent.Find(AtDescendant(properties));
		}
		
		protected static TestObject[] GetDescendantsOfUIName(TestObject parent, string UIName)
		{
			Property[] properties = new Property[] 
			{
				new Property(".domain", "Siebel"),
				new Property("UIName", UIName)
			};

			return parent.Find(AtDescendant(properties));
		}

		protected static TestObject[] GetDescendantsOfType(TestObject parent, string typeName)
		{
			Property[] properties = new Property[] 
			{
				new Property(".domain", "Siebel"),
				new Property("ClassName", typeName)
			};

			return parent.Find(AtDescendant(properties));
		}

		protected static TestObject[] GetDescendantsOfNameAndType(TestObject parent, string repositoryName, string typeName)
		{
			Property[] properties = new Property[]
				{
					new Property(".domain", "Siebel"),
					new Property("ClassName", typeName),
					new Property("RepositoryName", repositoryName)
				};

			return parent.Find(AtDescendant(properties));
		}
				
		protected static TestObject[] GetDescendantsOfUINameAndType(TestObject parent, string UIName, string typeName)
		{
			Property[] properties = new Property[]
				{
					new Property(".domain", "Siebel"),
					new Property("ClassName", typeName),
					new Property("UIName", UIName)
				};

			return parent.Find(AtDescendant(properties));
		}

		/// <summary>
		/// True in the anchor marks a search of direct children only; the AtDescendant helpers pass
		/// false to search the whole subtree.
		/// </summary>
		protected static Anchor AtChild(Property[] properties)
		{
			return new Anchor(true, properties);
		}

		/// <summary>
		/// A shortcut that builds a one-property child anchor.
		/// </summary>
		protected static Anchor AtChild(string propName, object propValue)
		{
			Property[] properties = new Property[] {new Property(propName, propValue)};

			return new Anchor(true, properties);
		}

		/// <summary>
		/// False marks a search of the whole subtree below the parent.
		/// </summary>
		protected static Anchor AtDescendant(Property[] properties)
		{
			return new Anchor(false, properties);
		}

		protected static Anchor AtDescendant(string propName, object propValue)
		{
			Property[] properties = new Property[] {new Property(propName, propValue)};

			return new Anchor(false, properties);
		}
	}
}
