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
	/// Summary description for SiebTaskLinkProxy.
	/// </summary>
	public class SiebTaskLinkProxy : SiebelObjectProxy
	{
		//
		// Test Data Descriptions
		//
		protected readonly string
			TESTDATA_TEXT_DESCRIPTION = Message.Fmt("siebel.tasklink.datavp_text");

		// Static Fields
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName"};
		
		public SiebTaskLinkProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
			: base(domain, channel, theObject) 
		{
			Log ("SiebTaskLinkProxy created:" + GetObjectClassName ());
		}

		public override string GetTestObjectClassName ()	{ return SIEBTASKLINKOBJECT_CLASSNAME; }		
		public override string GetRole ()					{ return "Link"; }
		public override bool IsEnabled ()					{ return true; }
		public override bool IsShowing ()					{ return true; }

		/// <summary>
		/// Returns the event specification for the method and args requested.
		/// </summary>
		/// <param name="method"></param>
		/// <param name="args"></param>
		/// <param name="flags"></param>
		/// <returns></returns>
		protected override MethodSpecification GetMethodSpecification(string method, object[] args, ScriptCommandFlags flags)
		{
			// Recorded clicks are rewritten to PerformAction so playback goes through the sync and
			// focus handling below.
			if (method == "Click")
				method = "PerformAction";

			return base.GetMethodSpecification (method, args, flags);
		}

		public void PerformAction()
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebTaskLink::Click testObj is null. returning");
				return; 
			}

			// The control still receives "Click"; only the recorded script name differs.
			base.Submit(wrapper.ODS, "Click", null);
		
			// Sync the wait in case anything is busy.  This avoids gap errors.
			SiebApplicationProxy siebApp = GetTopParent() as SiebApplicationProxy;
			if (siebApp != null)
				siebApp.Sync ();

			// When onClick is performed Siebel puts mouse focus on the control - 
			// so there is always hyperlink tooltip displayed in FunctionalTester's coverage window
			ClearFocus ();
		}

		public override Hashtable GetTestDataTypes()
		{
			return new HashtableEx
				{
					{ TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION }
				};
		}

		public override ITestData GetTestData(string testDataType)
		{
			// Ignores the requested type and always returns the repository name as text.
			return new TestDataText (GetRepositoryName());
		}

		protected override object[] GetPropertyNames()	{ return m_properties; }
	}
}
