/*
 * List label handle that adds only constructors to FlexObjectTestObject, so all of its actions
 * come from that base.
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
    using Rational.Test.Ft.Object;
    using Rational.Test.Ft.Object.Map;
    using Rational.Test.Ft.Script;
    using Rational.Test.Ft.Vp;

	//2005-10-19
	//2006-02-08
	///<summary> 
	///Provides access methods for the ListLabel component testobject.
	///@since   May 2005
	///</summary>
	public class FlexListLabelTestObject : FlexObjectTestObject
	{
		/// <summary>
		/// Each constructor forwards its parameters unchanged to the matching base constructor.
		/// </summary>
		public FlexListLabelTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexListLabelTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexListLabelTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexListLabelTestObject(TestObject obj) : base(obj)
		{
		}
		public FlexListLabelTestObject(TestObjectReference obj)
		    : base(obj)
		{
		}
	}
}
