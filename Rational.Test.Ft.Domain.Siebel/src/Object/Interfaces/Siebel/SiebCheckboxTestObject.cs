using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebCheckboxTestObject
	/// <summary>
	/// SiebCheckboxTestObject is a type of SiebTestObject used for working with SiebCheckbox controls.
	/// </summary>
	public class SiebCheckboxTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebCheckbox test object.
		/// </summary>
		public const string CLASSNAME = "SiebCheckbox";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebCheckboxTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCheckbox.</param>
		public SiebCheckboxTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebCheckboxTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCheckbox.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCheckbox.</param>
		public SiebCheckboxTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebCheckboxTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCheckbox.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCheckbox.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebCheckbox.</param>
		public SiebCheckboxTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebCheckboxTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebCheckboxTestObject.</param>
		public SiebCheckboxTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebCheckboxTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebCheckboxTestObject from.</param>
		public SiebCheckboxTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method SetOn
		/// <summary>
		/// Calls the <b>SetOn</b> method in the <b>SiebCheckbox</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetOn(		)
		{
			// Takes no arguments. SetOn, SetOff and SetIndeterminate each call a separate remote
			// method.
			InvokeProxyWithGuiDelay("SetOn");
		}
		#endregion Method SetOn

		#region Method SetOff
		/// <summary>
		/// Calls the <b>SetOff</b> method in the <b>SiebCheckbox</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetOff(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("SetOff");
		}
		#endregion Method SetOff

		#region Method SetIndeterminate
		/// <summary>
		/// Calls the <b>SetIndeterminate</b> method in the <b>SiebCheckbox</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetIndeterminate(		)
		{
			// Takes no arguments.
			InvokeProxyWithGuiDelay("SetIndeterminate");
		}
		#endregion Method SetIndeterminate

		#region Method ProcessKey
		/// <summary>
		/// Calls the <b>ProcessKey</b> method in the <b>SiebCheckbox</b> test object.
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
	#endregion Class SiebCheckboxTestObject
}
