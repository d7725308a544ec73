/*
 * Exposes a WPF GridSplitter as a test proxy, with all behaviour inherited from ControlProxy; the
 * constructor only casts and stores the control.
 */
using System.Windows;
using Rational.Test.Ft.Domain;
using System.Windows.Controls;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModelAttribute(ThreadingModel.STA)]
	public class GridSplitterProxy : ControlProxy
	{

		private GridSplitter myGridSplitterObject;
		/// <summary>
		///  Constructor for GridSplitterProxy
		/// </summary>
		/// <param name="domain">Net Test Domain</param>
		/// <param name="channel">Channel</param>
		/// <param name="theTestObject">System.Windows.Controls.GridSplitter object</param>
		public GridSplitterProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject )
			: base( domain, channel, theTestObject )
		{
			// The cast throws InvalidCastException for any object that is not a GridSplitter.
			myGridSplitterObject = ( GridSplitter ) theTestObject;
		}
	}
}
