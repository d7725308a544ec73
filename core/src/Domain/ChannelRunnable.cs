namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// A unit of work sent to a channel; the channel calls Send() on its own thread.
	/// </summary>
	public abstract class ChannelRunnable
	{
		public abstract object Send();
	}
}
