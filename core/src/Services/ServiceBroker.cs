using System.Collections;

namespace Rational.Test.Ft.Services
{
	/// <summary>
	/// The services of the running tool, by name (the full name of their interface).
	/// </summary>
	public class ServiceBroker
	{
		private static ServiceBroker broker = new ServiceBroker();
		private Hashtable services = Hashtable.Synchronized(new Hashtable());

		public static ServiceBroker GetServiceBroker()
		{
			return broker;
		}

		public void ProvideService(string name, object service)
		{
			services[name] = service;
		}

		/// <summary>
		/// The service of that name, or null when none runs.
		/// </summary>
		public object FindService(string name)
		{
			return services[name];
		}
	}
}
