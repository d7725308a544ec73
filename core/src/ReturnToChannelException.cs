namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown by work that a channel switch moved to the script's channel, once it is done, to
	/// have the call that switched sent to its channel again.
	/// </summary>
	public class ReturnToChannelException : RationalTestException
	{
		public ReturnToChannelException() : base("return to channel")
		{
		}
	}
}
