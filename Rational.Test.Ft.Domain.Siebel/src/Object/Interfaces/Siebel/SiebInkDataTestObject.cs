using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	#region Class SiebInkDataTestObject
	/// <summary>
	/// SiebInkDataTestObject is a type of SiebTestObject used for working with SiebInkData controls.
	/// </summary>
	public class SiebInkDataTestObject : SiebTestObject
	{
		/// <summary>
		/// The class name of the SiebInkData test object.
		/// </summary>
		public const string CLASSNAME = "SiebInkData";

		#region Public Constructors
		/// <summary>
		/// Constructs an SiebInkDataTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebInkData.</param>
		public SiebInkDataTestObject(SpyMappedTestObject mappedObject)
		: base(mappedObject)
		{
		}

		/// <summary>
		/// Constructs an SiebInkDataTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebInkData.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebInkData.</param>
		public SiebInkDataTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
		: base(mappedObject, anchor)
		{
		}

		/// <summary>
		/// Constructs an SiebInkDataTestObject, using a mapped object as a template.
		/// </summary>
		/// <param name="mappedObject">a SpyMappedTestObject specifying the properties by which to find the SiebInkData.</param>
		/// <param name="anchor">A TestObject used to limit search for the SiebInkData.</param>
		/// <param name="scriptCommandFlags">Flags that affect how commands are performed in the SiebInkData.</param>
		public SiebInkDataTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
		: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		/// <summary>
		/// Constructs an SiebInkDataTestObject given a TestObjectReference.
		/// </summary>
		/// <param name="ref">TestObjectreference used to create the SiebInkDataTestObject.</param>
		public SiebInkDataTestObject(TestObjectReference ref_Renamed)
		: base(ref_Renamed)
		{
		}

		/// <summary>
		/// Constructs an SiebInkDataTestObject, using an existing SiebTestObject.
		/// </summary>
		/// <param name="obj">SiebTestObject to construct an SiebInkDataTestObject from.</param>
		public SiebInkDataTestObject(TestObject obj)
		: base(obj)
		{
		}

		#endregion Public Constructors

	}
	#endregion Class SiebInkDataTestObject
}
