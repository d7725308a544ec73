/*
 * Menu handle that adds only constructors and inherits list behaviour, including select by text
 * through click, from FlexListTestObject.
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	using Rational.Test.Ft.Object;
	using Rational.Test.Ft.Script;
	using Rational.Test.Ft.Object.Map;

	public class FlexMenuTestObject : FlexListTestObject
	{
		/// <summary>
		/// Each constructor passes its arguments unchanged to FlexListTestObject.
		/// </summary>
		public FlexMenuTestObject(SpyMappedTestObject mappedObject)
			: base(mappedObject)
		{
		}

		public FlexMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor)
			: base(mappedObject, anchor)
		{
		}

		public FlexMenuTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexMenuTestObject(TestObjectReference ref_Renamed)
			: base(ref_Renamed)
		{
		}

		public FlexMenuTestObject(TestObject obj) : base(obj)
		{
		}
	}
}
