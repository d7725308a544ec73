using System.IO;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The recorder's side of domains that record through their own events: while it runs, when
	/// a domain has recorded steps waiting, it takes them from the domain's proxy
	/// (GetProxyEvents) and writes them as script lines.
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

		public override void SetPendingEventsDomain(string domainName)
		{
			DomainProxy domainProxy = TestContext.GetRunningTestContext().FindDomainImplementation(domainName).GetDomainProxy();
			string steps = FtReflection.InvokeMethod(domainProxy, "GetProxyEvents", null, null).ToString();
			lock (output)
			{
				if (steps.Length > 0)
					output.WriteLine(steps + ";");
			}
		}
	}
}
