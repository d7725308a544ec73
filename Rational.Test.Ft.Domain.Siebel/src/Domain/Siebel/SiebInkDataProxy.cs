/*
 * Presents a Siebel object as a test object with the role "Link" that always reports itself as
 * showing. Its enabled state and its readable property names come from the fixed list below.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebInkDataProxy : SiebelObjectProxy
	{
		/// <summary>
		/// GetPropertyNames returns this list, and IsEnabled reads its "IsEnabled" entry through
		/// GetProperty.
		/// </summary>
		private static object[] m_properties = {"ClassName", "RepositoryName", "UIName", "IsEnabled"};

		public SiebInkDataProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base (domain, channel, theObject)
		{
			Log("SiebInkDataProxy created:" + GetObjectClassName());
            	}

            	public override string GetTestObjectClassName()
            	{
                	return SIEBINKDATAOBJECT_CLASSNAME;
            	}

		// required API
		public override string GetRole()
		{
			return "Link";
		}

		public override bool IsEnabled()
		{
			// The unboxing cast throws if GetProperty returns null or any value that is not a
			// boolean.
			return (bool)GetProperty("IsEnabled");
		}

		public override bool IsShowing()
		{
			return true;
		}

        protected override object[] GetPropertyNames()
        {
            return m_properties;
        }
	}
}
