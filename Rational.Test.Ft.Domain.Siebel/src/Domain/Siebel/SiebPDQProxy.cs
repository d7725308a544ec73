/*
 * Exposes a Siebel PDQ control to test scripts as a combo box that is always enabled and showing.
 * Every action resolves the wrapped SiebelWrapperObject, then forwards a named command with its
 * ODS to Submit. The item list comes from a CAS info provider "GetData" call, whose 2-D result
 * holds item names in column 0. Data-driven recording and the "list" test data both use that list.
 * Select calls IsExists first, so a bad name fails before any selection is sent.
 */
using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Summary description for SiebPDQProxy.
	/// </summary>
	public class SiebPDQProxy : SiebelObjectProxy
	{
		/// <summary>
		/// These keys are shared by GetTestDataTypes and the switch in GetTestData, so a key added
		/// here needs a matching case there.
		/// </summary>
		protected const string TESTDATA_LIST = "list";
		protected const string TESTDATA_SELECTEDITEM = "selected item";

		// Test Data Descriptions
		protected readonly string
			TESTDATA_LIST_DESCRIPTION = Message.Fmt("siebel.control.datavp_listelements"),
			TESTDATA_SELECTEDITEM_DESCRIPTION = Message.Fmt("siebel.pdq.datavp_selecteditem");
		
		/// <summary>
		/// Returned through GetPropertyNames; "Count" sizes the item array and "ActivePDQ" is the
		/// current selection used below.
		/// </summary>
		private static object[] m_properties = 
			new object[] {"ClassName", "RepositoryName", "UIName", "Count", "ActivePDQ"};

		/// <summary>
		/// A single five-column row handed to the base class through the GetDataMethods override.
		/// </summary>
		protected static string[,] m_defaultTextDataMethods = 
			{ 
				{ "table", "GetData", "table", "table", "0" },
			};
		
		public SiebPDQProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
			: base(domain, channel, theObject) 
		{
			Log ("SiebPDQProxy created:" + GetObjectClassName ());
		}

		public override string GetTestObjectClassName ()
		{
			return SIEBPDQOBJECT_CLASSNAME;
		}

		public override string GetRole ()
		{
			return "ComboBox";
		}

		public override bool IsEnabled ()
		{
			return true;	// PDQ objects are always enabled
		}

		public override bool IsShowing ()
		{
			return true;	// PDQ objects are always visible
		}

		/// <summary>
		/// Builds a Select command whose argument is a datapool reference. With no active PDQ the
		/// reference is empty. Otherwise it carries the active PDQ plus every item name read from
		/// GetData. Example: Count 3 and rows {"A"},{"B"},{"C"} give the items ["A","B","C"].
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand () {
			string activePDQ = GetProperty ("ActivePDQ") as System.String;
			String[] itemArray;

			if ( activePDQ == null )
				return MethodSpecification.ProxyMethod (this, "Select", new object[] {MethodSpecification.DatapoolRef ("")});

			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper ==null)
				return null;
		
			String ods						= wrapper.ODS;

			//read PDQ items
			object data 					= null;
			String errMessage				= null;
			int cas_ret 					= -1;
			// The array is sized from Count before GetData runs. Row i of the result fills slot i,
			// so the row count is expected to stay within Count. A row whose first cell is not a
			// string leaves a null slot.
			itemArray				= new String [Convert.ToInt32 (GetProperty ("Count"))];
			cas_ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider ().Submit (ods, "GetData", null, out data, out errMessage);
			// Needs both the success code and a null or empty error message. On failure the array
			// stays all null, but the command is still returned with the active PDQ.
			if ((cas_ret == (int)Internal.SiebelCASInfoProvider.ResultCodes.InfoHandlerSuccess) && 
				((errMessage == string.Empty) || (errMessage == null))) 
			{
				if (data != null)
				{
					object[,] values = data as object[,] ;
					for (int i = 0 ; i < values.GetUpperBound(0) + 1 ; i++) 
					{
						string item = values[i, 0] as string;
						if (item != null) 
						{
							itemArray[i] = item;
						}
					}
				}
			}
			return MethodSpecification.ProxyMethod (this, "Select", new object[] {MethodSpecification.DatapoolRef (activePDQ, itemArray)});
		}
		public override Hashtable GetTestDataTypes ()
		{
			return new HashtableEx {
				{ TESTDATA_SELECTEDITEM,	TESTDATA_SELECTEDITEM_DESCRIPTION },
				{ TESTDATA_LIST,			TESTDATA_LIST_DESCRIPTION },
			};
		}

		/// <summary>
		/// Dispatches on the test data type; the list and selected-item cases are handled here and
		/// all other types go to the base class.
		/// </summary>
		public override ITestData GetTestData (string testDataType) {
			Log ("GetTestData - " + testDataType);
			
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper ==null)
				return null;
		
			String ods = wrapper.ODS;

			ITestData testData = null;
			GetDataMethods ();

			object data = null;
			String errMessage = null;
			int cas_ret = -1;

			ArrayList val				= new ArrayList();

			switch (testDataType) 
			{
				case TESTDATA_LIST :
					// If the CAS call throws, the exception is logged and an empty list is
					// returned instead of propagating.
					try 
					{
						cas_ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider ().Submit (ods, "GetData", null, out data, out errMessage);
					} 
					catch (Exception exc) 
					{
						Log("GetTestData - Exception:" + exc.ToString());
						return new TestDataList (new TestDataElementList ((new ArrayList()).ToArray()));
					}
					// When this check fails, testData stays null and null is returned.
					if ((cas_ret == (int)Internal.SiebelCASInfoProvider.ResultCodes.InfoHandlerSuccess) && 
						((errMessage == string.Empty) || (errMessage == null)) && 
						(data != null))
					{
						// The loops below collect every string cell row by row across all columns
						// and skip non-strings; rows {"A"},{null} yield ["A"].
						object[,] values = data as object[,];

						//Data contains single coulmn
						for (int i = 0 ; i < values.GetUpperBound(0) + 1 ; i++) 
							for (int j = 0 ; j < values.GetUpperBound(1) + 1 ; j++) 
								if (values[i,j] is string )
									val.Add (values[i,j] as string);

						testData = new TestDataList ((new TestDataElementList (val.ToArray())));
					}
					break;
				// A single-element list holding the ActivePDQ property, which may be null.
				case TESTDATA_SELECTEDITEM :
					val.Add (GetProperty ("ActivePDQ"));
					testData = new TestDataList ((new TestDataElementList (val.ToArray())));
					break;
				default:
					testData = base.GetTestData (testDataType);
					break;
			}
			return testData;
		}

		///<summary> Select PDQ item based on its name </summary>
		/// siebhelp topic: PDQSelect
		public void Select(string ItemName)
		{   
			// With no wrapper it logs and returns without error. An invalid name throws before any
			// Select is submitted, at the cost of an extra IsExists round trip.
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebPDQ::Select testObj is null. returning");
				return; 
			}
			
			if (!IsExists (ItemName))
				throw new SiebelSubitemNotFoundException (
					String.Format ("SiebPDQ.Select(\"{0}\"), PDQ item \"{0}\" is not valid", ItemName));

			Submit(wrapper.ODS, "Select", new string[] {ItemName});
		}

		///<summary> Retrieves the PDQ item name from the PDQ item list based on the specified index.</summary>
		/// siebhelp topic: PDQGetPDQByIndex
		public string GetPDQByIndex(int Index)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebPDQ::GetPDQByIndex testObj is null. returning");
				return null; 
			}
			
			int itemCount = Convert.ToInt32 (GetProperty ("Count"));
			
			// The index is bounded by the live Count property; Count 4 allows 0..3, and Count 0
			// rejects every index.
			if (Index < 0 || Index >= itemCount)
				throw new SiebelSubitemNotFoundException (
					String.Format ("SiebPDQ.GetPDQByIndex({0}), Index {0} is not valid; Valid range is [0..{1}];", 
						Index, (itemCount - 1)));

			object result = Submit(wrapper.ODS, "GetPDQByIndex", new object[] {Index});
			if (result == null)
				return null;

			return (string)result;
		}
		
		///<summary>Checks the PDQ item list to see if the specified PDQ item exists.</summary>
		/// siebhelp topic: PDQIsExists
		public bool IsExists(string ItemName)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebPDQ::IsExists testObj is null. returning");
				return false; 
			}
			
			// A null reply is treated as "not found", so a missing wrapper and a missing item both
			// give false.
			object	result = Submit(wrapper.ODS, "IsExists", new String [] {ItemName});

			// If the object cannot be found by this proxy then by default the value is false.
			if (result == null)
				return false;

			return(bool)result;
		}

		protected override object[] GetPropertyNames() { return m_properties; }
		protected override string[,] GetDataMethods() {return m_defaultTextDataMethods; }
		
	}
}
