using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebAlphaTabsTestObject
	/// <summary>
	/// SiebAlphaTabsTestObject is a type of SiebTestObject used for working with SiebAlphaTabs controls.
	/// </summary>
	public class SiebAlphaTabsTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebAlphaTabs test object.
		/// </summary>
		public const string CLASSNAME = "SiebAlphaTabs";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebAlphaTabsTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebAlphaTabs.</param>
		public SiebAlphaTabsTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebAlphaTabsTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebAlphaTabs.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebAlphaTabs.</param>
		public SiebAlphaTabsTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebAlphaTabsTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebAlphaTabs.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebAlphaTabs.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebAlphaTabs.</param>
		public SiebAlphaTabsTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebAlphaTabsTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebAlphaTabsTestObject.</param>
		public SiebAlphaTabsTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebAlphaTabsTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebAlphaTabsTestObject from.</param>
		public SiebAlphaTabsTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

		#region Proxy Methods

		#region Method PerformAction
		/// <summary>
		/// Calls the <b>PerformAction</b> method in the <b>SiebAlphaTabs</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void PerformAction(		)
		{
			// Takes no arguments, so the overload without a signature string is used. Any failure
			// from the remote call reaches the caller.
			InvokeProxyWithGuiDelay("PerformAction");
		}
		#endregion Method PerformAction

		#region Method SelectIndex
		/// <summary>
		/// Calls the <b>SelectIndex</b> method in the <b>SiebAlphaTabs</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SelectIndex(int index, bool hasSubDataObjWdgt, int upperProcLvl)
		{
			object[] methodArguments = new object[]{index, hasSubDataObjWdgt, upperProcLvl};
			InvokeProxyWithGuiDelay("SelectIndex", "(I;Z;I;)", methodArguments);
		}
		#endregion Method SelectIndex

		#region Method SelectLetter
		/// <summary>
		/// Calls the <b>SelectLetter</b> method in the <b>SiebAlphaTabs</b> test object.
		/// <br></br>
		/// </summary>
		public virtual void SelectLetter(string letter, bool hasSubDataObjWdgt, int upperProcLvl)
		{
			object[] methodArguments = new object[]{letter, hasSubDataObjWdgt, upperProcLvl};
			InvokeProxyWithGuiDelay("SelectLetter", "(L.String;Z;I;)", methodArguments);
		}
		#endregion Method SelectLetter

		#endregion Proxy Methods

	}
	#endregion Class SiebAlphaTabsTestObject
}
