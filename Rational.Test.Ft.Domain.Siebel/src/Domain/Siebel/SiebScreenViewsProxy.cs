using System;
using System.Collections;

using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;


namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Summary description for ScreenViewProxy.
	/// </summary>
	public class SiebScreenViewsProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Key for the flattened list of view names across all levels.
		/// </summary>
		protected const string TESTDATA_LIST = "list";
		
		// Test Data Descriptions
		protected readonly string
			TESTDATA_LIST_DESCRIPTION = Message.Fmt("siebel.control.datavp_listelements");

		// Static Fields
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName", "ActiveView", "L2Count", "L3Count", "L4Count"};

		protected static string[,]	m_defaultTextDataMethods = 
			{	{"table", "GetData", "table", "table", "0"},
			};
		
		public SiebScreenViewsProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
			: base(domain, channel, theObject) 
		{
			Log ("SiebScreenViewsProxy created:" + GetObjectClassName ());
		}

		public override String		GetTestObjectClassName ()					{ return SIEBSCREENVIEWSOBJECT_CLASSNAME; }
		public override string		GetRole ()									{ return "PageTabList"; }
		public override bool		IsEnabled ()								{ return true; }
		public override bool		IsShowing ()								{ return true; }

		/// <summary>
		/// Normalises any casing of "goto" to "GoTo" so recorded scripts use one spelling.
		/// </summary>
		protected override string   SuggestEventName (string eventName) {
			if (eventName.ToLower ().CompareTo ("goto") == 0) 
				return "GoTo";
			else
				return eventName;
		}

		//Returns command with datapool refernce (if there is a matching item in the datapool)
		//Returns command without arguments if there is no macth.
		public override MethodSpecification GetDataDrivableCommand () {
			string activeView = GetProperty ("ActiveView") as System.String;
			string level				= "";

			object[] spec = null;

			// With no active view the recorded call defaults to level L2 with an empty datapool
			// value.
			if ( activeView == null )
				return MethodSpecification.ProxyMethod (this, "GoTo", new object[] {MethodSpecification.DatapoolRef (""), "L2"});

			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper ==null)
				return null;
		
			String ods						= wrapper.ODS;

			//read View Items
			object data 					= null;
			String errMessage				= null;
			int cas_ret 					= SiebelInfoProviderHelper.GetSiebelCASInfoProvider ().Submit (ods, "GetData", null, out data, out errMessage);
			
			//Get scrren views of all levels, checks activeview is one of them
			//if matches prepares a datapool containing repository names of all
			//views of that level.
			if (cas_ret == (int)Internal.SiebelCASInfoProvider.ResultCodes.InfoHandlerSuccess) {
				if ((errMessage == string.Empty) || (errMessage == null)) {
					if (data != null) {
						string repoName; 
						object[,] values = data as object[,];
						// Holds the highest row index, not a count; the inner loop therefore uses
						// <=.
						int numOfLevels = values.GetUpperBound (0);
						for (int j = 0; j <= values.GetUpperBound (1); j++) 
						{
							ArrayList itemList = new ArrayList();
							// Column j maps to level L(j+2): column 0 is L2, column 1 is L3,
							// column 2 is L4.
							string levelString = "L" + Convert.ToString (j+2);
							//Indexes to repository name
							for (int i = 0; i <= numOfLevels; i++) {
								if (values[i, j] is string) 
								{
									// Each string cell triggers another call that re-validates the
									// index against that level's count, so a row beyond the count
									// throws.
									repoName = GetRepositoryNameByIndex (i, levelString);
									if ( activeView.CompareTo (repoName) == 0)
										level = levelString;
									itemList.Add (repoName);
								}
							}
							// Stops at the first level containing the active view; if none
							// matches, spec stays null and GoTo is recorded without arguments.
							if ( level.CompareTo ("") != 0 ) {
								spec = new object[]{MethodSpecification.DatapoolRef (activeView, itemList.ToArray (typeof (string)) as string [] ), level};
								break;
							}
						}
					}
				}
			}
			return MethodSpecification.ProxyMethod (this, "GoTo", spec);
		}

		/// <summary>
		/// Returns the test data types that can be applied to the object.
		/// </summary>
		/// <returns></returns>
		public override Hashtable GetTestDataTypes ()
		{
			return new HashtableEx {
									  { TESTDATA_LIST,				TESTDATA_LIST_DESCRIPTION },
								  };
		}

		/// <summary>
		/// Gets test data.
		/// </summary>
		/// <param name="testDataType"></param>
		/// <returns></returns>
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

			if (testDataType == TESTDATA_LIST) 
			{
				if ((SiebelInfoProviderHelper.GetSiebelCASInfoProvider ().Submit (ods, "GetData", null, out data, out errMessage) == (int)Internal.SiebelCASInfoProvider.ResultCodes.InfoHandlerSuccess) && 
					((errMessage == string.Empty) || (errMessage == null)) && 
					(data != null))
				{
					object[,] values = data as object[,] ;
					ArrayList val = new ArrayList();

					//Data contains 'number of columns' coulmn and Lx row where x=nth row
					for (int i = 0 ; i <= values.GetUpperBound(0) ; i++) 
						for (int j = 0 ; j <= values.GetUpperBound(1); j++) 
							if (values[i,j] is string )
								val.Add (values[i,j] as string);

					testData = new TestDataList ((new TestDataElementList (val.ToArray())));
				}
			} 
			else
				testData = base.GetTestData(testDataType);
			
			return testData;
		}

		/// <summary> Navigate to a specified view </summary>
		/// siebhelp topic: ViewGoTo
		public void Goto(string View, string Level)
		{   
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebScreenViews::Goto testObj is null. returning");
				return; 
			}
			
			// Validates the view at the given level first so an unknown name raises not-found
			// rather than failing in the control.
			if (!IsExists (View, Level))
				throw new SiebelItemNotFoundException (
					String.Format ("SiebScreenView.Goto(\"{0}\", \"{1}\"), {1} view repository name \"{0}\" is not valid;", View, Level));

			Submit(wrapper.ODS, "Goto", new string [] {View, Level});
		}
		
		
		///<summary> Retrieves the view repository name for the specified
		/// views.</summary>
		/// siebhelp topic: GetRepositoryName:View
		public string GetRepositoryName(string ViewUIName, string Level)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebScreenViews::GetRepositoryName testObj is null. returning");
				return null; 
			}
			
			object result = Submit(wrapper.ODS, "GetRepositoryName", new string [] {ViewUIName, Level});

			if (result == null)
				return null;

			return (string)result;
		}

		///<summary> Retrieves the view repository name from the view
		/// list based on the specified index.</summary>
		/// siebhelp topic: GetRepositoryNameByIndex
		public string GetRepositoryNameByIndex(int Index, string Level)
		{   
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebScreenViews::GetRepositoryNameByIndex testObj is null. returning");
				return null; 
			}

			// Validate the index provided
			int viewCount = 0;

			// An unrecognised level leaves the count at 0, so every index is rejected for it.
			if (Level.CompareTo ("L2") == 0)
				viewCount = Convert.ToInt32 (GetProperty ("L2Count"));

			else if (Level.CompareTo ("L3") == 0)
				viewCount = Convert.ToInt32 (GetProperty ("L3Count"));

			else if (Level.CompareTo ("L4") == 0)
				viewCount = Convert.ToInt32 (GetProperty ("L4Count"));

			if (Index < 0 || Index >= viewCount)
				throw new SiebelItemNotFoundException (
					String.Format ("SiebScreenView.GetRepositoryNameByIndex({0}, \"{1}\"), {1} index {0} is not valid; Valid range is [0..{2}];", 
						Index, Level, (viewCount - 1)));
			
			object result = Submit(wrapper.ODS, "GetRepositoryNameByIndex", new object [] {Index, Level});

			if (result == null)
				return null;

			return((string)result);
		}

		///<summary> Retrivies the view UIName</summary>
		/// siebhelp topic: GetUIName
		public string GetUIName(string ViewRepositoryName, string Level)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebScreenViews::GetUIName testObj is null. returning");
				return null; 
			}
			
			if (!IsExists (ViewRepositoryName, Level))
				throw new SiebelItemNotFoundException (
					String.Format ("SiebScreenView.GetUIName(\"{0}\", \"{1}\"), {1} view repository name \"{0}\" is not valid;", ViewRepositoryName, Level));

			object result = Submit(wrapper.ODS, "GetUIName", new string [] {ViewRepositoryName, Level});

			if (result == null)
				return null;

			return (string)result;
		}
		
		///<summary>Checks the view list to see if the specified
		/// views view exists.</summary>
		/// siebhelp topic: ViewListIsExists
		public bool IsExists(string ViewRepositoryName, string Level)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebScreenViews::IsExists testObj is null. returning");
				return false; 
			}
			
			object result = Submit(wrapper.ODS, "IsExists", new string [] {ViewRepositoryName, Level});

			// If the object cannot be found by this proxy then by default the value is false.
			if (result == null)
				return false;

			return (bool)result;
		}

		protected override object[] GetPropertyNames() { return m_properties; }

		/// <summary>
		/// Returns the event specification for the method and args requested.
		/// </summary>
		/// <param name="method"></param>
		/// <param name="args"></param>
		/// <param name="flags"></param>
		/// <returns></returns>
		protected override MethodSpecification GetMethodSpecification(string method, object[] args, ScriptCommandFlags flags)
		{
			//No way to perform click on SCROLL Arrows
			if (String.Compare (method, "Click", true) == 0)
				return MethodSpecification.Ignore(null); // not eventful 
			return base.GetMethodSpecification (method, args, flags);
		}

		protected override string[,] GetDataMethods() {return m_defaultTextDataMethods; }
		
	}
}
