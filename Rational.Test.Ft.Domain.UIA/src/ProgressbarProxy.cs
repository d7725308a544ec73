/*
 * Presents a UI Automation progress bar under the "ProgressBar" role and marks it as always
 * mapped; its range values and test data come from RangeBaseProxy.
 */
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.UIA
{
	public class ProgressbarProxy : RangeBaseProxy
	{		
		public ProgressbarProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
			this.myTestObject = (AutomationElement)theTestObject;
		}

		public override string GetRole()
		{
			return "ProgressBar";
		}
		
		public override bool ShouldBeMapped()
		{
			return true;
		}
	}
}
