using System;
using System.Windows;
using Rational.Test.Ft.Domain;
using System.Windows.Controls;
using Rational.Test.Ft.Script;
using System.Collections;

namespace Rational.Test.Ft.Domain.Net.Wpf
{

	/// <summary>
	/// Proxy for System.Windows.Controls.InkCanvas, reported with the Panel role and with its
	/// direct Children as test children.
	/// </summary>
	[ThreadingModelAttribute( ThreadingModel.STA )]
	public class InkCanvasProxy : FrameworkElementProxy
	{
		/// <summary>
		/// Constructor for InkCanvasProxy
		/// </summary>
		/// <param name="domain">Net Test Domain</param>
		/// <param name="channel">Channel</param>
		/// <param name="theTestObject">System.Windows.Controls.InkCanvas object</param>
		public InkCanvasProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject )	: base( domain, channel, theTestObject )
		{
		}

		/// <summary>
		/// Identifies the control as a Panel.
		/// </summary>
		/// <returns></returns>
		public override String GetRole()
		{
			return "Panel";
		}

		/// <summary>
		/// Return the children for the control.
		/// </summary>
		/// <returns></returns>
		public override ProxyTestObject[] GetChildren()
		{
			InkCanvas obj = ( InkCanvas ) theTestObject;
			ProxyTestObject[] retObj = null;

			ArrayList objList = new ArrayList();
			// Every child is proxied, not only visuals of one type, despite the local variable
			// name.
			for( int i = 0; i < obj.Children.Count; i++ )
			{
				UIElement imageObj = obj.Children[ i ];
				objList.Add( this.domain.GetProxy( imageObj, this.channel ) );
			}

			// An empty canvas returns null rather than an empty array, and does not fall back to
			// the base class.
			if( objList.Count > 0 )
			{
				retObj = new ProxyTestObject[ objList.Count ];
				objList.CopyTo( retObj );
			}

			return retObj;
		}
	}
}
