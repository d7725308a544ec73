namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Where a proxy's calls run: the thread that owns the object under test.
	/// </summary>
	public interface IChannel
	{
		/// <summary>
		/// Runs the unit of work on this channel and returns what its Send() returned.
		/// </summary>
		object Send(ChannelRunnable runnable);

		/// <summary>
		/// Whether the calling thread is this channel's own.
		/// </summary>
		bool IsCurrentChannel();

		/// <summary>
		/// Whether work can still be sent to this channel.
		/// </summary>
		bool IsValidChannel();
	}
}
