namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The recorder's service for domains that record through their own events: a domain tells
	/// it that it has recorded steps waiting, which the recorder takes from its domain proxy
	/// (GetProxyEvents).
	/// </summary>
	public interface IActionRecorderEventService
	{
		bool IsRecorderRunning();

		void SetPendingEventsDomain(string domainName);
	}
}
