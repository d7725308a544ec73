using System.Collections;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// One GUI technology: its top-level objects and the proxies made for its objects.
	/// </summary>
	public abstract class TestDomainImplementation
	{
		private string name;

		protected TestDomainImplementation(string name)
		{
			this.name = name;
		}

		public string GetName()
		{
			return name;
		}

		public abstract IEnumerator GetTopLevelObjects();

		public abstract ProxyTestObject GetProxy(object theObject);

		/// <summary>
		/// Takes the domain's proxy list (Proxy2 entries); a domain that makes its proxies itself
		/// ignores it.
		/// </summary>
		public virtual void RegisterProxies(IEnumerator proxies)
		{
		}
	}
}
