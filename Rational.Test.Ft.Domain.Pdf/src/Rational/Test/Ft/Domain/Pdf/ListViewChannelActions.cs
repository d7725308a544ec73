/*
 * Scrolls a list view control so that a given item becomes visible, doing the work only on the
 * current channel. When another channel is current, MakeItemVisible throws ChannelSwitchException
 * carrying a MakeItemVisibleActor, whose Send performs the same action and then throws
 * ReturnToChannelException.
 */
using System;
using System.Windows.Forms;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Screen = Rational.Test.Ft.Sys.Graphical.Screen;

namespace Rational.Test.Ft.Domain.Pdf
{
  public class ListViewChannelActions
  {
    private static BaseChannel baseChannel = TestContext.GetBaseChannel();

    private static Screen      screen      = new Screen();
    private static FtDebug     debug       = new FtDebug("channel");

    #region MakeItemVisible

    public static void MakeItemVisible(IntPtr hWnd, int iItem) 
    {
      if(baseChannel.IsCurrentChannel())
        MakeItemVisibleAction(hWnd, iItem);
      else
        throw new ChannelSwitchException(new MakeItemVisibleActor(hWnd, iItem));
    }

    internal class MakeItemVisibleActor : ChannelRunnable
    {
      private IntPtr hWnd;
      private int iItem;

      public MakeItemVisibleActor(IntPtr hWnd, int iItem) 
      {
        this.hWnd = hWnd;
        this.iItem = iItem;
      }    

      public override object Send() 
      {
        MakeItemVisibleAction(hWnd, iItem);
        // Send never returns a value; completion is signalled only by this exception.
        throw new ReturnToChannelException(); 
      }
    }

    private static void MakeItemVisibleAction(IntPtr hWnd, int iItem)
    {
      // LVM_ENSUREVISIBLE is tried with lParam 0 (item fully visible) and then 1 (partial
      // visibility accepted); only when both return zero does the action fail.
      if (Win32Layer.SendMessage (hWnd, 
                                  Win32Layer.LVM_ENSUREVISIBLE, 
                                  iItem, 0) == 0 && 
          Win32Layer.SendMessage (hWnd, 
                                  Win32Layer.LVM_ENSUREVISIBLE, 
                                  iItem, 1) == 0)
        throw new UnableToPerformActionException();

     // Need to sleep for a little to allow it to process the event
     int sleepTime = SystemInformation.DoubleClickTime + 100;
     // For example, a 500 ms double-click time gives a 600 ms pause.
     System.Threading.Thread.Sleep(sleepTime);
    }

    #endregion

  }
}
