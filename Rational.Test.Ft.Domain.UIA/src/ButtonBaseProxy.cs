/*
 * A base for button proxies that passes construction to ContentControlProxy and records clicks
 * with an empty action-argument list.
 */
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain.UIA;

using System.Drawing;


namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// Summary description for ButtonBaseProxy.
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class ButtonBaseProxy : ContentControlProxy
	{
		public ButtonBaseProxy(UIATestDomainImplementation domain, object theTestObject)
			: base(domain, theTestObject)
		{
		}

		/// <summary>
		/// The click point is ignored, so recorded actions carry no coordinates or other arguments.
		/// </summary>
		protected override System.Collections.ArrayList GetActionArgs(System.Drawing.Point point)
		{
			return new System.Collections.ArrayList();
		}
	}
}
