using System.Collections;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// An object known only by its class and properties (such as the window and process of an
	/// object of another domain), from which a domain finds its own object.
	/// </summary>
	public class DescribedObject : ProxyTestObject
	{
		private string className;
		private Hashtable properties = new Hashtable();

		public DescribedObject(string className) : base(null)
		{
			this.className = className;
			theTestObject = this;
		}

		/// <summary>
		/// The proxy that a domain finds for the object when it is a described one (the first
		/// domain whose getDescribedObject takes it), else the object itself.
		/// </summary>
		public static ProxyTestObject FindInDomains(ProxyTestObject proxy)
		{
			if (proxy is DescribedObject)
				foreach (TestDomainImplementation domain in TestContext.GetRunningTestContext().GetDomainImplementations())
					if (domain.getDescribedObject((DescribedObject)proxy) is ProxyTestObject found)
						return found;
			return proxy;
		}

		public override string GetObjectClassName()
		{
			return className;
		}

		/// <summary>
		/// A script gets it as a test object of that class (CrossDomainContainer), from which a
		/// domain finds its own object.
		/// </summary>
		public override string GetTestObjectClassName()
		{
			return className;
		}

		public override object GetProperty(string propertyName)
		{
			return properties[propertyName];
		}

		public override void SetProperty(string propertyName, object propertyValue)
		{
			properties[propertyName] = propertyValue;
		}
	}
}
