using System.Collections;
using System.Windows.Documents;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows;
using System.Windows.Media;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy for attaching to the System.Windows.Documents.Hyperlink object.
	/// </summary>
	[ThreadingModel( ThreadingModel.STA )]
	public class HyperlinkProxy : SpanProxy
	{
		/// <summary>
		/// Set a field to track the state before the mouse down event on the Hyperlink
		/// </summary>
		protected ScriptCommandFlags preDownState;
		/// <summary>
		/// save the args that are used when creating the process mouse event method
		/// </summary>
		protected ArrayList clickArgs;		

		/// <summary>
		/// HyperlinkProxy constructor
		/// </summary>
		public HyperlinkProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject )
		{
		}

		/// <summary>
		/// Returns the role for the object.
		/// </summary>
		/// <returns>Link</returns>
		public override string GetRole()
		{
			// Role reported to the tool, so hyperlinks are scripted as links.
			return "Link";
		}
		
		/// <summary>
		/// This proxy object should be mapped because it can take clicks
		/// </summary>
		/// <returns>True</returns>
		public override bool ShouldBeMapped()
		{
			return true;
		}

		/// <summary>
		/// This method is not implemented and has no meaning for the hyperlink
		/// object.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public virtual object GetChildAtPoint( DPoint pt )
		{
			return null;
		}

		/// <summary>
		/// Calculate the arguments that need to be used in the process mouse
		/// event method.  Save them in the object so they can be used after 
		/// everything has been characterized.
		/// </summary>
		/// <param name="point"></param>
		/// <returns>Arguments that are going to be used when the action is considered
		/// complete.</returns>
		protected ArrayList GetActionArgs( System.Drawing.Point point )
		{
			// Nothing needs to be added to this method meaning that the hyperlink proxy
			// will not pass arguments when characterizing the down mouse click
			return new ArrayList();
		}

		/// <summary>
		/// Process the mouse event for the current object.  In general an action
		/// consists of multiple mouse events.  An action is a complete state change
		/// on the control.  An event is a change between two states.  The event is
		/// what the proxy objects get to handle.  Besides the states provided by this
		/// object, there are intermediate states that are controlled by the 
		/// AbstractTestDomain class.  Each proxy object needs to call its parent class
		/// first to ensure that the correct states are being handled.
		/// </summary>
		/// <param name="action"></param>
		public override void ProcessMouseEvent( IMouseActionInfo action )
		{
			if( FtDebug.DEBUG )
			{
				debug.Verbose( "Process Mouse Event: event=" + action.GetEventState() );
			}

			// State 1 records the click on mouse down. State 2 is consumed with nothing recorded,
			// and other states are ignored.
			switch( action.GetEventState() )
			{
				case 1:
					this.ProcessPreDownMouseEvent( action );
					break;
				case 2:
					break;
			}
		}

		/// <summary>
		/// Return the flags associated with the mouse event command that will occur in an action.
		/// By default, OR the members of the IMouseActionInfo state to determine the 
		/// ScriptCommandFlags for a method.
		/// </summary>
		/// <returns></returns>
		public override ScriptCommandFlags GetScriptCommandFlags()
		{
			// No flags are set, so recorded clicks carry no command flags.
			return new ScriptCommandFlags( 0L );
		}

		protected virtual ArrayList SetDownPointArgs()
		{
			ArrayList downArgs = null;

			int clickArgsCount = 0;
			if( this.clickArgs != null )
			{
				clickArgsCount = this.clickArgs.Count;
			}

			// Copies clickArgs so that adding modifiers later never changes the saved list. A null
			// clickArgs gives an empty list.
			downArgs = new ArrayList( clickArgsCount );
			for( int i = 0; i < clickArgsCount; i++ )
			{
				downArgs.Add( this.clickArgs[ i ] );
			}
			return downArgs;
		}

		/// <summary>
		/// This is used to set the args when the event state is PostDown.  This was encapsulated
		/// into its own method to allow it to be easily overridden by someone else if need
		/// be.
		/// </summary>
		/// <param name="modifiers">Int put into another ScriptMouseModifiers object</param>
		/// <returns></returns>
		protected ArrayList SetClickArgs( int modifiers )
		{
			ArrayList args = SetDownPointArgs();

			// Modifier values 0 and 1 add no MouseModifiers argument. Any other value is inserted
			// as the first argument of the click.
			if( modifiers != 0 && modifiers != 1 )
			{
				args.Insert( 0, new Rational.Test.Ft.Script.MouseModifiers( modifiers ) );
			}

			return args;
		}

		/// <summary>
		/// This is used to set the method specification when the event state is PostDown.  This was encapsulated
		/// into its own method to allow it to be easily overridden by someone else if need
		/// be.
		/// </summary>
		/// <param name="action">The IActionInfo object</param>
		/// <param name="method">The string name of the method</param>
		/// <param name="args">The args to the method</param>
		/// <param name="flags">The ScriptCommandFlags</param>
		/// <returns></returns>
		protected virtual void SetMethodSpecification( IMouseActionInfo action, string method, ArrayList args, ScriptCommandFlags flags )
		{
			int numArgs = 0;
			if( args != null )
			{
				numArgs = args.Count;
			}
			// Copies the list to an array because ProxyMethod takes object[]. A null list gives a
			// zero-length array.
			object[] notIL = new object[ numArgs ];
			for( int i = 0; i < numArgs; i++ )
			{
				notIL[ i ] = args[ i ];
			}
			action.SetActionMethodSpecification( MethodSpecification.ProxyMethod( this, method, notIL, flags ) );
		}

		/// <summary>
		/// Process the pre down state of the mouse events.  This is the state
		/// where the mouse event happens but before the HyperLink object adjusts
		/// its state.  Will always have to override this method for the Proxy
		/// objects and provide your own implementation.
		/// </summary>
		/// <param name="action"></param>
		protected virtual void ProcessPreDownMouseEvent( IMouseActionInfo action )
		{
			// The down point comes from the first event and the modifiers from the last, which is
			// taken as the mouse up. Assumes at least one event.
			IMouseEventInfo leftMouseDownInfo = action.GetEventInfo( 0 );
			int upIndex = action.GetEventCount() - 1;
			IMouseEventInfo leftMouseUpInfo = action.GetEventInfo( upIndex );

			System.Drawing.Point clckdPoint = new System.Drawing.Point( leftMouseDownInfo.GetX(), leftMouseDownInfo.GetY() );

			// This order is required: clickArgs must be saved before SetClickArgs reads it through
			// SetDownPointArgs.
			this.clickArgs = GetActionArgs( clckdPoint );

			this.preDownState = this.GetScriptCommandFlags();

			SetMethodSpecification( action, "click", SetClickArgs( leftMouseUpInfo.GetModifiers() ), this.preDownState );
		}
	}
}
