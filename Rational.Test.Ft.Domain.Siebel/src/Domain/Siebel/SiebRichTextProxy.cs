/*
 * Proxies a rich-text control as an always-enabled-by-property, always-showing Text role.
 * Verification reads the listed properties and the single Text data method. Recording turns the
 * current Text into a SetText call seeded with that value from the datapool. Playback submits
 * SetText through the wrapper's ODS handle.
 */
using System;

using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Summary description for SiebRichTextProxy.
	/// </summary>
	public class SiebRichTextProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Property names offered for property verification; GetPropertyNames hands out this shared
		/// static array itself.
		/// </summary>
		static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName", "IsEnabled", "IsRequired", "Text"};
		
		/// <summary>
		/// Single data method reading the Text property as visible text.
		/// </summary>
		protected static string[,] m_defaultTextDataMethods = 
			{ 
				{ "Text", "Text", "text", "Visible Text", "0" },
			};
		
		public SiebRichTextProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject)
		{
			Log ("SiebRichTextProxy created:" + GetObjectClassName ());
		}

		public override string GetTestObjectClassName ()	{ return SIEBRICHTEXTOBJECT_CLASSNAME; }
		public override string GetRole ()					{ return "Text"; }
		/// <summary>
		/// A null or non-boolean IsEnabled reply throws on the unboxing cast instead of falling
		/// back to a default.
		/// </summary>
		public override bool IsEnabled ()					{ return (bool)GetProperty ("IsEnabled"); }	
		public override bool IsShowing ()					{ return true; }

		public override MethodSpecification GetDataDrivableCommand () {
			string text;
			text = GetProperty ("Text") as System.String;
			// A null Text property is recorded as an empty datapool value rather than null.
			if (text == null) 
				text = ""; //empty
			return MethodSpecification.ProxyMethod (this, "SetText", new object[] {MethodSpecification.DatapoolRef (text)});
		}

		public void SetText(string Text)
		{   
			// With no wrapper the call only logs and returns, so the text is left unchanged
			// without an error.
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebRichText::SetText testObj is null. returning");
				return; 
			}
			
			Submit(wrapper.ODS, "SetText", new string[] {Text});
		}

		protected override object[] GetPropertyNames()	{ return m_properties; }
		protected override string[,] GetDataMethods()	{ return m_defaultTextDataMethods; }
		
	}
}
