using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebApplicationTestObject
	/// <summary>
	/// SiebApplicationTestObject is a type of SiebTestObject used for working with SiebApplication controls.
	/// </summary>
	public class SiebApplicationTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebApplication test object.
		/// </summary>
		public const string CLASSNAME = "SiebApplication";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebApplicationTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebApplication.</param>
		public SiebApplicationTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebApplicationTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebApplication.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebApplication.</param>
		public SiebApplicationTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebApplicationTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebApplication.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebApplication.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebApplication.</param>
		public SiebApplicationTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebApplicationTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebApplicationTestObject.</param>
		public SiebApplicationTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebApplicationTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebApplicationTestObject from.</param>
		public SiebApplicationTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// Gets the screens in this application.
		/// </summary>
		/// <value>The screens in this application.</value>
		public SiebScreenTestObjectDictionary Screens
		{
			// Each access queries the children again and returns a new dictionary.
			get
			{
				// The class name string must match the CLASSNAME of the SiebScreen proxy, or the
				// query finds nothing.
				return SiebScreenTestObjectDictionary.CreateDictionary(SiebTestObject.GetChildrenOfType(this, "SiebScreen"));
				}
		}

		/// <summary>
		/// Gets the toolbars in this application.
		/// </summary>
		/// <value>The toolbars in this application.</value>
		public SiebToolbarTestObjectDictionary Toolbars
		{
			get
			{
				// The toolbars are keyed by repository name. Ones without a readable name are left
				// out.
				return SiebToolbarTestObjectDictionary.CreateDictionary(SiebTestObject.GetChildrenOfType(this, "SiebToolbar"));
				}
		}

		/// <summary>
		/// Gets the menu items in this application.
		/// </summary>
		/// <value>The menu items in this application.</value>
		public SiebMenuTestObjectDictionary MenuItems
		{
			get
			{
				// "SiebMenu" must equal SiebMenuTestObject.CLASSNAME. CreateDictionary casts every
				// result to that type, and a mismatch throws.
				return SiebMenuTestObjectDictionary.CreateDictionary(SiebTestObject.GetChildrenOfType(this, "SiebMenu"));
				}
		}


		/// <summary>
		/// Gets the Page Tabs control in this application.
		/// </summary>
		/// <value>The Page Tabs control in this application.</value>
		public SiebPageTabsTestObject TabPage
		{
			get
			{
				// The query is repeated on every get, and no result is cached.
				TestObject[] objs = SiebTestObject.GetChildrenOfType(this, "SiebPageTabs");
				// Null is returned both when no page tabs control exists and when more than one
				// does, so a null result cannot tell the two cases apart.
				if (objs != null && objs.Length == 1)
				return (SiebPageTabsTestObject) objs[0];
				return null;
			}
		}

		#endregion Public Properties

		#region Proxy Methods

		#region Method ProcessKeyboardAccelerator
		/// <summary>
		/// Calls the <b>ProcessKeyboardAccelerator</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ProcessKeyboardAccelerator(	string Keys	)
		{
			// The key sequence string is sent unchanged to the application.
			object[] parameters = new object[]{Keys};
			InvokeProxyWithGuiDelay("ProcessKeyboardAccelerator", "(L.String;)", parameters);
		}
		#endregion Method ProcessKeyboardAccelerator

		#region Method Sync
		/// <summary>
		/// Calls the <b>Sync</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void Sync(		)
		{
			// Takes no arguments, and the remote call's result is discarded.
			InvokeProxyWithGuiDelay("Sync");
		}
		#endregion Method Sync

		#region Method GetClassCount
		/// <summary>
		/// Calls the <b>GetClassCount</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual int GetClassCount(	string ClassName	)
		{
			// The class name is sent as given. The count comes back boxed and is unboxed to int.
			object[] parameters = new object[]{ClassName};
			return (int)(InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", parameters));
		}
		#endregion Method GetClassCount


		#region Method GetRepositoryNameByIndex
		/// <summary>
		/// Calls the <b>GetRepositoryNameByIndex</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetRepositoryNameByIndex(	string ClassName	, 	int Index	)
		{
			// The array order must match "(L.String;I;)": class name, then index.
			object[] parameters = new object[]{ClassName, Index};
			return (string)(InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", parameters));
		}
		#endregion Method GetRepositoryNameByIndex


		#region Method GetRepositoryName
		/// <summary>
		/// Calls the <b>GetRepositoryName</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetRepositoryName(	string ClassName	, 	string UIName	)
		{
			// The class name comes before the UI name in both the array and the signature.
			object[] parameters = new object[]{ClassName, UIName};
			return (string)(InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", parameters));
		}
		#endregion Method GetRepositoryName

		#region Method GetLastErrorCode
		/// <summary>
		/// Calls the <b>GetLastErrorCode</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual int GetLastErrorCode(		)
		{
			// The value is unboxed to int, so a null result throws.
			return (int)(InvokeProxyWithGuiDelay("GetLastErrorCode"));
		}
		#endregion Method GetLastErrorCode

		#region Method GetLastErrorMessage
		/// <summary>
		/// Calls the <b>GetLastErrorMessage</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetLastErrorMessage(		)
		{
			// A null message passes through the cast as null.
			return (string)(InvokeProxyWithGuiDelay("GetLastErrorMessage"));
		}
		#endregion Method GetLastErrorMessage

		#region Method SetTimeOut
		/// <summary>
		/// Calls the <b>SetTimeOut</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual int SetTimeOut(	int NewTimeOutInSecs	)
		{
			// The value is in seconds, as the parameter name says. The int result is whatever the
			// remote method returns.
			object[] parameters = new object[]{NewTimeOutInSecs};
			// "(I;)" marks a single int parameter. It must stay in step with the boxed int in the
			// array.
			return (int)(InvokeProxyWithGuiDelay("SetTimeOut", "(I;)", parameters));
		}
		#endregion Method SetTimeOut

		#region Method GetLastOpTime
		/// <summary>
		/// Calls the <b>GetLastOpTime</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual int GetLastOpTime(		)
		{
			// The value is unboxed to int, so a null or non-int result throws.
			return (int)(InvokeProxyWithGuiDelay("GetLastOpTime"));
		}
		#endregion Method GetLastOpTime

		#region Method GetBusyTime
		/// <summary>
		/// Calls the <b>GetBusyTime</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual int GetBusyTime(		)
		{
			// The value is unboxed to int, so a null or non-int result throws.
			return (int)(InvokeProxyWithGuiDelay("GetBusyTime"));
		}
		#endregion Method GetBusyTime

		#region Method GetLastOpId
		/// <summary>
		/// Calls the <b>GetLastOpId</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetLastOpId(		)
		{
			// The value is returned as a string, and null passes through.
			return (string)(InvokeProxyWithGuiDelay("GetLastOpId"));
		}
		#endregion Method GetLastOpId

		#region Method GetSessionId
		/// <summary>
		/// Calls the <b>GetSessionId</b> method in the <b>SiebApplication</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetSessionId(		)
		{
			// The value is returned as a string, and null passes through.
			return (string)(InvokeProxyWithGuiDelay("GetSessionId"));
		}
		#endregion Method GetSessionId
		#endregion Proxy Methods
		/// <summary>
		/// Returns a reference to the SiebApplicationTestObject.
		/// </summary>
		/// <param name="applicationName">Name of the Siebel application to retrieve a reference to.</param>
		/// <returns>A SiebApplicationTestObject representing the running application; otherwise, null.</returns>
		public static SiebApplicationTestObject GetSiebelApplication(
			string applicationName)
		{
			// Null stays the result whenever any lookup step fails.
			SiebApplicationTestObject item = null;
			// Without a root object there is nothing to search, and the method returns null.
			RootTestObject rootTO = RootTestObject.GetRootTestObject();
			if (rootTO != null)
			{
				// The search matches both the given name and the SiebApplication class name.
				TestObject to = SiebTestObject.GetChildOfNameAndType(rootTO, 
					applicationName, SiebApplicationTestObject.CLASSNAME);
				if (to != null)
				{
					// "as" yields null when the found object is not a SiebApplicationTestObject,
					// so callers always get null rather than an exception.
					item = to as SiebApplicationTestObject;
				}
			}
			// Callers must check for null before use.
			return item;
		}
	}
	#endregion Class SiebApplicationTestObject
}
