namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The script's own channel: work sent to it runs at once on the calling thread.
	/// </summary>
	public class BaseChannel : IChannel
	{
		public object Run(ChannelRunnable runnable)
		{
			return runnable.Send();
		}
	}
}
