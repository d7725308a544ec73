using System.Collections;
using System.IO;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The recorder's side of domains that record through their own events: while it runs, when
	/// a domain has recorded steps waiting, it takes them (GetProxyEvents) and writes them as
	/// script lines.
	/// </summary>
	public class ActionRecorderEventService : BaseActionRecorderEventService
	{
		private TextWriter output;

		public ActionRecorderEventService(TextWriter output)
		{
			this.output = output;
		}

		public void Start()
		{
			SetRunningRecorder(this);
			MethodSpecification.ForgetNames();
		}

		public void Stop()
		{
			if (GetRunningRecorder() == this)
				SetRunningRecorder(null);
		}

		public override bool IsRecorderRunning()
		{
			return GetRunningRecorder() == this;
		}

		/// <summary>
		/// Writes the steps the domain has waiting: its domain proxy gives them, or the proxy of its
		/// top-level object when the domain proxy has no GetProxyEvents.
		/// </summary>
		public override void SetPendingEventsDomain(string domainName)
		{
			TestDomainImplementation domain = TestContext.GetRunningTestContext().FindDomainImplementation(domainName);
			object events = domain.GetDomainProxy();
			if (events.GetType().GetMethod("GetProxyEvents") == null)
			{
				IEnumerator topLevelObjects = domain.GetTopLevelObjects();
				topLevelObjects.MoveNext();
				events = topLevelObjects.Current as ProxyTestObject ?? domain.GetProxy(topLevelObjects.Current);
			}
			string steps = FtReflection.InvokeMethod(events, "GetProxyEvents", null, null).ToString();
			lock (output)
			{
				if (steps.Length > 0)
					output.WriteLine(steps + ";");
			}
		}
	}
}
