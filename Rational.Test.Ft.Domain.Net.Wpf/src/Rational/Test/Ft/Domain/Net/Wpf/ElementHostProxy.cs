using System;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Forms.Integration;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;


namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class ElementHostProxy : Rational.Test.Ft.Domain.Net.ControlProxy
	{
		/// <summary> 
		///  Constructor.
		/// </summary>
		/// <param name="domain"> The TestDomain to which this proxy belongs to.</param>
		/// <param name="channel"> The channel which the TestDomain used to 
		/// create this proxy, the returned data will be sent by this channel</param>
		/// <param name="theTestObject"> The object which this proxy stands for.</param>
		 public ElementHostProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base (domain, channel, theTestObject)
		 {}

		 /// <summary>
		 /// Returns the Element (child) at the specified point
		 /// </summary>
		 public override object GetChildAtPoint(Point pt) 
		 {
			 ProxyTestObject proxy = null;
			ElementHost eh = (ElementHost) theTestObject;
			// The hosted WPF element is the only child, so any point inside the host maps to it;
			// with no child this returns null.
			if (eh.Child != null) 
			{
				proxy = domain.GetProxy(eh.Child, channel);
			}
			return proxy;
		 }


		 /// <summary>
		 /// Returns the object's immediate children.  This goes across
		 /// domain boundaries: The ElementHostProxy class provides the elements
		 /// they host as its children.
		 /// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] children = null;
			ElementHost eh = (ElementHost) theTestObject;
			// Crosses from the Windows Forms domain into WPF: the single hosted element becomes
			// this control's only child. Null when nothing is hosted.
			if (eh.Child != null) 
			{
				children = new ProxyTestObject[1];
				children[0] = domain.GetProxy(eh.Child, channel);
			}
			return children;
		}

		}
}
