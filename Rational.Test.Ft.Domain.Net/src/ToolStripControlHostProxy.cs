/*
 * Wraps a ToolStripControlHost so recording and playback reach real controls: hit tests at a point
 * are asked of the strip that currently holds the item, and mouse events are handed to the proxy
 * of the hosted control.
 */
using System;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using System.Drawing;
using System.Windows.Forms;

namespace Rational.Test.Ft.Domain.Net
{
	[ThreadingModel( ThreadingModel.MultiThreaded )]
	public class ToolStripControlHostProxy : ToolStripItemProxy
	{
		#region member_variables

		/// <summary>
		/// Hides the base field with the same object typed as a host, so that Control is reachable.
		/// </summary>
		protected new ToolStripControlHost myTestObject;
		#endregion member_variables

		public ToolStripControlHostProxy( NetTestDomainImplementation domain, IChannel channel, 
			object theTestObject ) : base( domain, channel, theTestObject )
		{
			this.myTestObject = (ToolStripControlHost)theTestObject;
		}
		public override object GetChildAtPoint(Point pt)
		{
			Control child = this.myTestObject.GetCurrentParent().GetChildAtPoint( pt );
			ProxyTestObject childProxy = this.domain.GetProxy( child, this.channel );
			return childProxy;
		}
		public override void ProcessMouseEvent( IMouseActionInfo action )
		{
			// hand action to the hosted control
			if ( this.myTestObject.Control != null )
			{
				ProxyTestObject proxy = this.domain.GetProxy( this.myTestObject.Control, this.channel );
				proxy.ProcessMouseEvent( action );
			}
		}
	}
}
