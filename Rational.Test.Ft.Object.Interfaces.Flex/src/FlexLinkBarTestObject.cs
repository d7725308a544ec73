/*
 * Link bar handle that declares only constructors and takes its behaviour from
 * FlexNavigationBarTestObject.
 */
using System;

namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	using Rational.Test.Ft.Vp;
	
	//2005-10-19
	///<summary> 
	///Provides access methods for the LinkBar component testobject.
	///@since   May 2005
	///</summary>
	using Rational.Test.Ft.Object;
	using Rational.Test.Ft.Object.Map;

	public class FlexLinkBarTestObject : FlexNavigationBarTestObject
	{
		/// <summary>
		/// Each constructor forwards its arguments unchanged to the base class constructor.
		/// </summary>
		public FlexLinkBarTestObject(SpyMappedTestObject mappedObject) 
			: base(mappedObject)
		{
		}

		public FlexLinkBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor) 
			:base(mappedObject,anchor)
		{

		}

		public FlexLinkBarTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags)
			: base(mappedObject, anchor, scriptCommandFlags)
		{
		}

		public FlexLinkBarTestObject(TestObjectReference ref_Renamed) : base(ref_Renamed)
		{
		}

		public FlexLinkBarTestObject(TestObject obj) : base(obj)
		{
		}
	}
}
