using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The channel of an application's GUI thread (threadId): work sent to it runs on the thread
	/// that owns the window (through the window's control when it is a .NET one). When that work throws
	/// ChannelSwitchException, the runnable it carries runs on the sender's thread.
	/// </summary>
	public class ThreadChannel : IChannel
	{
		private IntPtr hwnd;
		private int threadId;

		public ThreadChannel(IntPtr hwnd, int threadId)
		{
			this.hwnd = hwnd;
			this.threadId = threadId;
		}

		public object Run(ChannelRunnable runnable)
		{
			try
			{
				return Send(runnable);
			}
			catch (ChannelSwitchException e)
			{
				return e.GetRunnable().Send();
			}
		}

		/// <summary>
		/// Runs the work on the window's thread; what it throws is thrown here as it is (Mono's
		/// Control.Invoke wraps it in a TargetInvocationException).
		/// </summary>
		private object Send(ChannelRunnable runnable)
		{
			Control control = Control.FromHandle(hwnd);
			if (control == null || !control.InvokeRequired)
				return runnable.Send();
			try
			{
				return control.Invoke(new Func<object>(runnable.Send));
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
