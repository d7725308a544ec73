namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The recorder event service that a part of the tool provides for itself (a domain's event
	/// provider does): it tells of the recorder running in this process, if one runs, and passes
	/// the domains' pending events on to it.
	/// </summary>
	public class BaseActionRecorderEventService : IActionRecorderEventService
	{
		private static IActionRecorderEventService runningRecorder;

		/// <summary>
		/// The recorder that runs from now on (null: none).
		/// </summary>
		protected static void SetRunningRecorder(IActionRecorderEventService recorder)
		{
			runningRecorder = recorder;
		}

		public static IActionRecorderEventService GetRunningRecorder()
		{
			return runningRecorder;
		}

		public virtual bool IsRecorderRunning()
		{
			return runningRecorder != null;
		}

		public virtual void SetPendingEventsDomain(string domainName)
		{
			if (runningRecorder != null)
				runningRecorder.SetPendingEventsDomain(domainName);
		}
	}
}
