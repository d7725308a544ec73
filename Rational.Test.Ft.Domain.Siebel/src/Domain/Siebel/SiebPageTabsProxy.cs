/*
 * Exposes a Siebel page tab bar to test scripts as a proxy. Navigation methods first confirm
 * through an IsExists submission that the screen or view exists, then send Goto, GotoScreen or
 * GotoView to the wrapper's ODS. Name lookups pass an Origin of "Screen" or "View" to the remote
 * side. GetTestData offers six kinds of verification data, reading screen and view lists from one
 * GetData table and the active screen and view from properties. Remote calls need theTestObject to
 * be a SiebelWrapperObject; without one, methods log and return null, false or nothing.
 */
namespace Rational.Test.Ft.Domain.Siebel
{
	using System;
	using Rational.Test.Ft.Sys;
	using Rational.Test.Ft.Vp.Impl;
	using Rational.Test.Ft.Util;
	using Rational.Test.Ft.Script;
	using System.Collections;
	using Rational.Test.Ft.Vp;

    public class SiebPageTabsProxy : SiebelObjectProxy
    {
        /// <summary>
        /// Keys for the test data types listed by GetTestDataTypes and handled by the switch in
        /// GetTestData; the readonly fields below hold their localized descriptions.
        /// </summary>
        protected const string TESTDATA_LIST = "list";
        protected const string TESTDATA_PAGESCREENS = "pagescreenslist";
        protected const string TESTDATA_PAGEVIEWS = "pageviewslist";
        protected const string TESTDATA_SELECTEDITEM = "selected pagetabs";
        protected const string TESTDATA_SELECTEDVIEW = "selected pageview";
        protected const string TESTDATA_SELECTEDSCREEN = "selected pagescreen";

        protected readonly string TESTDATA_LIST_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.control.datavp_listelements");
        protected readonly string TESTDATA_PAGESCREENS_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.pagetab.datavp_pagescreen");
        protected readonly string TESTDATA_PAGEVIEWS_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.pagetab.datavp_pageviews");
        protected readonly string TESTDATA_SELECTEDITEM_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.pagetab.datavp_selectedpagetabs");
        protected readonly string TESTDATA_SELECTEDVIEW_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.pagetab.datavp_selectedpageview");
        protected readonly string TESTDATA_SELECTEDSCREEN_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.pagetab.datavp_selectedpagescreen");

        public SiebPageTabsProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject)
            : base(domain, channel, theObject) 
        {
            Log("SiebPageTabsProxy created:" + GetObjectClassName());
        }

        public override string GetTestObjectClassName()
        {
            return SIEBPAGETABSOBJECT_CLASSNAME;
        }

        public override string GetRole()
        {
            return "PageTabList";
        }

            /// <summary>
            /// Reported as always enabled and showing, without asking the application.
            /// </summary>
            public override bool IsEnabled()
        {
            return true;
        }

        public override bool IsShowing()
        {
            return true;
        }

        /// <summary>
        /// Matches "goto" in any letter case and returns it as "GoTo"; every other event name
        /// passes through unchanged.
        /// </summary>
        protected override string SuggestEventName(string eventName)
        {
            if (eventName.ToLower().CompareTo("goto")==0)
            {
                return "GoTo";
            }
            return eventName;
        }

        public override Hashtable GetTestDataTypes()
        {
            return new HashtableEx { 
                { TESTDATA_SELECTEDVIEW, TESTDATA_SELECTEDVIEW_DESCRIPTION },
                { TESTDATA_SELECTEDITEM, TESTDATA_SELECTEDITEM_DESCRIPTION },
                { TESTDATA_SELECTEDSCREEN, TESTDATA_SELECTEDSCREEN_DESCRIPTION },
                { TESTDATA_PAGEVIEWS, TESTDATA_PAGEVIEWS_DESCRIPTION },
                { TESTDATA_PAGESCREENS, TESTDATA_PAGESCREENS_DESCRIPTION },
				{ TESTDATA_LIST, 	TESTDATA_LIST_DESCRIPTION }
            };
        }

