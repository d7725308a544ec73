/*
 * Asks the list box to bring one item into view on the base channel, for ListBoxProxy when that
 * item lies outside the client area. If the base channel is current, a MakeItemVisibleAction is
 * sent on it; otherwise a ChannelSwitchException carrying the same action is thrown. The action's
 * Send posts the item index to the window, waits, and then leaves by throwing
 * ReturnToChannelException.
 */
using System;
using System.Threading;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Summary description for GuiListBoxActions.
	/// </summary>
	public class ListBoxChannelActions
	{
		// Channel stuff

		private static BaseChannel baseChannel = TestContext.GetBaseChannel();
		private static Screen screen = new Screen();
		
		public static void MakeItemVisible(IntPtr hWnd, int iItem)
		{
			if (baseChannel.IsCurrentChannel())
			{
				baseChannel.Send(new MakeItemVisibleAction(hWnd, iItem));
			}
			else
			{
				throw new ChannelSwitchException(new MakeItemVisibleAction(hWnd, iItem));
			}
		}

		// Channel stuff
	
		internal class MakeItemVisibleAction : ChannelRunnable
		{
			private IntPtr hWnd;
			private int iItem;

			public MakeItemVisibleAction(IntPtr hWnd, int iItem)
			{
				this.hWnd = hWnd;
				this.iItem = iItem;
			}

			public override System.Object Send()
			{
				Win32Layer.SendMessage(hWnd, 0x197, iItem, 0);
				// Wait for dbl-click time
				int dblTime = System.Windows.Forms.SystemInformation.DoubleClickTime;
				// Sleeping one double-click interval plus 100 ms keeps a click that follows right
				// after from joining an earlier click into a double click.
				System.Threading.Thread.Sleep(dblTime + 100);
				throw new ReturnToChannelException();
			}
		}
	}
}
