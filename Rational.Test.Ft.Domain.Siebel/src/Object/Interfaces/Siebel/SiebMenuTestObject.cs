using System;
using System.Collections;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebMenuTestObject
	/// <summary>
	/// SiebMenuTestObject is a type of SiebTestObject used for working with SiebMenu controls.
	/// </summary>
	public class SiebMenuTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebMenu test object.
		/// </summary>
		public const string CLASSNAME = "SiebMenu";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebMenuTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebMenu.</param>
		public SiebMenuTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebMenuTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebMenu.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebMenu.</param>
		public SiebMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebMenuTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebMenu.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebMenu.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebMenu.</param>
		public SiebMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebMenuTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebMenuTestObject.</param>
		public SiebMenuTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebMenuTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebMenuTestObject from.</param>
		public SiebMenuTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method Select
		/// <summary>
		/// Calls the <b>Select</b> method in the <b>SiebMenu</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void Select(	Rational.Test.Ft.Script.Subitem MenuItem	)
		{
			// The Subitem is passed as an object, not a string.
			object[] parameters = new object[]{MenuItem};
			// "(L.script.Subitem;)" declares the Subitem parameter type and must match the
			// argument.
			InvokeProxyWithGuiDelay("Select", "(L.script.Subitem;)", parameters);
		}
		#endregion Method Select

		#region Method IsExists
		/// <summary>
		/// Calls the <b>IsExists</b> method in the <b>SiebMenu</b> test object.
		/// <br></br>
		/// </summary>
		public virtual bool IsExists(	Rational.Test.Ft.Script.Subitem MenuItem	)
		{
			// The Subitem is passed with the same signature as Select.
			object[] parameters = new object[]{MenuItem};
			// The result is unboxed to bool, so a null result throws.
			return (bool)(InvokeProxyWithGuiDelay("IsExists", "(L.script.Subitem;)", parameters));
		}
		#endregion Method IsExists

		#region Method IsEnabled
		/// <summary>
		/// Calls the <b>IsEnabled</b> method in the <b>SiebMenu</b> test object.
		/// <br></br>
		/// </summary>
		public virtual bool IsEnabled(	Rational.Test.Ft.Script.Subitem MenuItem	)
		{
			// The Subitem is passed with the same signature as Select.
			object[] parameters = new object[]{MenuItem};
			// The result is unboxed to bool, so a null result throws.
			return (bool)(InvokeProxyWithGuiDelay("IsEnabled", "(L.script.Subitem;)", parameters));
		}
		#endregion Method IsEnabled

		#region Method GetRepositoryName
		/// <summary>
		/// Calls the <b>GetRepositoryName</b> method in the <b>SiebMenu</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetRepositoryName(	string MenuItemUIName	)
		{
			// Here the lookup is by UI name alone, with no class name, unlike the applet version.
			object[] parameters = new object[]{MenuItemUIName};
			return (string)(InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;)", parameters));
		}
		#endregion Method GetRepositoryName

		#region Method GetUIName
		/// <summary>
		/// Calls the <b>GetUIName</b> method in the <b>SiebMenu</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetUIName(	string MenuItemRepName	)
		{
			// This is the reverse lookup: repository name to UI name.
			object[] parameters = new object[]{MenuItemRepName};
			return (string)(InvokeProxyWithGuiDelay("GetUIName", "(L.String;)", parameters));
		}
		#endregion Method GetUIName

		#region Method GetRepositoryNameByIndex
		/// <summary>
		/// Calls the <b>GetRepositoryNameByIndex</b> method in the <b>SiebMenu</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetRepositoryNameByIndex(	int MenuIndex	)
		{
			// A single int index is used, with no class name.
			object[] parameters = new object[]{MenuIndex};
			return (string)(InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;)", parameters));
		}
		#endregion Method GetRepositoryNameByIndex

		#endregion Proxy Methods

	}
	#endregion Class SiebMenuTestObject


	#region Class SiebMenuTestObjectDictionary
	/// <summary>
	/// Container for SiebMenuTestObjects.  Since many SiebMenuTestObjects can have the same UIName,
	/// only some acess methods are available, since the UIName cannot be used as a key.
	/// Instead, the RepositoryName is used to index the SiebMenuTestObjects.
	/// </summary>
	public class SiebMenuTestObjectDictionary : DictionaryBase
	{
		/// <summary>
		/// Menus are keyed by this property. Duplicate names keep only the first menu.
		/// </summary>
		private const string REPOSITORY_NAME="RepositoryName";

		#region Private Constructor
		/// <summary>
		/// The constructor is internal so instances come from CreateDictionary.
		/// </summary>
		internal SiebMenuTestObjectDictionary()
		{
		}
		#endregion Private Constructor

		#region Internal Static Methods
		/// <summary>
		/// Creates and populates a dictionary of SiebMenuTestObjects.
		/// </summary>
		/// <param name="objects">Array of TestObjects contained within the SiebMenuTestObjects to be contained within the dictionary.</param>
		internal static SiebMenuTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			// An empty input gives an empty dictionary, and a null input throws.
			SiebMenuTestObjectDictionary dictionary = new SiebMenuTestObjectDictionary();
			// The cast in the loop header is outside the try. A non-menu element throws and stops
			// the build.
			foreach(SiebMenuTestObject obj in objects)
			{
				// Read failures, null names and duplicate names skip only that menu.
				try
				{
					dictionary.Add((string) obj.GetProperty(REPOSITORY_NAME), obj);				
				}
				catch (Exception)
				{
				}
			}
			// The result may be smaller than the input when menus were skipped.
			return dictionary;
		}
		#endregion Internal Static Methods


		#region Indexers
		/// <summary>
		/// Accesses the SiebMenuTestObject identified by the key.
		/// </summary>
		/// <param name="key">Specifies the name of the SiebMenuTestObject (RepositoryName) to be accessed.</param>
		public SiebMenuTestObject this[string key]
		{
			// A key that is absent returns null.
			get {return (SiebMenuTestObject) Dictionary[key];}
			// The indexer cannot insert; use Add instead.
			set {throw new NotSupportedException();}
		}
		#endregion Indexers

		#region Container Methods
		/// <summary>
		/// Gets a collection containing the keys (repository names) in the SiebMenuTestObjectDictionary.
		/// </summary>
		/// <value>A collection containing the keys in the SiebMenuTestObjectDictionary.</value>
		public ICollection Keys
		{
			// The keys are repository names.
			get {return Dictionary.Keys;}
		}

		/// <summary>
		/// Gets a collection containing the SiebMenuTestObjects in the SiebMenuTestObjectDictionary.
		/// </summary>
		/// <value>A collection containing the SiebMenuTestObjects in the SiebMenuTestObjectDictionary.</value>
		public ICollection Values
		{
			// The values need a cast to SiebMenuTestObject.
			get {return Dictionary.Values;}
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the SiebMenuTestObjectDictionary.
		/// </summary>
		/// <returns>An IEnumerator for the SiebMenuTestObjectDictionary.</returns>
		public new IEnumerator GetEnumerator()
		{
			// This yields test objects rather than DictionaryEntry pairs.
			return Dictionary.Values.GetEnumerator();
		}


		/// <summary>
		/// Adds an SiebMenuTestObject with the specified key and value into the SiebMenuTestObjectDictionary.
		/// </summary>
		/// <param name="key">The repository name of the SiebMenuTestObject to add.</param>
		/// <param name="value">The SiebMenuTestObject to add.</param>
		public void Add(string key, SiebMenuTestObject value)
		{
			// A duplicate or null key throws.
			Dictionary.Add (key, value);
		}

		/// <summary>
		/// Determines whether the SiebMenuTestObjectDictionary contains the specified repository name (key/index).
		/// </summary>
		/// <param name="key">The repository name (key/index) to locate in the SiebMenuTestObjectDictionary.</param>
		/// <returns>true if the SiebMenuTestObjectDictionary contains an element with the specified key; otherwise, false.</returns>
		public bool Contains(string key)
		{
			// Only keys are checked.
			return Dictionary.Contains(key);
		}
		
		/// <summary>
		/// Removes an SiebMenuTestObject, specified by key, from the SiebMenuTestObjectDictionary.
		/// </summary>
		/// <param name="key">The repository name (key/index) of the SiebMenuTestObject to remove.</param>
		public void Remove(string key)
		{
			// Removing a key that is absent does nothing.
			Dictionary.Remove(key);
		}
		#endregion Container Methods
	}
	#endregion Class SiebMenuTestObjectDictionary
}
