/*
 * Window close, minimize, maximize and restore requests are wrapped as runnables and sent on the
 * base channel when it is current; otherwise the same runnable is thrown inside a
 * ChannelSwitchException rather than run. Each runnable holds the top-level proxy, an optional
 * title-bar button proxy and whether the window was minimized when asked, and its Send acts
 * through the top proxy's IWinControl.
 */
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;

#nullable enable

namespace Rational.Test.Ft.Domain.Pdf;

public class CaptionWindowChannelActions
{
	/// <summary>
	/// Fetched once when the type is first used, so every request goes through this same channel
	/// object.
	/// </summary>
	private static BaseChannel baseChannel = TestContext.GetBaseChannel();
	private static Screen screen = new Screen();
	/// <summary>
	/// The close argument may be null, for example when no title bar was found; Closer then closes
	/// through the window control.
	/// </summary>
	public static void Close(ProxyTestObject topProxy, ProxyTestObject? close, bool isMinimized)
	{
		if (baseChannel.IsCurrentChannel())
		{
			baseChannel.Send(new Closer(topProxy, close, isMinimized));
		}
		else
		{
			// On a non-current channel nothing runs here; the runnable travels out with the
			// exception.
			throw new ChannelSwitchException(new Closer(topProxy, close, isMinimized));
		}
	}

	public static void Minimize(ProxyTestObject topProxy, ProxyTestObject? minimize, bool isMinimized)
	{
		if (baseChannel.IsCurrentChannel())
		{
			baseChannel.Send(new Minimizer(topProxy, minimize, isMinimized));
		}
		else
		{
			throw new ChannelSwitchException(new Minimizer(topProxy, minimize, isMinimized));
		}
	}

	public static void Maximize(ProxyTestObject topProxy, ProxyTestObject? maxmize, bool isMinimized)
	{
		if (baseChannel.IsCurrentChannel())
		{
			baseChannel.Send(new Maximizer(topProxy, maxmize, isMinimized));
		}
		else
		{
			throw new ChannelSwitchException(new Maximizer(topProxy, maxmize, isMinimized));
		}
	}

	public static void Restore(ProxyTestObject topProxy, ProxyTestObject? restore, bool isMinimized)
	{
		if (baseChannel.IsCurrentChannel())
		{
			baseChannel.Send(new Restorer(topProxy, restore, isMinimized));
		}
		else
		{
			throw new ChannelSwitchException(new Restorer(topProxy, restore, isMinimized));
		}
	}

	private class Closer : ChannelRunnable
	{
		private ProxyTestObject topProxy;
		private ProxyTestObject? proxy;
		private bool isMinimized;

		public Closer(ProxyTestObject topProxy, ProxyTestObject? proxy, bool isMinimized)
		{
			this.topProxy = topProxy;
			this.proxy = proxy;
			this.isMinimized = isMinimized;
		}

		public override object? Send()
		{
			// The button is clicked only for a GuiProxy on a window that is not minimized; if the
			// click throws UnableToPerformActionException, the window control is closed instead.
			if (proxy is not null && proxy is GuiProxy && !isMinimized)
			{
				try
				{
					((GuiProxy)proxy).Click();
				}
				catch (UnableToPerformActionException)
				{
					// the test object was not available for interrogation then close the window
					((IWinControl)((RegisteredObject)topProxy).GetObject()).Close();
				}
			}
			else
			{
				((IWinControl)((RegisteredObject)topProxy).GetObject()).Close();
			}

			return null;
		}
	}

	private class Minimizer : ChannelRunnable
	{
		private ProxyTestObject topProxy;
		private ProxyTestObject? proxy;
		private bool isMinimized;

		public Minimizer(ProxyTestObject topProxy, ProxyTestObject? proxy, bool isMinimized)
		{
			this.topProxy = topProxy;
			this.proxy = proxy;
			this.isMinimized = isMinimized;
		}

		public override object? Send()
		{
			// The button proxy is stored but not used here, and an already minimized window is
			// left untouched.
			if (!isMinimized)
			{
				((IWinControl)((RegisteredObject)topProxy).GetObject()).Minimize();
			}

			return null;
		}
	}

	private class Maximizer : ChannelRunnable
	{
		private ProxyTestObject topProxy;
		private ProxyTestObject? proxy;
		private bool isMinimized;

		public Maximizer(ProxyTestObject topProxy, ProxyTestObject? proxy, bool isMinimized)
		{
			this.topProxy = topProxy;
			this.proxy = proxy;
			this.isMinimized = isMinimized;
		}

		public override object? Send()
		{
			// A minimized window is restored first, then maximized, so Maximize always runs.
			if (isMinimized)
			{
				((IWinControl)((RegisteredObject)topProxy).GetObject()).Restore();
			}

			((IWinControl)((RegisteredObject)topProxy).GetObject()).Maximize();

			return null;
		}
	}

	private class Restorer : ChannelRunnable
	{
		private ProxyTestObject topProxy;
		private ProxyTestObject? proxy;
		private bool isMinimized;

		public Restorer(ProxyTestObject topProxy, ProxyTestObject? proxy, bool isMinimized)
		{
			this.topProxy = topProxy;
			this.proxy = proxy;
			this.isMinimized = isMinimized;
		}

		/// <summary>
		/// Restore is called whatever isMinimized holds.
		/// </summary>
		public override object? Send()
		{
			((IWinControl)((RegisteredObject)topProxy).GetObject()).Restore();

			return null;
		}
	}
}
