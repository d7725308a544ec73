using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebCurrencyTestObject
	/// <summary>
	/// SiebCurrencyTestObject is a type of SiebTestObject used for working with SiebCurrency controls.
	/// </summary>
	public class SiebCurrencyTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebCurrency test object.
		/// </summary>
		public const string CLASSNAME = "SiebCurrency";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebCurrencyTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCurrency.</param>
		public SiebCurrencyTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebCurrencyTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCurrency.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCurrency.</param>
		public SiebCurrencyTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebCurrencyTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCurrency.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCurrency.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebCurrency.</param>
		public SiebCurrencyTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebCurrencyTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebCurrencyTestObject.</param>
		public SiebCurrencyTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebCurrencyTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebCurrencyTestObject from.</param>
		public SiebCurrencyTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method SetText
		/// <summary>
		/// Calls the <b>SetText</b> method in the <b>SiebCurrency</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetText(	string Text	)
		{
			// The text is sent as a string, with no number formatting here.
			object[] parameters = new object[]{Text};
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", parameters);
		}
		#endregion Method SetText

		#region Method OpenPopup
		/// <summary>
		/// Calls the <b>OpenPopup</b> method in the <b>SiebCurrency</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void OpenPopup(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("OpenPopup");
		}
		#endregion Method OpenPopup


		#region Method ClosePopup
		/// <summary>
		/// Calls the <b>ClosePopup</b> method in the <b>SiebCurrency</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ClosePopup(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("ClosePopup");
		}
		#endregion Method ClosePopup

		#region Method GetClassCount
		/// <summary>
		/// Calls the <b>GetClassCount</b> method in the <b>SiebCurrency</b> test object.
		/// <br></br>
		/// </summary>
		public virtual int GetClassCount(	string ClassName	)
		{
			// The result is unboxed to int, so a null result throws.
			object[] parameters = new object[]{ClassName};
			return (int)(InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", parameters));
		}
		#endregion Method GetClassCount


		#region Method GetRepositoryNameByIndex
		/// <summary>
		/// Calls the <b>GetRepositoryNameByIndex</b> method in the <b>SiebCurrency</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetRepositoryNameByIndex(	string ClassName	, 	int Index	)
		{
			// The class name comes first, then the int index, matching the signature.
			object[] parameters = new object[]{ClassName, Index};
			return (string)(InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", parameters));
		}
		#endregion Method GetRepositoryNameByIndex


		#region Method GetRepositoryName
		/// <summary>
		/// Calls the <b>GetRepositoryName</b> method in the <b>SiebCurrency</b> test object.
		/// <br></br>
		/// </summary>
		public virtual string GetRepositoryName(	string ClassName	, 	string UIName	)
		{
			// The class name comes first, then the UI name.
			object[] parameters = new object[]{ClassName, UIName};
			return (string)(InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", parameters));
		}
		#endregion Method GetRepositoryName

		#region Method ProcessKey
		/// <summary>
		/// Calls the <b>ProcessKey</b> method in the <b>SiebCurrency</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ProcessKey(	string KeyName	)
		{
			// The key name is passed through as given.
			object[] parameters = new object[]{KeyName};
			InvokeProxyWithGuiDelay("ProcessKey", "(L.String;)", parameters);
		}
		#endregion Method ProcessKey

		#endregion Proxy Methods

	}
	#endregion Class SiebCurrencyTestObject
}
