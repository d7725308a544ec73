/*
 * Presents a UI Automation image element under the "Image" role and marks it as always mapped by
 * the recorder.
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
	public class ImageProxy : AutomationElementProxy
	{		
		public ImageProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
			this.myTestObject = (AutomationElement)theTestObject;
		}

		public override string GetRole()
		{
			return "Image";
		}
		
		public override bool ShouldBeMapped()
		{
			return true;
		}
	}
}
