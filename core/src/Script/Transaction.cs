namespace Rational.Test.Ft.Script
{
	public class Transaction
	{
		/// <summary>
		/// Pauses the script for the given milliseconds.
		/// </summary>
		public static void Sleep(long milliseconds)
		{
			System.Threading.Thread.Sleep((int)milliseconds);
		}
	}
}
