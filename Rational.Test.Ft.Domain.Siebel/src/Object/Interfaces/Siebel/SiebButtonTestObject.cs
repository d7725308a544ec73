using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebButtonTestObject
	/// <summary>
	/// SiebButtonTestObject is a type of SiebTestObject used for working with SiebButton controls.
	/// </summary>
	public class SiebButtonTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebButton test object.
		/// </summary>
		public const string CLASSNAME = "SiebButton";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebButtonTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebButton.</param>
		public SiebButtonTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebButtonTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebButton.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebButton.</param>
		public SiebButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebButtonTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebButton.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebButton.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebButton.</param>
		public SiebButtonTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebButtonTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebButtonTestObject.</param>
		public SiebButtonTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebButtonTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebButtonTestObject from.</param>
		public SiebButtonTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method PerformAction
		/// <summary>
		/// Calls the <b>PerformAction</b> method in the <b>SiebButton</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void PerformAction(		)
		{
			// This overload sends no mode string, unlike PerformAction(bool).
			InvokeProxyWithGuiDelay("PerformAction");
		}
		/// <summary>
		/// Calls the <b>PerformAction</b> method in the <b>SiebButton</b> test object.  
		/// </summary>
		/// <param name="Asynchronous">A true value peforms the button off of the test script thread.</param>
		public void PerformAction(bool Asynchronous)
		{
			// The mode defaults to "sync", so passing false behaves as a synchronous request.
			string map = "sync";
			if (Asynchronous)
				map = "async";
			// This signature ends in "V", unlike the others in this file. The single string
			// argument carries the mode.
			InvokeProxyWithGuiDelay("PerformAction", "(L.String;)V", new object [] {map});
		}
		#endregion Method PerformAction

		#endregion Proxy Methods

	}
	#endregion Class SiebButtonTestObject
}
