/*
 * Represents a Siebel text area as a "Text" control whose enabled state comes from its IsEnabled
 * property and that always counts as showing. Data-driven playback records a SetText call with a
 * datapool reference seeded with the current Text. SetText forwards the value through Submit to
 * the wrapper's ODS.
 */
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebTextAreaProxy : SiebelObjectProxy
	{
		public SiebTextAreaProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject) 
			{
				Log("SiebTextAreaProxy created:" + this.GetObjectClassName());
			}
			
		/// <summary>
		/// Single-row data method table returned by GetDataMethods; the same row appears in
		/// SiebTextProxy.
		/// </summary>
		protected static string[,] m_defaultTextDataMethods = {
			{ "Text",    "Text", "text", "Visible Text", "0"}
		};
		
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName",
															"IsEnabled", "IsRequired", "Text"};
		public override string GetTestObjectClassName() 
		{
			return SIEBTEXTAREAOBJECT_CLASSNAME;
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
			// The as-cast turns a missing or non-string Text into the empty string, used as the
			// datapool default.
			string pstrDefault = GetProperty("Text") as string;
			if ( pstrDefault == null)
				pstrDefault = "";
			// Example: current text "abc" gives a SetText call on this proxy whose argument is
			// DatapoolRef("abc").
			return MethodSpecification.ProxyMethod( this, "SetText", new object[] {MethodSpecification.DatapoolRef( pstrDefault)});
		}

		/// <summary>
		/// Forwards the text to the target through Submit; it is only logged when there is no
		/// wrapper.
		/// </summary>
		public void SetText(string Text) 
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			
			if( so == null)
			{
				Log("SiebTextArea::SetText testObj is null. returning");
				return;
			}
			
			// invoke target object
			Submit(so.ODS, "SetText",Text);			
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
