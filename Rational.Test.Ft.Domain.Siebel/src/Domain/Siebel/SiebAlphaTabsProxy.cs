/*
 * Drives a Siebel page-tab control: it reports the "PageTab" role, reads its enabled state from
 * the "IsEnabled" property and always reports itself as showing. A script "Click" is mapped to
 * PerformAction, which submits a click to the wrapped object and then syncs the top-level
 * application.
 */
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Siebel
{
	public partial class SiebAlphaTabsProxy : SiebelObjectProxy
	{
		public SiebAlphaTabsProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
			: base( domain, channel, theObject )
		{
			Log("SiebAlphaTabsProxy created:"+ GetObjectClassName());
		}

        public override string GetTestObjectClassName()
		{
			return SIEBALPHATABSOBJECT_CLASSNAME;
		}

        public override string GetRole()
		{
			return "PageTab";
		}

		/// <summary>
		/// Names returned by GetPropertyNames.
		/// </summary>
		private static  object[] m_properties = {
			"ClassName",
			"RepositoryName",
			"UIName",
			"IsEnabled"
		};

        public override bool IsEnabled()
        {
            return (bool)GetProperty("IsEnabled");
        }

        public override bool IsShowing()
		{
			return true;
		}

        protected override MethodSpecification GetMethodSpecification(string method, object[] args, ScriptCommandFlags flags)
        {
            // Renaming before the base lookup makes a "Click" request resolve to PerformAction
            // below.
            if (method == "Click")
                method = "PerformAction";
            return base.GetMethodSpecification(method, args, flags);
        }

		public void PerformAction()
		{
			SiebelWrapperObject siebWObj = theTestObject as SiebelWrapperObject;
			// If the object is not a SiebelWrapperObject, nothing is submitted, synced or
			// unfocused.
			if(siebWObj == null)
			{
				Log("SiebTaskLink::Click testObj is null. returning");
				return;
			}
			base.Submit(siebWObj.ODS, "Click", null);

			// Sync runs only when the top parent is an application proxy; focus is cleared either
			// way.
			SiebApplicationProxy app = GetTopParent() as SiebApplicationProxy;
			if(app!=null)
				app.Sync();
			ClearFocus();
		}

        protected override object[] GetPropertyNames()
		{
			return m_properties;
		}

	}
}
