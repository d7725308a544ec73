using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The channel of an application's GUI thread (threadId): work sent to it runs on the thread
	/// that owns the window (through the window's control when it is a .NET one). When that work throws
	/// ChannelSwitchException, the runnable it carries runs on the sender's thread; when that
	/// runnable throws ReturnToChannelException, the work is sent again.
	/// </summary>
	public class ThreadChannel : IChannel
	{
		private const int WM_NULL = 0;
		private const int SMTO_ABORTIFHUNG = 2;
		private const int PING_TIMEOUT = 5000;

		[ThreadStatic]
		private static ThreadChannel sending;

		private IntPtr hwnd;
		private int threadId;

		public ThreadChannel(IntPtr hwnd, int threadId)
		{
			this.hwnd = hwnd;
			this.threadId = threadId;
		}

		/// <summary>
		/// Whether the calling thread runs work sent to a thread channel.
		/// </summary>
		public static bool IsSending()
		{
			return sending != null;
		}

		/// <summary>
		/// Whether the thread of the window answers its messages.
		/// </summary>
		public static bool Ping(IntPtr hwnd)
		{
			IntPtr result;
			return Win32Layer.SendMessageTimeout(hwnd, WM_NULL, IntPtr.Zero, IntPtr.Zero, SMTO_ABORTIFHUNG, PING_TIMEOUT, out result) != IntPtr.Zero;
		}

		public object Send(ChannelRunnable runnable)
		{
			while (true)
			{
				ChannelRunnable switched;
				try
				{
					return SendToThread(runnable);
				}
				catch (ChannelSwitchException e)
				{
					switched = e.GetRunnable();
				}
				try
				{
					return switched.Send();
				}
				catch (ReturnToChannelException)
				{
				}
			}
		}

		public bool IsCurrentChannel()
		{
			return sending == this;
		}

		public bool IsValidChannel()
		{
			Control control = Control.FromHandle(hwnd);
			return control != null ? !control.IsDisposed : Ping(hwnd);
		}

		/// <summary>
		/// Runs the work on the window's thread; what it throws is thrown here as it is (Mono's
		/// Control.Invoke wraps it in a TargetInvocationException).
		/// </summary>
		private object SendToThread(ChannelRunnable runnable)
		{
			Control control = Control.FromHandle(hwnd);
			if (control == null || !control.InvokeRequired)
				return Run(runnable);
			try
			{
				return control.Invoke(new Func<ChannelRunnable, object>(Run), runnable);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private object Run(ChannelRunnable runnable)
		{
			ThreadChannel outer = sending;
			sending = this;
			try
			{
				return runnable.Send();
			}
			finally
			{
				sending = outer;
			}
		}
	}
}
