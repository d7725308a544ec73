using System;
using System.Collections;
using Interop.SAPScripting;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// .NET proxy for an SAPGui toolbar
	/// </summary>
	public class SAPGuiToolbarProxy : SAPGuiVContainerProxy
	{
		/// <summary>
		/// .NET proxy for an SAPGui toolbar
		/// </summary>
		public const string OBJECT_CLASSNAME = "SAPGuiToolbarTestObject";

		/// <summary>
		/// toolbar class name
		/// </summary>
		public const string CLASSNAME = "SAPGuiToolbar";

		/// <summary>
		/// Test data type
		/// </summary>
		protected const string TESTDATA_LIST = "list";
		/// <summary>
		/// The description is looked up once per proxy when it is built.
		/// </summary>
		protected readonly string TESTDATA_LIST_DESCRIPTION = Message.Fmt("sap.control.datavp_list");

		// Constructor.
		public SAPGuiToolbarProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			Log("SAPToolbar Proxy created :");
		}

		/// <summary>
		/// Toolbars are always mapped, regardless of the base class rule.
		/// </summary>
		public override bool ShouldBeMapped()
		{
			return true;
		}

		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		public override string GetTestObjectClassName()
		{
			return OBJECT_CLASSNAME;
		}

		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		public override string GetObjectClassName()
		{
			return CLASSNAME;
		}

		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		public override string GetRole()
		{
			return "GuiToolbar";
		}

		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		/// <returns></returns>
		public override System.Collections.Hashtable GetTestDataTypes()
		{
			HashtableEx ht = new HashtableEx();

			// The toolbar offers only the list test data type.
			ht.Add(TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION);
			return ht;
		}

		/// <summary>
		/// The "list" is the texts of the toolbar's buttons, in their order.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			if (testDataType != TESTDATA_LIST)
				return base.GetTestData(testDataType);
			GuiComponentCollection children = ((GuiContainer)theTestObject).Children;
			ArrayList texts = new ArrayList();
			for (int i = 0; i < children.Length; i++)
				if (((GuiComponent)children.ElementAt(i)).Type == "GuiButton")
					texts.Add(((GuiVComponent)children.ElementAt(i)).Text);
			return new TestDataList(new TestDataElementList(texts.ToArray()));
		}
	}
}
