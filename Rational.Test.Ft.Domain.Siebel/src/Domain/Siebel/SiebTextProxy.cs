/*
 * Represents a Siebel text field as a "Text" control whose enabled state comes from its IsEnabled
 * property and that always counts as showing. Data-driven playback records SetText with the
 * current Text as the datapool default. SetText, OpenPopup and ProcessKey each send one named
 * command through Submit to the wrapper's ODS, and each skips the call with a log entry when the
 * test object is not a wrapper.
 */
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebTextProxy : SiebelObjectProxy
	{
		public SiebTextProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject) 
			{
				Log("SiebTextProxy created:" + this.GetObjectClassName());
			}
			
		/// <summary>
		/// Same single-row data method table as the text area proxy, returned by GetDataMethods.
		/// </summary>
		protected static string[,] m_defaultTextDataMethods = {
			{ "Text",    "Text", "text", "Visible Text", "0"}
		};
		
		/// <summary>
		/// Adds IsEncrypted and PopupType to the text area's property names.
		/// </summary>
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName",
															"IsEnabled", "IsRequired", "IsEncrypted", "Text", "PopupType"};
		public override string GetTestObjectClassName() 
		{
			return SIEBTEXTOBJECT_CLASSNAME;
		}
		
		public override string GetRole() 
		{
			return "Text";
		}

		public override bool IsEnabled() 
			{
					// Unboxing cast: throws unless the IsEnabled property value is a bool.
					return (bool)GetProperty("IsEnabled");
			}
			
		public override bool IsShowing() 
			{
				return true;
			}

		public override MethodSpecification GetDataDrivableCommand() 
		{
			// A missing or non-string Text becomes "", so the datapool reference always gets a
			// string default.
			string pstrDefault = GetProperty("Text") as string;
			if ( pstrDefault == null)
				pstrDefault = "";
			return MethodSpecification.ProxyMethod( this, "SetText", new object[] {MethodSpecification.DatapoolRef( pstrDefault)});
		}

		public void SetText(string Text) 
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			
			if( so == null)
			{
				Log("SiebText::SetText testObj is null. returning");
				return;
			}
			
			// invoke target object
			Submit(so.ODS, "SetText",Text);			
		}
		/// <summary>
		/// Sends "OpenPopup" through the base Submit with no further arguments.
		/// </summary>
		public void OpenPopup() 
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			
			if( so == null)
			{
				Log("SiebText::OpenPopup testObj is null. returning");
				return;
			}
			
			// invoke target object
			base.Submit(so.ODS, "OpenPopup",null);			
		}
		/// <summary>
		/// Forwards the key name unchanged to the target's "ProcessKey" command.
		/// </summary>
		public void ProcessKey(string KeyName) 
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			
			if( so == null)
			{
				Log("SiebText::SetText testObj is null. returning");
				return;
			}
			
			// invoke target object
			Submit(so.ODS, "ProcessKey",KeyName);			
		}
		protected override object[] GetPropertyNames() 
			{
				return m_properties;
			}

		protected override string[,] GetDataMethods() 
			{
				return m_defaultTextDataMethods;
			}
	}
}
