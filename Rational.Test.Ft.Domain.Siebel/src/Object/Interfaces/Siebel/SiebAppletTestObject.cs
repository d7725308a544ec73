using System;
using System.Collections;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebAppletTestObject
	/// <summary>
	/// SiebAppletTestObject is a type of SiebTestObject used for working with SiebApplet controls.
	/// </summary>
	public class SiebAppletTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebApplet test object.
		/// </summary>
		public const string CLASSNAME = "SiebApplet";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebAppletTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebApplet.</param>
		public SiebAppletTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebAppletTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebApplet.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebApplet.</param>
		public SiebAppletTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebAppletTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebApplet.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebApplet.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebApplet.</param>
		public SiebAppletTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebAppletTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebAppletTestObject.</param>
		public SiebAppletTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebAppletTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebAppletTestObject from.</param>
		public SiebAppletTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// Gets the controls in this applet.
		/// </summary>
		/// <value>The controls in this applet.</value>
		public SiebTestObjectDictionary Controls
		{
			// A new dictionary is built from a fresh child query on every access. Cache the result
			// if you need the same set of controls more than once.
			get
			{
				// The child objects are collected here, and keying them by name is left to
				// SiebTestObjectDictionary.
				return SiebTestObjectDictionary.CreateDictionary(SiebTestObject.GetChildren(this));
				}
		}


		#endregion Public Properties

		#region Proxy Methods

		#region Method GetActiveControlName
		/// <summary>
		/// Calls the <b>GetActiveControlName</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetActiveControlName(		)
		{
			// The cast to string passes a null result through. A result of any other type throws
			// InvalidCastException.
			return (string)(InvokeProxyWithGuiDelay("GetActiveControlName"));
		}
		#endregion Method GetActiveControlName

		#region Method GetRepositoryNameByIndex
		/// <summary>
		/// Calls the <b>GetRepositoryNameByIndex</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetRepositoryNameByIndex(	string ClassName	, 	int Index	)
		{
			// The array order must match the signature: the class name as a String, then the index
			// as an int.
			object[] parameters = new object[]{ClassName, Index};
			// The signature "(L.String;I;)" describes the parameters in order. Changing either
			// parameter's type or order means changing both this string and the array.
			return (string)(InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", parameters));
		}
		#endregion Method GetRepositoryNameByIndex


		#region Method GetRepositoryName
		/// <summary>
		/// Calls the <b>GetRepositoryName</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetRepositoryName(	string ClassName	, 	string UIName	)
		{
			// Both arguments are strings, in this order: class name, then UI name.
			object[] parameters = new object[]{ClassName, UIName};
			// The result is the repository name, the same kind of key the dictionary classes use
			// for lookups.
			return (string)(InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", parameters));
		}
		#endregion Method GetRepositoryName

		#region Method IsControlExists
		/// <summary>
		/// Calls the <b>IsControlExists</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual bool IsControlExists(	string ControlName	)
		{
			// The single control name is wrapped in an array to match the one-entry signature.
			object[] parameters = new object[]{ControlName};
			// The result is unboxed to bool. A null or non-boolean result throws instead of
			// returning false.
			return (bool)(InvokeProxyWithGuiDelay("IsControlExists", "(L.String;)", parameters));
		}
		#endregion Method IsControlExists

		#region Method GetClassCount
		/// <summary>
		/// Calls the <b>GetClassCount</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual int GetClassCount(	string ClassName	)
		{
			// The class name is passed through as given. No check for null or empty is made here.
			object[] parameters = new object[]{ClassName};
			// The result is unboxed to int, so a null result throws rather than counting as zero.
			return (int)(InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", parameters));
		}
		#endregion Method GetClassCount



		#region Method SetActiveControl
		/// <summary>
		/// Calls the <b>SetActiveControl</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetActiveControl(	string ControlRepName	)
		{
			// The argument is a repository name, not a UI name.
			object[] parameters = new object[]{ControlRepName};
			// Nothing is returned, and the remote call's result is discarded.
			InvokeProxyWithGuiDelay("SetActiveControl", "(L.String;)", parameters);
		}
		#endregion Method SetActiveControl

		#region Method SelectTab
		/// <summary>
		/// Calls the <b>SelectTab</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SelectTab(	string tabName	, 	string altTabName	, 	bool hasSubDataObjWdgt	, 	int upperProcLvl	)
		{
			object[] parameters = new object[]{tabName, altTabName, hasSubDataObjWdgt, upperProcLvl};
			InvokeProxyWithGuiDelay("SelectTab", "(L.String;L.String;Z;I;)", parameters);
		}
		#endregion Method SelectTab

		#region Method SelectTabIndex
		/// <summary>
		/// Calls the <b>SelectTabIndex</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SelectTabIndex(	int tabIndex	, 	bool hasSubDataObjWdgt	, 	int upperProcLvl	)
		{
			object[] parameters = new object[]{tabIndex, hasSubDataObjWdgt, upperProcLvl};
			InvokeProxyWithGuiDelay("SelectTabIndex", "(I;Z;I;)", parameters);
		}
		#endregion Method SelectTabIndex

		#region Method ProcessKeyboardAccelerator
		/// <summary>
		/// Calls the <b>ProcessKeyboardAccelerator</b> method in the <b>SiebApplet</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ProcessKeyboardAccelerator(	string Keys	)
		{
			object[] parameters = new object[]{Keys};
			InvokeProxyWithGuiDelay("ProcessKeyboardAccelerator", "(L.String;)", parameters);
		}
		#endregion Method ProcessKeyboardAccelerator




		#endregion Proxy Methods

	}
	#endregion Class SiebAppletTestObject


	#region Class SiebAppletTestObjectDictionary
	/// <summary>
	/// Container for SiebAppletTestObjects.  Since many SiebAppletTestObjects can have the same UIName,
	/// only some acess methods are available, since the UIName cannot be used as a key.
	/// Instead, the RepositoryName is used to index the SiebAppletTestObjects.
	/// </summary>
	public class SiebAppletTestObjectDictionary : DictionaryBase
	{
		/// <summary>
		/// This is the property read from each child to form its key. It must name a value unique
		/// within one parent, or later children are dropped.
		/// </summary>
		private const string REPOSITORY_NAME="RepositoryName";

		#region Private Constructor
		/// <summary>
		/// The constructor is internal so instances come from CreateDictionary, which fills them
		/// in.
		/// </summary>
		internal SiebAppletTestObjectDictionary()
		{
		}
		#endregion Private Constructor

		#region Internal Static Methods
		/// <summary>
		/// Creates and populates a dictionary of SiebAppletTestObjects.
		/// </summary>
		/// <param name="objects">Array of TestObjects contained within the SiebAppletTestObjects to be contained within the dictionary.</param>
		internal static SiebAppletTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			// An empty input array yields an empty dictionary. A null array throws when the loop
			// starts.
			SiebAppletTestObjectDictionary dictionary = new SiebAppletTestObjectDictionary();
			// The foreach cast to SiebAppletTestObject sits outside the try. An element of another
			// type throws InvalidCastException and aborts the whole build.
			foreach(SiebAppletTestObject obj in objects)
			{
				// A failed property read, a null key or a duplicate repository name throws. Only
				// that one object is skipped, so the first object with a given name is the one
				// kept.
				try
				{
					dictionary.Add((string) obj.GetProperty(REPOSITORY_NAME), obj);				
				}
				catch (Exception)
				{
				}
			}
			// The result may hold fewer entries than the input when objects were skipped.
			return dictionary;
		}
		#endregion Internal Static Methods


		#region Indexers
		/// <summary>
		/// Accesses the SiebAppletTestObject identified by the key.
		/// </summary>
		/// <param name="key">Specifies the name of the SiebAppletTestObject (RepositoryName) to be accessed.</param>
		public SiebAppletTestObject this[string key]
		{
			// A key that is absent returns null rather than throwing.
			get {return (SiebAppletTestObject) Dictionary[key];}
			// The dictionary is read-only through the indexer. Use Add to insert entries.
			set {throw new NotSupportedException();}
		}
		#endregion Indexers

		#region Container Methods
		/// <summary>
		/// Gets a collection containing the keys (repository names) in the SiebAppletTestObjectDictionary.
		/// </summary>
		/// <value>A collection containing the keys in the SiebAppletTestObjectDictionary.</value>
		public ICollection Keys
		{
			// The keys are repository names. The collection is live and reflects later Add and
			// Remove calls.
			get {return Dictionary.Keys;}
		}

		/// <summary>
		/// Gets a collection containing the SiebAppletTestObjects in the SiebAppletTestObjectDictionary.
		/// </summary>
		/// <value>A collection containing the SiebAppletTestObjects in the SiebAppletTestObjectDictionary.</value>
		public ICollection Values
		{
			// The values are typed as object and need a cast to SiebAppletTestObject.
			get {return Dictionary.Values;}
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the SiebAppletTestObjectDictionary.
		/// </summary>
		/// <returns>An IEnumerator for the SiebAppletTestObjectDictionary.</returns>
		public new IEnumerator GetEnumerator()
		{
			// This hides the base enumerator, which yields DictionaryEntry pairs. foreach over
			// this dictionary yields the test objects themselves.
			return Dictionary.Values.GetEnumerator();
		}


		/// <summary>
		/// Adds an SiebAppletTestObject with the specified key and value into the SiebAppletTestObjectDictionary.
		/// </summary>
		/// <param name="key">The repository name of the SiebAppletTestObject to add.</param>
		/// <param name="value">The SiebAppletTestObject to add.</param>
		public void Add(string key, SiebAppletTestObject value)
		{
			// A duplicate or null key throws. CreateDictionary relies on that to skip such
			// objects.
			Dictionary.Add (key, value);
		}

		/// <summary>
		/// Determines whether the SiebAppletTestObjectDictionary contains the specified repository name (key/index).
		/// </summary>
		/// <param name="key">The repository name (key/index) to locate in the SiebAppletTestObjectDictionary.</param>
		/// <returns>true if the SiebAppletTestObjectDictionary contains an element with the specified key; otherwise, false.</returns>
		public bool Contains(string key)
		{
			// Only keys are checked; the presence of a given test object is not.
			return Dictionary.Contains(key);
		}
		
		/// <summary>
		/// Removes an SiebAppletTestObject, specified by key, from the SiebAppletTestObjectDictionary.
		/// </summary>
		/// <param name="key">The repository name (key/index) of the SiebAppletTestObject to remove.</param>
		public void Remove(string key)
		{
			// Removing a key that is absent does nothing.
			Dictionary.Remove(key);
		}
		#endregion Container Methods
	}
	#endregion Class SiebAppletTestObjectDictionary
}
