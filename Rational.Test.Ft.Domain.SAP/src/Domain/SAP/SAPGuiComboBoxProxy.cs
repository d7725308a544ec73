/*
 * Wraps an SAP GUI combo box. It selects an entry by key or by value and reports the current Key,
 * Value and Required properties. As non-value properties it reports the full lists of entry keys
 * and entry values. Those lists are built by walking the control's Entries collection with
 * late-bound calls, and the same value list backs the list test data. Failures while walking the
 * entries are logged rather than thrown, so callers may get null or null slots in place of an
 * exception.
 */
using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP {
	public class SAPGuiComboBoxProxy : SAPGuiVComponentProxy {
		//
		// common values
		//

		// properties
		protected const string PROPERTY_KEYS = "Keys";
		protected const string PROPERTY_VALUES = "Values";
		protected const string PROPERTY_KEY = "Key";
		protected const string PROPERTY_VALUE = "Value";
		protected const string PROPERTY_REQUIRED = "Required";

		// test data
		protected const String TESTDATA_LIST = "list";
		protected const String TESTDATA_SELECTED = "selected";

		protected readonly String TESTDATA_LIST_DESCRIPTION
			= Message.Fmt("sap.control.datavp_list");
		protected readonly String TESTDATA_SELECTED_DESCRIPTION
			= Message.Fmt("sap.combobox.datavp_listselected");
		//----------------------------------------------------------------

		public SAPGuiComboBoxProxy(SAPTestDomainImplementation domain, IChannel channel, System.Object theTestObject)
		: base(domain, channel, theTestObject) {
		}

		public override String GetTestObjectClassName() {
			return "SAPGuiComboBoxTestObject";
		}

		public override String GetRole() {
			return "ComboBox";
		}

		/// <summary>
		/// Selects the entry with that key (sets the Key property).
		/// </summary>
		public void SetKey(String key) {
			Invoke("set_Key", null, new object[] { key });
		}

		/// <summary>
		/// Selects the entry with that value (sets the Value property).
		/// </summary>
		public void SetValue(String val) {
			Invoke("set_Value", null, new object[] { val });
		}

		public override String GetDescriptiveName() {
			String name = (String)GetPropertyInternal(PROPERTY_NAME);
			// An unnamed box falls back to its SAP type name, so an empty Name does not become the
			// descriptive name.
			if (name == null || name.Length == 0)
				name = GetObjectClassName();
			return ProxyUtilities.GetIdentifier(name, 128);
		}

		// ProxyTestObject overrides
		public override Hashtable GetProperties() {
			Hashtable parentProps = base.GetProperties();

			parentProps.Add(PROPERTY_KEY, GetPropertyInternal(PROPERTY_KEY));
			parentProps.Add(PROPERTY_VALUE, GetPropertyInternal(PROPERTY_VALUE));
			parentProps.Add(PROPERTY_REQUIRED, GetPropertyInternal(PROPERTY_REQUIRED));

			return parentProps;
		}

		public override Hashtable GetNonValueProperties() {
			Hashtable parentProps = base.GetNonValueProperties();

			// Keys and Values are whole lists, so they go with the non-value properties;
			// GetProperty below routes both names to the entry walks.
			parentProps.Add(PROPERTY_KEYS, GetPropertyInternal(PROPERTY_KEYS));
			parentProps.Add(PROPERTY_VALUES, GetPropertyInternal(PROPERTY_VALUES));

			return parentProps;
		}

		/// <summary>
		/// Keys and Values are gathered from the entries; the other names go to the base proxy.
		/// </summary>
		public override object GetProperty(String propertyName) {
			if (propertyName == PROPERTY_KEYS)
				return GetKeys();
			if (propertyName == PROPERTY_VALUES)
				return GetValues();
			return base.GetProperty(propertyName);
		}

		private String[] GetKeys() {
			String[] values = null;
			try {
				// Entries is read from the SAP object by late binding, each entry is fetched by
				// index with ElementAt, and then its Key is read; an entry whose key is not a
				// string leaves null in its slot.
				GuiComponentCollection entries = (GuiComponentCollection)theTestObject.GetType().InvokeMember("Entries",System.Reflection.BindingFlags.GetProperty,null,theTestObject,null);			
				int count = entries.Count;
				values = new System.String[count];
				for(int i=0;i<count;i++){
					object entry =entries.GetType().InvokeMember("ElementAt",System.Reflection.BindingFlags.InvokeMethod,null,entries,new object[]{i});
					object value = entry.GetType().InvokeMember(PROPERTY_KEY,System.Reflection.BindingFlags.GetProperty,null,entry,null);
					values[i]=value as System.String;
				}
			} catch (System.Exception e) {
				debug.Error("Exception getting combo values: " + e.ToString());
			}

			return values;
		}

		private String[] GetValues() {
			String[] values = null;
			try {
				GuiComponentCollection entries = (GuiComponentCollection)theTestObject.GetType().InvokeMember("Entries",System.Reflection.BindingFlags.GetProperty,null,theTestObject,null);			
				int count = entries.Count;
				values = new System.String[count];
				for(int i=0;i<count;i++){
					object entry =entries.GetType().InvokeMember("ElementAt",System.Reflection.BindingFlags.InvokeMethod,null,entries,new object[]{i});
					// Same walk as GetKeys, but reading Value instead of Key from each entry.
					object value = entry.GetType().InvokeMember(PROPERTY_VALUE,System.Reflection.BindingFlags.GetProperty,null,entry,null);
					values[i]=value as System.String;
				}
			} catch (System.Exception e) {
				debug.Error("Exception getting combo values: " + e.ToString());
			}

			return values;
		}

		public override Hashtable GetTestDataTypes() {
			// These two types replace the base proxy's test data types instead of extending them.
			return new HashtableEx {
				// common values
				{TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION},
				{TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION}
			};
		}

		/// <summary>
		/// "list": the values of the entries, in their order; "selected": the chosen entry's value.
		/// </summary>
		public override ITestData GetTestData(String testDataType) {
			if (testDataType == TESTDATA_LIST)
				return new TestDataList(new TestDataElementList(GetValues()));
			if (testDataType == TESTDATA_SELECTED)
				return new TestDataText((String)GetProperty(PROPERTY_VALUE));
			return base.GetTestData(testDataType);
		}
	}
}
