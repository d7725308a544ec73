/*
 * Represents a Siebel toolbar as a "ToolBar" that always counts as showing. It is treated as
 * enabled when its first item is enabled. Recorded Click calls are remapped to PerformAction.
 * PerformAction checks the item with IsControlExists and then sends "Click" to the target. List
 * test data and two item queries go directly to the CAS info provider, and the other queries use
 * Submit on the wrapper's ODS.
 */
using System;
using System.Collections;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;


namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebToolbarProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Key for the list data type, offered by GetTestDataTypes and matched in GetTestData.
		/// </summary>
		protected const string TESTDATA_LIST = "list";
		
		protected readonly string TESTDATA_LIST_DESCRIPTION = Message.Fmt("siebel.control.datavp_listelements");
		
		public SiebToolbarProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject) 
			{
				Log("SiebToolbarProxy created:" + this.GetObjectClassName());
			}
	
		private static object[] m_properties = new object[] {
			"ClassName", "RepositoryName", "UIName", "Count"
		};

		public override string GetTestObjectClassName() 
		{
			return SIEBTOOLBAROBJECT_CLASSNAME;
		}
		
		public override string GetRole() 
		{
			return "ToolBar";
		}

		public override bool IsEnabled() 
		{ 
			try
			{
				// Throws SiebelItemNotFoundException when Count is 0, and IsControlEnabled throws
				// when the item is unknown; both land in the catch and give false.
				string rName = GetRepositoryNameByIndex(0);
				return IsControlEnabled( rName);
			}
			catch(Exception e)
			{
				Log("SiebToolbarProxy.IsEnabled() Exception:"+e.ToString());
				return false;
			}
		}
		
		public override bool IsShowing() 
		{
			return true;
		}
		
		#region Siebel 6.2 Properties/Methods

		// remap method Click => PerformAction
		protected override MethodSpecification GetMethodSpecification(	string method, object[] args, 
																		Rational.Test.Ft.Script.ScriptCommandFlags flags)
		{
			// Case-sensitive match: only "Click" is renamed, and PerformAction itself sends
			// "Click" to the target.
			if(method == "Click")
			{
				method = "PerformAction";
			}
			return base.GetMethodSpecification(method, args, flags);
		}

		public override Hashtable GetTestDataTypes()
		{
			return new HashtableEx {{TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION}};
		}

		public override ITestData GetTestData(string testDataType)
		{
			Log("GetTestData - " + testDataType);

			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if(so == null)
			{
				return null;
			}
			string inode = so.ODS;
				
			ITestData result = null;

			GetDataMethods();

			object outputArgumentContainer = null;
			string exceptionMessage = null;
			if( testDataType == TESTDATA_LIST) 
			{
				// Called on the CAS provider directly so the error code and exception message can
				// both be checked.
				int errorCode = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(inode, "GetData", null, out outputArgumentContainer, out exceptionMessage);
				
				// All three conditions must hold; otherwise result stays null and null is
				// returned.
				if(errorCode == 0 && (exceptionMessage == string.Empty || exceptionMessage == null) && outputArgumentContainer != null)
				{
					object[,] table = outputArgumentContainer as object[,];
					
					ArrayList list = new ArrayList();
					// Walks the table row by row and keeps only string cells, e.g.
					// {{"New","Save"},{null,"Delete"}} gives New, Save, Delete.
					for(int i = 0; i < table.GetUpperBound(0) + 1; i++) 
					{
						for(int j = 0; j < table.GetUpperBound(1) + 1; j++)
						{
							if (table[i, j] is string) 
								list.Add(table[i,j] as string);
						}
					}
					
					result = new TestDataList(new TestDataElementList(list.ToArray()));
				}
			} 
			else
			{
				// Any other data type is handled by the base class.
				result = base.GetTestData( testDataType);
			}

			return result;
		}

		public void PerformAction(string ItemName)
		{
			// IsControlExists also returns false for a non-wrapper test object, so such objects
			// throw here.
			if( !IsControlExists( ItemName))
			{
				string message = string.Format("SiebToolbar.PerformAction(),Item {0} is not valid;", ItemName);
				throw new SiebelItemNotFoundException( message);
			}

			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebToolbar::Click testObj is null. returning");
				return;
			}

			// invoke target object
			this.Submit(so.ODS, "Click",ItemName);			
			
			
		}

		public bool IsControlExists(string ItemRepositoryName)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebToolbar::IsControlExists testObj is null. returning");
				return false;
			}

			// A null answer from the target is treated as "does not exist".
			object result = this.Submit(so.ODS, "IsControlExists", ItemRepositoryName);			
			if(result == null)
			{
				return false;
			}
			return (bool)result;
		}
		
		public string GetRepositoryNameByIndex( int Index)
		{
			// Convert.ToInt32 turns a null Count into 0; e.g. Count 3 accepts indexes 0 to 2 only.
			int Count = Convert.ToInt32( GetProperty( "Count"));
			if (Index < 0 || Index >= Count)
			{
				string message = string.Format("SiebToolbar.GetRepositoryNameByIndex(), Index {0} is not valid; Valid range is [0..{1}];", Index, Count-1);
				throw new SiebelItemNotFoundException( message);
			}

			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebToolbar::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			
			string exceptionMessage = null;
			object result = null;
			// Only the output value is checked; the returned code and exception message are not
			// read.
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(so.ODS, "GetRepositoryNameByIndex", Index, out result, out exceptionMessage);			
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}
		
		public string GetRepositoryName( string ItemUIName)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebToolbar::GetRepositoryName testObj is null. returning");
				return null;
			}
			
			object result = this.Submit(so.ODS, "GetRepositoryName", ItemUIName);			
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}
		
		public string GetUIName( string ItemRepositoryName)
		{
			// An unknown item name throws before any request for its UI name is sent.
			if( !IsControlExists( ItemRepositoryName))
			{
				string message = string.Format("SiebToolbar.GetUIName(), Item {0} is not valid;", ItemRepositoryName);
				throw new SiebelItemNotFoundException( message);
			}

			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebToolbar::GetUIName testObj is null. returning");
				return null;
			}
			
			object result = this.Submit(so.ODS, "GetUIName", ItemRepositoryName);			
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}

		public bool IsControlEnabled(string ItemRepositoryName)
		{
			if( !IsControlExists( ItemRepositoryName))
			{
				string message = string.Format("SiebToolbar.IsControlEnabled(), Item {0} is not valid;", ItemRepositoryName);
				throw new SiebelItemNotFoundException( message);
			}
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebToolbar::IsControlEnabled testObj is null. returning");
				return false;
			}
			
			string exceptionMessage = null;
			object result = null;
			// As in GetRepositoryNameByIndex, only the output value decides the answer, and null
			// counts as disabled.
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(so.ODS, "IsControlEnabled", ItemRepositoryName, out result, out exceptionMessage);			
			if (result == null)
			{
				return false;
			}
			return (bool)result;
		}
		
		#endregion  // Siebel 6.2 Properties/Methods endregion

		protected override object[] GetPropertyNames() 
			{
				return m_properties;
			}
	}
}
