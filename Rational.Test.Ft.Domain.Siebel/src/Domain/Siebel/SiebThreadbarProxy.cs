/*
 * Represents a Siebel thread bar as an always-enabled, always-showing "Link" control whose text
 * data comes from ThreadItems. Goto and GetThreadItemByIndex check their input before calling the
 * target. Goto asks the target through IsExists, and GetThreadItemByIndex checks the index against
 * the Count property. Failures throw SiebelItemNotFoundException. Calls go through Submit on the
 * wrapper's ODS.
 */
using System;
using System.Threading;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebThreadbarProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Data method row naming ThreadItems, returned by GetDataMethods.
		/// </summary>
		protected static string[,] m_defaultTextDataMethods = {
			{ "Text",    "ThreadItems", "text", "Link Name", "0"}
		};

		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName",
		"Count","ActiveThreadItem","ThreadItems" };

		
		public SiebThreadbarProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject)
			{
				Log("SiebThreadbarProxy created:" + this.GetObjectClassName());
			}
			
		public override string GetTestObjectClassName() 
		{
			return SIEBTHREADBAROBJECT_CLASSNAME;
		}
		
		public override string GetRole() 
		{
			return "Link";
		}
		
		public override bool IsEnabled() 
			{
				return true;
			}

		public override bool IsShowing() 
		{
			return true;
		}

		#region ThreadBar 6.0 Properties/Methods

		/// <summary>
		/// Convert all other possible "GoTo" command strings to "GoTo"
		/// </summary>
		/// <param name="eventName"></param>
		/// <returns>command string</returns>
		protected override string SuggestEventName(string eventName)
		{
			// Case-insensitive match: "goto", "GOTO" and "Goto" all become "GoTo"; any other name
			// passes through unchanged.
			if(eventName.ToLower().CompareTo("goto") == 0)
			{
				return "GoTo";
			}
			return eventName;
		}
		
		protected override string[,] GetDataMethods() 
			{
				return m_defaultTextDataMethods;
			}
		public override MethodSpecification GetDataDrivableCommand() 
			{
				// Active item name used as the datapool default; missing or non-string becomes "".
				string pstrDefault = GetProperty("ActiveThreadItem") as string;
				if ( pstrDefault == null)
					pstrDefault = "";
				return MethodSpecification.ProxyMethod( this, "GoTo", new object[] {MethodSpecification.DatapoolRef( pstrDefault)});
			}

		public void Goto(string ThreadbarLinkName)
		{
			// check ensure that ThreadbarLinkName is a valid item name
			if (!IsExists( ThreadbarLinkName))
			{
				string message = string.Format("SiebThreadbar.Goto(\"{0}\"), Link name \"{0}\" is not valid;", ThreadbarLinkName);
				throw new SiebelItemNotFoundException( message);
			}

			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebThreadbar::Goto testObj is null. returning");
				return;
			}
			
			this.Submit(so.ODS, "Goto", ThreadbarLinkName	);												
		}

		public string GetThreadItemByIndex(int Index)
		{
			// Convert.ToInt32 turns a null Count into 0, so every index is then rejected.
			int Count = Convert.ToInt32( GetProperty( "Count"));
			if (Index < 0 || Index >= Count)
			{
				// Example: Count 4 and Index 4 gives the message "Valid range is [0..3]"; with
				// Count 0 it reads "[0..-1]".
				string message = string.Format("SiebThreadbar.GetThreadItemByIndex({0}), Thread item index {0} is not valid; Valid range is [0..{1}];", Index, Count-1);
				throw new SiebelItemNotFoundException( message);
			}

			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebThreadbar::GetThreadItemByIndex testObj is null. returning");
				return null;
			}
			
			object result = this.Submit(so.ODS, "GetThreadItemByIndex", Index );
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}

		public bool IsExists(string ThreadbarLinkName)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebThreadbar::IsExists testObj is null. returning");
				return false;
			}
			
			// A null answer counts as "does not exist", so Goto then throws.
			object result = this.Submit(so.ODS, "IsExists", ThreadbarLinkName	);												
			if( result == null)
			{
				return false;
			}
			return  (bool)result;

		}

		#endregion  // ThreadBar 6.0 Properties/Methods endregion

		protected override object[] GetPropertyNames() 
			{
				return m_properties;
			}		
	}
}
