using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Application-side companion of one object under test: it answers the script's calls,
	/// its recognition properties, its test data and the recorder's mouse actions.
	/// </summary>
	public class ProxyTestObject : RegisteredObject
	{
		protected object theTestObject;

		/// <summary>
		/// Recognition properties that a parent adds to this proxy (such as .classIndex), with
		/// their weights; null until one is added.
		/// </summary>
		protected Hashtable addedRecProps;
		protected Hashtable addedRecPropsWeight;

		public ProxyTestObject(object theTestObject)
		{
			this.theTestObject = theTestObject;
		}

		public virtual IChannel GetChannel()
		{
			return TestContext.GetBaseChannel();
		}

		/// <summary>
		/// Whether the screen point lies on the object.
		/// </summary>
		public virtual bool IsPointInObject(Point pt)
		{
			return false;
		}

		/// <summary>
		/// The object under test this proxy stands beside.
		/// </summary>
		public object GetObject()
		{
			return theTestObject;
		}

		/// <summary>
		/// The key this proxy is registered under: the object it stands beside.
		/// </summary>
		public virtual object GetRegisteredId()
		{
			return theTestObject;
		}

		/// <summary>
		/// The proxy that does the work for this object: this one, unless it hands it on.
		/// </summary>
		public virtual ProxyTestObject GetProxy()
		{
			return this;
		}

		public virtual TestDomainImplementation GetTestDomain()
		{
			return null;
		}

		/// <summary>
		/// An id that tells this object from the others of its application.
		/// </summary>
		public virtual string GetUniqueId()
		{
			return null;
		}

		/// <summary>
		/// Runs the script's call of a proxy method: the public method of that name, its first
		/// letter's case folded, whose parameters fit the signature or else the arguments.
		/// </summary>
		public virtual object InvokeMethod(string method, string methodSignature, object[] args)
		{
			return FtReflection.InvokeMethod(this, method, methodSignature, args);
		}

		/// <summary>
		/// Keeps this proxy as the one of its object, so that later calls and mouse events reach
		/// the same proxy.
		/// </summary>
		public virtual bool IsSameObject(object theObject)
		{
			return Equals(theTestObject, theObject);
		}

		public void RegisterTransiently()
		{
			TestContext.GetRunningTestContext().GetRegisteredObjects().Add(theTestObject, this);
		}

		public virtual string GetTestObjectClassName()
		{
			return "TestObject";
		}

		public virtual string GetObjectClassName()
		{
			return theTestObject.GetType().FullName;
		}

		public virtual string GetDescriptiveName()
		{
			return GetType().Name;
		}

		public virtual string GetRole()
		{
			return "Object";
		}

		/// <summary>
		/// Whether the recorder drops the key strokes that reach this object, because its domain
		/// records them through its own events.
		/// </summary>
		public virtual bool SuppressKeyAction()
		{
			return false;
		}

		public virtual bool ShouldBeMapped()
		{
			return true;
		}

		public virtual ProxyTestObject[] GetChildren()
		{
			return new ProxyTestObject[0];
		}

		public virtual ProxyTestObject GetParent()
		{
			return null;
		}

		public virtual ProxyTestObject GetMappableParent()
		{
			return null;
		}

		/// <summary>
		/// The top-level object this one stands in.
		/// </summary>
		public virtual ProxyTestObject GetTopParent()
		{
			return null;
		}

		public virtual ProxyTestObject GetTopMappableParent()
		{
			return null;
		}

		/// <summary>
		/// The top-most object that this one is shown in.
		/// </summary>
		public virtual ProxyTestObject GetVisualTopParent()
		{
			return GetTopParent();
		}

		/// <summary>
		/// The object that owns this one (an owned window's owner), or null.
		/// </summary>
		public virtual ProxyTestObject GetOwner()
		{
			return null;
		}

		public virtual ProxyTestObject[] GetOwnedObjects()
		{
			return null;
		}

		/// <summary>
		/// The mappable children that are shown within this object.
		/// </summary>
		public virtual ProxyTestObject[] GetVisualMappableChildren()
		{
			return GetMappableChildren();
		}

		/// <summary>
		/// The children that stand in the object map: children that are mapped, and in place of
		/// the others their own mappable children (a child a proxy could not make is left out).
		/// When this proxy is mapped, each gets a .classIndex counting from 0 among those of its
		/// class.
		/// </summary>
		public virtual ProxyTestObject[] GetMappableChildren()
		{
			ArrayList mappable = new ArrayList();
			ProxyTestObject[] children = GetChildren();
			for (int i = 0; children != null && i < children.Length; i++)
			{
				if (children[i] == null)
					continue;
				if (children[i].ShouldBeMapped())
					mappable.Add(children[i]);
				else if (children[i].GetMappableChildren() is ProxyTestObject[] grandChildren)
					mappable.AddRange(grandChildren);
			}
			if (ShouldBeMapped())
			{
				Hashtable classCounts = new Hashtable();
				foreach (ProxyTestObject child in mappable)
				{
					string className = child.GetObjectClassName();
					classCounts[className] = classCounts.Contains(className) ? (int)classCounts[className] + 1 : 0;
					child.AddRecognitionProperty(".classIndex", new RecognitionIndex((int)classCounts[className]), 50);
				}
			}
			return (ProxyTestObject[])mappable.ToArray(typeof(ProxyTestObject));
		}

		public virtual object GetProperty(string propertyName)
		{
			return GetProperties()[propertyName];
		}

		public virtual Hashtable GetProperties()
		{
			return GetRecognitionProperties();
		}

		/// <summary>
		/// The properties the object shows in its own right, without those of its technology.
		/// </summary>
		public virtual Hashtable GetStandardProperties()
		{
			return GetProperties();
		}

		/// <summary>
		/// The properties whose values are not simple values (null when there are none).
		/// </summary>
		public virtual Hashtable GetNonValueProperties()
		{
			return null;
		}

		public virtual void SetProperty(string propertyName, object propertyValue)
		{
			throw new PropertyAccessException(propertyName);
		}

		public virtual object GetIndexer(string name, object[] indexes)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexer");
		}

		public virtual IndexerInfo[] GetIndexers()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexers");
		}

		public virtual void SetIndexer(string name, object[] indexes, object value)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "SetIndexer");
		}

		/// <summary>
		/// The methods a script can call on the object (null when they are not listed).
		/// </summary>
		public virtual MethodInfo[] GetMethods()
		{
			return null;
		}

		public virtual Hashtable GetRecognitionProperties()
		{
			Hashtable properties = new Hashtable();
			properties[".class"] = GetObjectClassName();
			if (HasAddedRecognitionProperties())
				foreach (DictionaryEntry property in addedRecProps)
					properties[property.Key] = property.Value;
			return properties;
		}

		public virtual int GetRecognitionPropertyWeight(string propertyName)
		{
			if (HasAddedRecognitionProperties() && addedRecPropsWeight.Contains(propertyName))
				return (int)addedRecPropsWeight[propertyName];
			return 100;
		}

		public virtual void AddRecognitionProperty(string propertyName, object value, int weight)
		{
			if (addedRecProps == null)
			{
				addedRecProps = new Hashtable();
				addedRecPropsWeight = new Hashtable();
			}
			addedRecProps[propertyName] = value;
			addedRecPropsWeight[propertyName] = weight;
		}

		public virtual bool HasAddedRecognitionProperties()
		{
			return addedRecProps != null;
		}

		public virtual Hashtable GetTestDataTypes()
		{
			return new HashtableEx();
		}

		public virtual ITestData GetTestData(string testDataType)
		{
			return null;
		}

		public virtual ScriptCommandFlags GetScriptCommandFlags()
		{
			return new ScriptCommandFlags(0);
		}

		/// <summary>
		/// The command that sets this object's value from a datapool, or null when it has none.
		/// </summary>
		public virtual MethodSpecification GetDataDrivableCommand()
		{
			return null;
		}

		/// <summary>
		/// The data drivable commands of this object and of its mappable children down to
		/// includeChildren levels.
		/// </summary>
		public virtual MethodSpecification[] GetDataDrivableCommands(int includeChildren)
		{
			ArrayList commands = new ArrayList();
			AddDataDrivableCommands(this, commands, includeChildren);
			return (MethodSpecification[])commands.ToArray(typeof(MethodSpecification));
		}

		/// <summary>
		/// Adds the data drivable commands of a proxy, and of its mappable children down to
		/// includeChildren levels, to the list.
		/// </summary>
		protected virtual void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
		{
			MethodSpecification command = proxy.GetDataDrivableCommand();
			if (command != null)
				commands.Add(command);
			ProxyTestObject[] children = includeChildren > 0 ? proxy.GetMappableChildren() : null;
			for (int i = 0; children != null && i < children.Length; i++)
				AddDataDrivableCommands(children[i], commands, includeChildren - 1);
		}

		/// <summary>
		/// Records a mouse action on this object: sets the action's method specification.
		/// </summary>
		public virtual void ProcessMouseEvent(IMouseActionInfo action)
		{
		}

		/// <summary>
		/// The action that a click at this screen point would record, or null.
		/// </summary>
		public virtual MethodSpecification GetMethodSpecForPoint(Point pt)
		{
			return null;
		}
	}
}
