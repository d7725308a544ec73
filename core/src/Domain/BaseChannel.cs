namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The script's own channel: work sent to it runs at once on the calling thread. It is the
	/// current channel everywhere but inside work sent to an application's thread channel.
	/// </summary>
	public class BaseChannel : IChannel
	{
		public object Send(ChannelRunnable runnable)
		{
			return runnable.Send();
		}

		public bool IsCurrentChannel()
		{
			return !ThreadChannel.IsSending();
		}

		public bool IsValidChannel()
		{
			return true;
		}
	}
}
