/*
 * Wraps an SAP GUI tab strip as a mapped "PageTabList" proxy. It reports LeftTab and SelectedTab
 * as read-only non-value properties. It offers two data verification points: the ordered tab texts
 * and the selected tab's text. A tab is selected by its text through the generic Invoke call
 * rather than through a typed cast.
 */
using System.Collections;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiTabStripProxy : SAPGuiVContainerProxy
	{

		/// <summary>
		/// Property names read through GetPropertyInternal for GetNonValueProperties; SetProperty
		/// refuses both.
		/// </summary>
		protected const string PROPERTY_LEFTTAB = "LeftTab";
		protected const string PROPERTY_SELECTEDTAB = "SelectedTab";
	
		/// <summary>
		/// Keys offered by GetTestDataTypes and matched in GetTestData; any other key goes to the
		/// base class.
		/// </summary>
		protected const string TESTDATA_LIST = "tab list";
		protected const string TESTDATA_SELECTED = "selected";

		// localized message strings
		protected readonly string TESTDATA_LIST_DESCRIPTION = Message.Fmt("sap.tabstrip.datavp_list");
		protected readonly string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("sap.tabstrip.datavp_selected");
			
		public SAPGuiTabStripProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiTabStripTestObject";
		}

		public override string GetRole()
		{
			return "PageTabList";
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override Hashtable GetNonValueProperties()
		{
			Hashtable nvProps = base.GetNonValueProperties();

			nvProps.Add(PROPERTY_LEFTTAB, GetPropertyInternal(PROPERTY_LEFTTAB));
			nvProps.Add(PROPERTY_SELECTEDTAB, GetPropertyInternal(PROPERTY_SELECTEDTAB));

			return nvProps;
		}
		
		public override void SetProperty(string propertyName, object val)
		{
			// Both tab properties are read-only, so a write throws PropertyAccessException whose
			// message is the object class name, a dot and the property name; any other name is
			// left to the base class.
			if (propertyName == PROPERTY_LEFTTAB || propertyName == PROPERTY_SELECTEDTAB) 
			{
				throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));
			} 
			else 
			{
				base.SetProperty(propertyName, val);
			}
		}

		#region Data Validation

		public override Hashtable GetTestDataTypes()
		{
			return new HashtableEx {
				{ TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION },
				{ TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION},
			};
		}

		/// <summary>
		/// "tab list": the texts of the tabs, in their order; "selected": the selected tab's text.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			if (testDataType == TESTDATA_SELECTED)
				return new TestDataText(((GuiVComponent)Invoke("get_SelectedTab")).Text);
			if (testDataType != TESTDATA_LIST)
				return base.GetTestData(testDataType);
			// Children are read in collection order, so the list keeps the strip's tab order; each
			// child must cast to GuiVComponent to give its Text.
			GuiComponentCollection tabs = ((GuiContainer)theTestObject).Children;
			ArrayList texts = new ArrayList();
			for (int i = 0; i < tabs.Length; i++)
				texts.Add(((GuiVComponent)tabs.ElementAt(i)).Text);
			return new TestDataList(new TestDataElementList(texts.ToArray()));
		}

		#endregion 

		public void SelectTab(string tabText)
		{
			// The tab text is passed as the single argument to the wrapped object's own SelectTab
			// method.
			Invoke("SelectTab", null, new object[] { tabText });
		}
		
	}

}
