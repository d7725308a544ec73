using System.Windows.Controls;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows;
using System.Windows.Automation.Peers;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy for attaching to the System.Windows.Controls.GridViewColumnHeader object.
	/// </summary>
	[ThreadingModel( ThreadingModel.STA )]
	public class GridViewColumnHeaderProxy : ButtonBaseProxy
	{
		public GridViewColumnHeaderProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject )
		{
		}

		/// <summary>
		/// Column headers are never mapped, so clicks on them are recorded against a mapped
		/// ancestor instead.
		/// </summary>
		public override bool ShouldBeMapped()
		{
			return false;
		}

		/// <summary>
		/// Process the mouse event for a control that should not be mapped.  This will only ever be called in cases
		/// where the control was considered unmappable in the middle of a mouse press or drag event.  It normally wouldn't
		/// be called under normal playback situations, since the control would not be mapped at this point.  This behavior
		/// exists for all FT proxys, not only the WPF proxys.
		/// </summary>
		/// <param name="action">IMouseActionInfo object</param>
		public override void ProcessMouseEvent( IMouseActionInfo action )
		{
			// Walks up from the header to the nearest Visual ancestor whose proxy is mapped.
			// Non-visual ancestors are skipped but still climbed through.
			DependencyObject parentElem = WpfUtil.GetParent( (DependencyObject)this.theTestObject );

			// find the parent that will respond to the same event
			ProxyTestObject oParentProxy = null;
			while( parentElem != null )
			{
				if( parentElem is System.Windows.Media.Visual )
				{
					oParentProxy = this.domain.GetProxy( parentElem, this.channel );

					if( oParentProxy.ShouldBeMapped() )
					{
						break;
					}
				}

				parentElem = WpfUtil.GetParent( parentElem );
			}
			
			// If no ancestor is mapped, oParentProxy holds the last Visual proxy tried (or null),
			// so the event may still go to an unmapped proxy or be dropped.
			if( oParentProxy != null )
			{
				// record the test case against parent object
				oParentProxy.ProcessMouseEvent( action );
			}
		}


	}
}
