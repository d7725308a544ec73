/*
 * Presents a WPF label to the test framework as a content control that reports the fixed role
 * "Label" and records clicks without any arguments; the rest of its behaviour is inherited from
 * ContentControlProxy.
 */
namespace Rational.Test.Ft.Domain.Net.Wpf
{
	using Rational.Test.Ft.Domain;
	using Rational.Test.Ft.Util;
	using System.Drawing;
	using System.Runtime.Remoting;
	using System.Windows;
	using System.Collections;
	using System.Windows.Controls;

	using Rational.Test.Ft.Value;
	using Rational.Test.Ft.Script;

	using Rational.Test.Ft.Vp;
	using Rational.Test.Ft.Vp.Impl;

	[Rational.Test.Ft.Domain.ThreadingModel(Rational.Test.Ft.Domain.ThreadingModel.STA)]
	public class LabelProxy : ContentControlProxy
	{
		
		public LabelProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject):base(domain,channel,theTestObject)
		{
		}

		public override string GetRole()
		{
			// Fixed role string, whatever the label's content.
			return "Label";
		}

		/// <summary>
		/// The click point is ignored, and a new empty list is built on every call.
		/// </summary>
		protected override ArrayList GetActionArgs(System.Drawing.Point point)
		{
			// A click on a label records no arguments, only the action.
			System.Collections.ArrayList actionArgs = new ArrayList();
			return actionArgs;
		}
	}
}
