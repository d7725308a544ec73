namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// Marks a failure of a proxy call that the call's retries try again, as they do while an
	/// object is not found yet (the application was busy).
	/// </summary>
	public interface IAutomaticRetry
	{
	}
}
