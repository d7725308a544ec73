using System.Collections;
using System.Windows.Forms;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys.Graphical;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a WinForms form: its controls, and the parts of its frame (caption, buttons,
	/// scroll bars) that Windows tells by hit-testing a point. The form is the top window of what
	/// it shows (WPF content in an ElementHost too), activated and restored on the form.
	/// </summary>
	public class FormProxy : ControlWithSubobjectsProxy, ITopWindow, IFrame
	{
		public FormProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// The form's controls, and its main menu (a component, not a control) when it has one.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			if (((Form)theTestObject).Menu == null)
				return base.GetChildren();
			ArrayList children = new ArrayList(base.GetChildren());
			children.Add(domain.GetProxy(((Form)theTestObject).Menu, channel));
			return (ProxyTestObject[])children.ToArray(typeof(ProxyTestObject));
		}

		public void Activate()
		{
			((Form)theTestObject).Activate();
		}

		public bool IsIconified()
		{
			return ((Form)theTestObject).WindowState == FormWindowState.Minimized;
		}

		public void Restore()
		{
			((Form)theTestObject).WindowState = FormWindowState.Normal;
		}

		/// <summary>
		/// The part of the form's window under a screen point.
		/// </summary>
		protected virtual Win32Layer.NonClientObject GetNonClientObject(Point point)
		{
			return Win32Layer.GetNonClientObject(((Form)theTestObject).Handle, point);
		}

		/// <summary>
		/// Whether a screen point lies on one of the form's own scroll bars.
		/// </summary>
		protected virtual bool IsPointWithinScrollBar(Point point)
		{
			Win32Layer.NonClientObject part = GetNonClientObject(point);
			return part == Win32Layer.NonClientObject.HTHSCROLL || part == Win32Layer.NonClientObject.HTVSCROLL;
		}
	}
}
