using System;

namespace Rational.Test.Ft
{
	/// <summary>
	/// Thrown when a window handle names no window.
	/// </summary>
	public class InvalidWindowHandleException : RationalTestException
	{
		public InvalidWindowHandleException(IntPtr hwnd) : base("invalid window handle " + hwnd)
		{
		}
	}
}
