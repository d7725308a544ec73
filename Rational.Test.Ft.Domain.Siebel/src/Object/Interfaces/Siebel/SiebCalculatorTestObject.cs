using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebCalculatorTestObject
	/// <summary>
	/// SiebCalculatorTestObject is a type of SiebTestObject used for working with SiebCalculator controls.
	/// </summary>
	public class SiebCalculatorTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebCalculator test object.
		/// </summary>
		public const string CLASSNAME = "SiebCalculator";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebCalculatorTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCalculator.</param>
		public SiebCalculatorTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebCalculatorTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCalculator.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCalculator.</param>
		public SiebCalculatorTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebCalculatorTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebCalculator.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebCalculator.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebCalculator.</param>
		public SiebCalculatorTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebCalculatorTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebCalculatorTestObject.</param>
		public SiebCalculatorTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebCalculatorTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebCalculatorTestObject from.</param>
		public SiebCalculatorTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method SetText
		/// <summary>
		/// Calls the <b>SetText</b> method in the <b>SiebCalculator</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SetText(	string Text	)
		{
			// The text is passed to the control as given.
			object[] parameters = new object[]{Text};
			InvokeProxyWithGuiDelay("SetText", "(L.String;)", parameters);
		}
		#endregion Method SetText

		#region Method OpenPopup
		/// <summary>
		/// Calls the <b>OpenPopup</b> method in the <b>SiebCalculator</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void OpenPopup(		)
		{
			// Takes no arguments, and the remote call's result is discarded.
			InvokeProxyWithGuiDelay("OpenPopup");
		}
		#endregion Method OpenPopup

		#region Method PerformAction
		/// <summary>
		/// Calls the <b>PerformAction</b> method in the <b>SiebCalculator</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void PerformAction(	string Key	)
		{
			// A single key name is sent, matching the one-string signature.
			object[] parameters = new object[]{Key};
			// The remote method takes exactly one string parameter.
			InvokeProxyWithGuiDelay("PerformAction", "(L.String;)", parameters);
		}
		#endregion Method PerformAction

		#region Method PerformActions
		/// <summary>
		/// Calls the <b>PerformActions</b> method in the <b>SiebCalculator</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void PerformActions(	string Keys	)
		{
			// Several keys are sent in one string, in contrast to PerformAction.
			object[] parameters = new object[]{Keys};
			InvokeProxyWithGuiDelay("PerformActions", "(L.String;)", parameters);
		}
		#endregion Method PerformActions

		#region Method ProcessKey
		/// <summary>
		/// Calls the <b>ProcessKey</b> method in the <b>SiebCalculator</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void ProcessKey(	string KeyName	)
		{
			// The key name is passed as given; its format is up to the remote control.
			object[] parameters = new object[]{KeyName};
			InvokeProxyWithGuiDelay("ProcessKey", "(L.String;)", parameters);
		}
		#endregion Method ProcessKey

		#endregion Proxy Methods

	}
	#endregion Class SiebCalculatorTestObject
}
