namespace Rational.Test.Ft.Util
{
	/// <summary>
	/// The levels of the debug log.
	/// </summary>
	public class DebugTrace
	{
		public enum MessageLevel
		{
			CRITICAL
		}
	}
}
