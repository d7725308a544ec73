/*
 * List handle that adds a text-based select on top of the click and key actions of
 * FlexListBaseTestObject.
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    //2005-09-09
    //2005-10-19
	///<summary> 
	///Provides access methods for the List testobject.
	///@since   April 2005
	///</summary>
	using Rational.Test.Ft.Object;
	using Rational.Test.Ft.Object.Map;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Vp;

	public class FlexListTestObject : FlexListBaseTestObject
	{
		/// <summary>
		/// Constructors only forward their arguments to FlexListBaseTestObject.
		/// </summary>
		public FlexListTestObject(SpyMappedTestObject mappedObject): base(mappedObject)
		{
		}

		public FlexListTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			:base(mappedObject, anchor)
		{

		}

		public FlexListTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexListTestObject(TestObjectReference ref_Renamed)
			: base(ref_Renamed)
		{
		}

		public FlexListTestObject(TestObject obj) : base(obj)
		{
		}

		public virtual void select(String option)
		{
			// click is virtual, so a subclass that overrides click(Subitem) also changes what
			// select sends; otherwise the call ends in the base class's "click" action.
			this.click(new Text (option));
		}
	}
}
