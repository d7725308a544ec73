namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Thrown by a proxy running on the application's thread to have a unit of work run on the
	/// script's channel instead, where it can act on the application (emit input) and wait for it.
	/// </summary>
	public class ChannelSwitchException : RationalTestException
	{
		private ChannelRunnable runnable;

		public ChannelSwitchException(ChannelRunnable runnable) : base("channel switch")
		{
			this.runnable = runnable;
		}

		public ChannelRunnable GetRunnable()
		{
			return runnable;
		}
	}
}