        /// <summary>
        /// Each case fills a list in a fixed order. When the GetData submission fails, reports an
        /// error or returns no data, the list cases return null. The result of GetDataMethods is
        /// discarded, and unknown types go to the base class.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
			Log("GetTestData - " + testDataType);
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				return null;
			}
			string ODS = wrapperObject.ODS;
			ITestData constitutingData = null;
			GetDataMethods();
			object objData = null;
			string ex = null;
			ArrayList constitutingDataList = new ArrayList();

			switch (testDataType)
			{
				case TESTDATA_LIST:
                    if (SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ODS, "GetData", null, out objData, out ex) == 0)
					{
						if (ex == string.Empty || ex == null)
						{
							if (objData != null)
							{
								object[,] objDataArray = objData as object[,];
								// Reads every cell row by row from index zero and keeps only
								// string cells. A table of 2 rows by 2 columns yields up to four
								// entries in the order [0,0], [0,1], [1,0], [1,1].
								for (int i = 0; i < objDataArray.GetUpperBound(0) + 1; i++)
								{
									for (int j = 0; j < objDataArray.GetUpperBound(1) + 1; j++)
									{
										try
										{
											if (objDataArray[i, j] is string)
											{
                                                constitutingDataList.Add(objDataArray[i, j] as string);
											}
										}
										catch (System.Exception ee)
										{
											Log("GetTestData - Exception : " + ee.ToString());
										}
									}
								}
								// The list is created whenever data arrived, so a table without
								// string cells gives an empty list rather than null.
								constitutingData = new Rational.Test.Ft.Vp.Impl.TestDataList(new TestDataElementList(constitutingDataList.ToArray()));
							}
						}
					}
					break;
				case TESTDATA_PAGESCREENS:
					if(SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ODS, "GetData", null, out objData, out ex) == 0)
                    {
                        if (ex == string.Empty || ex == null)
                        {
                            if (objData != null)
                            {
                                object[,] objDataArray = objData as object[,];
                                // Screens are column 0 of the first ScreenCount rows, and the
                                // property must come back as a boxed int for this cast. Rows
                                // beyond the table throw an exception that is caught and logged,
                                // so the list just ends early.
                                int screenCount = (int)GetProperty("ScreenCount");
                                for (int i = 0; i < screenCount; i++)
                                {
                                    try
                                    {
                                        if (objDataArray[i,0] is string)
                                        {
                                            constitutingDataList.Add(objDataArray[i,0] as string);
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        Log("GetTestData - Exception : " + ee.ToString());
                                    }
                                }
                                constitutingData = new Rational.Test.Ft.Vp.Impl.TestDataList(new TestDataElementList(constitutingDataList.ToArray()));       
                            }
                        }                

                    }
				    break;
                case TESTDATA_PAGEVIEWS:
					if(SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ODS, "GetData", null, out objData, out ex) == 0)
                    {
                        if (ex == string.Empty || ex == null)
                        {
                            if (objData != null)
                            {
                                object[,] objDataArray = objData as object[,];
                                // Views are column 1 of the first ViewCount rows of the same
                                // table, with the same per-row catch.
                                int viewCount = (int)GetProperty("ViewCount");
                                for (int i = 0; i < viewCount ; i++)
                                {
                                    try
                                    {
                                        if (objDataArray[i,1] is string)
                                        {
                                            constitutingDataList.Add(objDataArray[i,1] as string);
                                        }
                                    }
                                    catch (System.Exception ee)
                                    {
                                        Log("GetTestData - Exception : " + ee.ToString());
                                    }
                                }
                                constitutingData = new Rational.Test.Ft.Vp.Impl.TestDataList(new TestDataElementList(constitutingDataList.ToArray()));                    
                            }
                        }                
                    }
				    break;
                case TESTDATA_SELECTEDITEM:
                    // The screen comes first and the view second in this combined entry, so
                    // recorded baselines depend on that order.
                    constitutingDataList.Add(GetProperty("ActiveScreen"));
                    constitutingDataList.Add(GetProperty("ActiveView"));
                    constitutingData = new Rational.Test.Ft.Vp.Impl.TestDataList(new TestDataElementList(constitutingDataList.ToArray()));
				    break;
                case TESTDATA_SELECTEDSCREEN:
                    constitutingDataList.Add(GetProperty("ActiveScreen"));
                    constitutingData = new Rational.Test.Ft.Vp.Impl.TestDataList(new TestDataElementList(constitutingDataList.ToArray()));
				    break;
                case TESTDATA_SELECTEDVIEW:
                    constitutingDataList.Add(GetProperty("ActiveView"));
                    constitutingData = new Rational.Test.Ft.Vp.Impl.TestDataList(new TestDataElementList(constitutingDataList.ToArray()));
				    break;
				default:
					constitutingData = base.GetTestData(testDataType);
                    break;
			}
			return constitutingData;
		}

        /// <summary>
        /// Passes an empty Origin to IsExists. Because IsExists returns false without a wrapper, a
        /// missing wrapper throws SiebelItemNotFoundException here rather than reaching the logged
        /// return below. GotoScreen and GotoView behave the same with their Origins.
        /// </summary>
        public void Goto(string Screen)
        {
            if (!IsExists(Screen,""))
            {
                throw new SiebelItemNotFoundException(String.Format("SiebPageTab.Goto(\"{0}\"), Screen \"{0}\" is not valid",Screen));        
            }
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebPageTabs::Goto testObj is null. returning");
				return;
            }	
            Submit(wrapperObject.ODS, "Goto", new object[] { Screen });		            
        }

        public void GotoScreen(string Screen)
        {
            if (!IsExists(Screen,"Screen"))
            {
                throw new SiebelItemNotFoundException(String.Format("SiebPageTab.GotoScreen(\"{0}\"), Screen \"{0}\" is not valid",Screen));        
            }
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebPageTabs::GotoScreen testObj is null. returning");
				return;
            }	
            Submit(wrapperObject.ODS, "GotoScreen", new object[] { Screen });		            
        }

        public void GotoView(string View)
        {
            if (!IsExists(View,"View"))
            {
                throw new SiebelItemNotFoundException(String.Format("SiebPageTab.GotoView(\"{0}\"), View \"{0}\" is not valid",View));        
            }
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebPageTabs::GotoView testObj is null. returning");
				return;
            }	
            Submit(wrapperObject.ODS, "GotoView", new object[] { View });		            
        }

        /// <summary>
        /// Forwards UIName and Origin without an existence check, unlike GetUIName; a null reply
        /// gives null.
        /// </summary>
        public string GetRepositoryName(string UIName, string Origin)
        {
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebPageTabs::GetRepositoryName testObj is null. returning");
				return null;
			}
			object objData = Submit(wrapperObject.ODS, "GetRepositoryName", new object[] {UIName, Origin});
			if (objData == null)
			{
				return null;
			}
			return (string) objData;
        }

        /// <summary>
        /// Origin chooses the count that bounds the zero-based index: "Screen" uses ScreenCount and
        /// "View" uses ViewCount, compared case-sensitively. With ScreenCount 3, indexes 0 to 2
        /// pass. Any other Origin leaves count at 0, so every index throws, showing the range
        /// [0..-1]. The range check runs before the wrapper check.
        /// </summary>
        public string GetRepositoryNameByIndex(int Index, string Origin)
        {
            int count = 0;
            if (Origin.CompareTo("Screen") == 0)
            {
                count = Convert.ToInt32(GetProperty("ScreenCount"));
            } 
            else if(Origin.CompareTo("View") == 0)
            {
                count = Convert.ToInt32(GetProperty("ViewCount"));
            }

            if (Index < 0 || Index >= count)
            {
                throw new SiebelItemNotFoundException(String.Format("SiebPageTab.GetRepositoryNameByIndex({0}, \"{1}\"), {1} index {0} is not valid; Valid range is [0..{2}];", (object) Index, Origin, (object)(count-1)));
            }
            
            SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebPageTabs::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			object objData = Submit(wrapperObject.ODS, "GetRepositoryNameByIndex", new object[] {Index, Origin});
			if (objData == null)
			{
				return null;
			}
			return (string) objData;
        }

        /// <summary>
        /// Existence is checked first with the same Origin, so an unknown name throws before the
        /// remote GetUIName call.
        /// </summary>
        public string GetUIName(string RepositoryName, string Origin)
        {
            if (!IsExists(RepositoryName,Origin))
            {
            	throw new SiebelItemNotFoundException(String.Format("SiebPageTab.GetUIName(\"{0}\", \"{1}\"), {1} repository name \"{0}\" is not valid;", RepositoryName, Origin));
            }
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebPageTabs::GetUIName testObj is null. returning");
				return null;
			}
			object objData = Submit(wrapperObject.ODS, "GetUIName", new object[] {RepositoryName, Origin});
			if (objData == null)
			{
				return null;
			}
			return (string) objData;
		}

		/// <summary>
		/// Sends both the name and Origin; a null reply counts as false, which the navigation
		/// methods and GetUIName rely on to reject unknown items.
		/// </summary>
		public bool IsExists(string RepositoryName, string Origin)
		{
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebPageTabs::IsExists testObj is null. returning");
				return false;
			}
            object objData = Submit(wrapperObject.ODS, "IsExists", new object[] { RepositoryName, Origin });
			if (objData == null)
			{
				return false;
			}
			return (bool) objData;
        }

        protected override object[] GetPropertyNames()
        {
            return m_properties;
        }

        /// <summary>
        /// Property names shared by all instances. ScreenCount, ViewCount, ActiveScreen and
        /// ActiveView are also read by GetTestData and GetRepositoryNameByIndex.
        /// </summary>
        private static object[] m_properties = new object[] { 
            "ClassName",
            "RepositoryName",
            "UIName",
            "Count",
            "ScreenCount",
            "ViewCount",
            "ActiveScreen",
            "ActiveView"
		};

    }
}
