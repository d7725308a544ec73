using System;
using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;

using Rational.Test.Ft.Services;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// The running test: the loaded domains and the script's own channel.
	/// </summary>
	public class TestContext
	{
		private static TestContext runningTestContext = new TestContext();
		private static BaseChannel baseChannel = new BaseChannel();

		private static FtDebug debug = new FtDebug("TestContext");

		private ArrayList domains = new ArrayList();
		private Hashtable hostlessDomains = new Hashtable();
		private RegisteredObjects registeredObjects = new RegisteredObjects();

		public static TestContext GetRunningTestContext()
		{
			return runningTestContext;
		}

		public static BaseChannel GetBaseChannel()
		{
			return baseChannel;
		}

		/// <summary>
		/// Ends the running test context: its domains and registered proxies are dropped and the
		/// next GetRunningTestContext starts a new one.
		/// </summary>
		public static void Delete()
		{
			runningTestContext = new TestContext();
		}

		/// <summary>
		/// Whether a recorder runs: the recorder's event service says so.
		/// </summary>
		public static bool IsRecorderRunning()
		{
			IActionRecorderEventService recorder = (IActionRecorderEventService)ServiceBroker.GetServiceBroker().FindService(typeof(IActionRecorderEventService).FullName);
			return recorder != null && recorder.IsRecorderRunning();
		}

		public RegisteredObjects GetRegisteredObjects()
		{
			return registeredObjects;
		}

		public void AddDomainImplementation(TestDomainImplementation domain)
		{
			domains.Add(domain);
		}

		public ArrayList GetDomainImplementations()
		{
			return domains;
		}

		public TestDomainImplementation FindDomainImplementation(string name)
		{
			foreach (TestDomainImplementation domain in domains)
				if (domain.GetName() == name)
					return domain;
			return null;
		}

		/// <summary>
		/// The proxies of every domain's top-level objects (a domain gives the objects or their
		/// proxies, or null for none), where a search of the application starts. A domain whose
		/// host is missing here (its DLL or the DLL's functions, or its application is not
		/// running) gives none, which the debug log tells once.
		/// </summary>
		public ArrayList GetTopLevelProxies()
		{
			ArrayList proxies = new ArrayList();
			foreach (TestDomainImplementation domain in domains)
			{
				IEnumerator objects;
				try
				{
					objects = domain.GetTopLevelObjects();
				}
				catch (Exception e)
				{
					if (!hostlessDomains.Contains(domain.GetName()))
						debug.Warning("domain " + domain.GetName() + " finds no windows: " + e.Message);
					hostlessDomains[domain.GetName()] = true;
					continue;
				}
				while (objects != null && objects.MoveNext())
					proxies.Add(objects.Current as ProxyTestObject ?? domain.GetProxy(objects.Current));
			}
			return proxies;
		}
	}
}
