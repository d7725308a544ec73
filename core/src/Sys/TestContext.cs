using System.Collections;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// The running test: the loaded domains and the script's own channel.
	/// </summary>
	public class TestContext
	{
		private static TestContext runningTestContext = new TestContext();
		private static BaseChannel baseChannel = new BaseChannel();

		private ArrayList domains = new ArrayList();
		private RegisteredObjects registeredObjects = new RegisteredObjects();

		public static TestContext GetRunningTestContext()
		{
			return runningTestContext;
		}

		public static BaseChannel GetBaseChannel()
		{
			return baseChannel;
		}

		public RegisteredObjects GetRegisteredObjects()
		{
			return registeredObjects;
		}

		public void AddDomainImplementation(TestDomainImplementation domain)
		{
			domains.Add(domain);
		}

		public TestDomainImplementation FindDomainImplementation(string name)
		{
			foreach (TestDomainImplementation domain in domains)
				if (domain.GetName() == name)
					return domain;
			return null;
		}

		/// <summary>
		/// The proxies of every domain's top-level objects, where a search of the application
		/// starts.
		/// </summary>
		public ArrayList GetTopLevelProxies()
		{
			ArrayList proxies = new ArrayList();
			foreach (TestDomainImplementation domain in domains)
			{
				IEnumerator objects = domain.GetTopLevelObjects();
				while (objects.MoveNext())
					proxies.Add(domain.GetProxy(objects.Current));
			}
			return proxies;
		}
	}
}
