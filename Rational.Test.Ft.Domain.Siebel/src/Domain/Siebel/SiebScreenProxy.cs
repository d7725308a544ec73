using System;

using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Summary description for SiebScreenProxy.
	/// </summary>
	public class SiebScreenProxy : SiebelObjectProxy
	{
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName"};
		
		public SiebScreenProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
			: base(domain, channel, theObject) 
		{
			Log ("SiebScreenProxy created:" + GetObjectClassName ());
		}

		/// <summary>
		/// Screens offer only property verification and the three lookup calls below.
		/// </summary>
		public override string GetTestObjectClassName () {
			return SIEBSCREENOBJECT_CLASSNAME;
		}

		public override bool IsEnabled () {
			return true;	// Screen objects are always enabled
		}

		public override bool IsShowing () {
			return true;	// Screen objects are always visible
		}
		
		/// <summary> Gets the number of views associated with the screen </summary>
		/// siebhelp topic: GetClassCount:Screen
		public int GetClassCount (String ClassName)
		{   
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebScreen::GetClassCount testObj is null. returning");
				// -1 signals that no count could be obtained, either from a missing wrapper or a
				// null reply; a real count is never negative.
				return -1; 
			}
			
			object result = Submit(wrapper.ODS, "GetClassCount", new string [] {ClassName});
			
			if (result == null)
				return -1;
			
			// Unboxes directly, so a reply of another numeric type throws.
			return (int)result;
		}
		
		/// <summary> Gets the view repository name of the first applet</summary>
		/// siebhelp topic: GetRepositoryNameByIndex:Screen
		public string GetRepositoryNameByIndex(string ClassName, int Index)
		{   
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebScreen::GetRepositoryNameByIndex testObj is null. returning");
				return null; 
			}
			
			// Index goes as an int alongside the class name, so the argument array is object[]
			// rather than string[].
			object result = Submit(wrapper.ODS, "GetRepositoryNameByIndex", new object [] {ClassName, Index});
			
			if (result == null)
				return null;
			
			return (string)result;
		}

		/// <summary> Gets the repository name of the first applet</summary>
		/// siebhelp topic: GetRepositoryName:Screen
		public string GetRepositoryName(string ClassName, string UIName)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebScreen::GetRepositoryName testObj is null. returning");
				return null; 
			}
			
			object result = Submit(wrapper.ODS, "GetRepositoryName", new string [] {ClassName, UIName});
			
			if (result == null)
				return null;
			
			return (string)result;
		}		
	
		protected override object[] GetPropertyNames() { return m_properties; }
	}
}
