/*
 * Wraps a WPF Calendar for testing. The constructor only casts the wrapped object; all behaviour
 * comes from ControlProxy, since this class adds no overrides.
 */
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

using System.Windows;
using System.Media;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Automation;
using System.Windows.Media.Animation;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	internal class CalenderProxy : ControlProxy
	{
		/// <summary>
		/// The wrapped Calendar; the constructor's cast throws when the object is not a Calendar.
		/// </summary>
		private Calendar myTestObject;

		public CalenderProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			this.myTestObject = (Calendar) theTestObject; 
		}
	}
} // End of namespace Rational.Test.Ft.Domain.Net.Wpf
