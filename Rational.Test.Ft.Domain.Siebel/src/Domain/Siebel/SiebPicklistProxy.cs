/*
 * Exposes a Siebel pick list to test scripts as a combo box whose enabled state comes from the
 * "IsEnabled" property. Actions resolve the SiebelWrapperObject and send named commands with its
 * ODS through Submit. The item list comes from a CAS info provider "GetData" call, whose column 0
 * holds item names. Data-driven recording and the "list" test data both read that list. Select
 * validates the item with IsExists and then sends the selection synchronously or asynchronously,
 * depending on a registry setting. ProcessKey is refused on Siebel versions that compare at or
 * below siebel77Version.
 */
using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Summary description for PicklistProxy.
	/// </summary>
	public class SiebPicklistProxy: SiebelObjectProxy
	{
		/// <summary>
		/// These keys are shared by GetTestDataTypes and the switch in GetTestData; both places
		/// must change together.
		/// </summary>
		protected const string TESTDATA_LIST = "list";
		protected const string TESTDATA_SELECTEDITEM = "selected item";

		// Test Data Descriptions
		protected readonly string
			TESTDATA_LIST_DESCRIPTION = Message.Fmt("siebel.control.datavp_listelements"),
			TESTDATA_SELECTEDITEM_DESCRIPTION = Message.Fmt("siebel.picklist.datavp_selectedlistitem");

		// Static Fields
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName", "IsEnabled", "IsRequired", "IsOpen", "ActiveItem", "Count"};
		
		/// <summary>
		/// The base constructor stores the domain, channel and object; the log line then reads the
		/// class name from that object.
		/// </summary>
		public SiebPicklistProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject)
		{
			Log ("SiebPicklistProxy created:" + GetObjectClassName ());
		}

		public override String		GetTestObjectClassName ()					{ return SIEBPICKLISTOBJECT_CLASSNAME; }
		public override string		GetRole ()									{ return "ComboBox"; }
		/// <summary>
		/// Casts the live property directly, so the reply must be a boxed bool.
		/// </summary>
		public override bool		IsEnabled ()								{ return (bool)GetProperty ("IsEnabled"); }
		public override bool		IsShowing ()								{ return true; }

		/// <summary>
		/// Builds a Select command with a datapool reference. With no active item the reference is
		/// empty. Otherwise it holds the active item and the names from GetData column 0. Example:
		/// Count 2 and rows {"Red"},{"Blue"} give ["Red","Blue"].
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand () {
			string activePDQ = GetProperty ("ActiveItem") as System.String;
			String[] itemArray;

			if ( activePDQ == null )
				return MethodSpecification.ProxyMethod (this, "Select", new object[] {MethodSpecification.DatapoolRef ("")});

			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper ==null)
				return null;
		
			String ods						= wrapper.ODS;

			//read Picklist items
			object data 					= null;
			String errMessage				= null;
			int cas_ret 					= -1;
			// The array is sized from Count before GetData, and GetData row i fills slot i.
			// Non-string first cells leave null slots, and a failed call leaves the whole array
			// null.
			itemArray				= new String [Convert.ToInt32 (GetProperty ("Count"))];
			cas_ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider ().Submit (ods, "GetData", null, out data, out errMessage);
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

		/// <summary>
		/// Returns the test data types that can be applied to the object.
		/// </summary>
		/// <returns></returns>
		public override Hashtable GetTestDataTypes ()
		{
			return new HashtableEx {
				{ TESTDATA_SELECTEDITEM,	TESTDATA_SELECTEDITEM_DESCRIPTION },
				{ TESTDATA_LIST,			TESTDATA_LIST_DESCRIPTION },
			};
		}

		/// <summary>
		/// Gets test data.
		/// </summary>
		/// <param name="testDataType"></param>
		/// <returns></returns>
		public override ITestData GetTestData (string testDataType) {
			// Handles the list and selected-item cases itself and delegates every other type to
			// the base class. The CAS call in the list case is not wrapped in a try, so its
			// exceptions reach the caller. A failed call or a non-success reply gives null.
			Log ("GetTestData - " + testDataType);
			
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
				return null;
		
			String ods = wrapper.ODS;

			ITestData testData = null;
			GetDataMethods ();

			object data = null;
			String errMessage = null;

			ArrayList val = new ArrayList();

			switch (testDataType) 
			{

				case TESTDATA_LIST :
					if ((SiebelInfoProviderHelper.GetSiebelCASInfoProvider ().Submit (ods, "GetData", null, out data, out errMessage) == (int)Internal.SiebelCASInfoProvider.ResultCodes.InfoHandlerSuccess) && 
						((errMessage == string.Empty) || (errMessage == null)) && 
						(data != null))
					{
						// Only column 0 is read, unlike the PDQ proxy, which takes every cell;
						// rows {"A","x"},{null,"y"} yield ["A"].
						object[,] values = data as object[,] ;
						for (int i = 0 ; i < values.GetUpperBound(0) + 1 ; i++) 
						{
							string item = values[i, 0] as string;
							if (item != null) 
							{
								val.Add(item);
							}
						}

						testData = new TestDataList ((new TestDataElementList (val.ToArray())));
					}
					break;
					
				case TESTDATA_SELECTEDITEM :
					// A single-element list holding ActiveItem, which may be null.
					val.Add (GetProperty ("ActiveItem"));
					testData = new TestDataList ((new TestDataElementList (val.ToArray())));
					break;

				default:
					testData = base.GetTestData (testDataType);
					break;
			}
			return testData;
		}

		/// <summary> Select the LOVItem base on it's name </summary>
		/// siebhelp topic: SelectList
		public void Select(string LOVItem)
		{   
			// With no wrapper it logs and returns without error. An unknown item throws
			// SiebelSubitemNotFoundException before anything is submitted.
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebPicklist::Select testObj is null. returning");
				return; 
			}
			
			if (!IsExists (LOVItem))
				throw new SiebelSubitemNotFoundException (
					String.Format ("SiebPickList.Select(\"{0}\"), Listitem \"{0}\" is not valid", LOVItem));
			
			string registryLocation = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Rational Software\\Rational Test\\8\\Custom\\EnableSiebelSubmitAsync";

			string registryEnebleAsyncSubmit = null;
			// A missing key is caught and treated like an unset value, which selects the
			// synchronous path.
			try 
			{
				registryEnebleAsyncSubmit = Rational.Test.Ft.Sys.OperatingSystem.GetRegistryValue(registryLocation);
			}
			catch(NoSuchRegistryKeyException)
			{
				registryEnebleAsyncSubmit = null;
			}

			// Only a value exactly equal to "1" switches to SubmitAsync; any other value or an
			// absent key uses Submit.
			if((registryEnebleAsyncSubmit != null) && (registryEnebleAsyncSubmit.CompareTo("1") == 0))
			{
				debug.Verbose("SiebPickList::Select  registryEnebleAsyncSubmit = TRUE");
				SubmitAsync(wrapper.ODS, "Select", new string[] {LOVItem});
			}
			else 
			{
			Submit(wrapper.ODS, "Select", new string[] {LOVItem});
		}
		}
		
		/// <summary> Sets the text in the associated object to the test </summary>
		/// siebhelp topic: SetText
		public void SetText(string Text)
		{   
			// No existence check is made here, unlike Select; the text goes to the control
			// unchanged.
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebPicklist::SetText testObj is null. returning");
				return; 
			}
			
			Submit(wrapper.ODS, "SetText", new string[] {Text});
		}

		///<summary> Retrieves the pick list item from the pick list item
		/// list based on the specified index.</summary>
		/// siebhelp topic: GetItemByIndex
		public string GetItemByIndex(int Index)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebPicklist::GetItemByIndex testObj is null. returning");
				return null; 
			}
			
			int itemCount = Convert.ToInt32 (GetProperty ("Count"));
			
			// The index is bounded by the live Count property; Count 5 allows 0..4, and the
			// message shows the range as [0..4].
			if (Index < 0 || Index >= itemCount)
				throw new SiebelSubitemNotFoundException (
					String.Format ("SiebPickList.GetItemByIndex({0}), Index {0} is not valid; Valid range is [0..{1}];", 
						Index, (itemCount - 1)));

			object result = Submit(wrapper.ODS, "GetItemByIndex", new object[] {Index});
			if (result == null)
				return null;

			return (string)result;
		}
		
		///<summary>Checks the pick list to see if the specified
		/// pick list item exists.</summary>
		/// siebhelp topic: PicklistIsExists
		public bool IsExists(string LOVItem)
		{
			// A null reply, or a missing wrapper, is reported as false instead of raising an
			// error.
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebPicklist::IsExists testObj is null. returning");
				return false; 
			}
			
			object	result = Submit(wrapper.ODS, "IsExists", new String [] {LOVItem});

			// If the object cannot be found by this proxy then by default the value is false.
			if (result == null)
				return false;

			return(bool)result;
		}

		/// <summary> Calls the Process key </summary>
		/// siebhelp topic: ProcessKey
		/// API is supported only from Siebel 7.8 onwards
		public void ProcessKey (String KeyName)
		{
			// The version check runs before the wrapper check, so an unsupported version throws
			// SiebelInvalidMethodException even when there is no wrapper.
			if (compareVersion (SiebelWrapperObject.GetVersion (), siebel77Version) <= 0)
				throw new SiebelInvalidMethodException (
					String.Format ("ProcessKey() API is supported only from Siebel 7.8 onwards for SiebPickList"));

			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebPicklist::ProcessKey testObj is null. returning");
				return; 
			}

			Submit(wrapper.ODS, "ProcessKey", new string[] {KeyName});
		}
		
		protected override object[] GetPropertyNames ()	{ return m_properties; }
	}
}
