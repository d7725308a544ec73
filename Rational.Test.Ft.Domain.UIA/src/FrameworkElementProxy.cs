/*
 * Generic framework-element proxy that the recorder always maps and that adds no behaviour of its
 * own beyond logging the wrapped element's control type when it is built.
 */
using System.Runtime.CompilerServices;
using System.Security.Permissions;


using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;


namespace Rational.Test.Ft.Domain.UIA
{
	[ThreadingModel(ThreadingModel.Free)]
	public class FrameworkElementProxy : AutomationElementProxy
	{
		public FrameworkElementProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
        // Unlike most proxies this log line is not gated on FtDebug.DEBUG, so it runs on every
        // construction.
        debug.debug("Frameworkelement proxy:" + myTestObject.Current.ControlType.ProgrammaticName);

		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

	}

}
