using System.Collections;
using System.Drawing;
using Point = System.Drawing.Point;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// One GUI technology: its top-level objects and the proxies made for its objects.
	/// </summary>
	public abstract class TestDomainImplementation : TestDomain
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

		public virtual string GetImplementationName()
		{
			return name;
		}

		public abstract IEnumerator GetTopLevelObjects();

		public abstract ProxyTestObject GetProxy(object theObject);

		/// <summary>
		/// What this domain finds itself for the mapped objects from the top of the map down to
		/// the one wanted; null when it leaves the search to the recognition properties.
		/// </summary>
		public virtual FindResult Find(IMappedTestObject[] pathToFind)
		{
			return null;
		}

		/// <summary>
		/// The proxy of the top-level object that this window shows, or null when it is not this
		/// domain's.
		/// </summary>
		public virtual ProxyTestObject GetTopLevelObject(Window window)
		{
			return null;
		}

		/// <summary>
		/// The proxy of this domain's top-level object at a screen point of the window, or null.
		/// </summary>
		public virtual ProxyTestObject GetTopLevelObject(Window window, Point point)
		{
			return null;
		}

		/// <summary>
		/// This domain's proxy of an object that another domain described, or null.
		/// </summary>
		public virtual ProxyTestObject getDescribedObject(DescribedObject describedObject)
		{
			return null;
		}

		public virtual DomainProxy GetDomainProxy()
		{
			return null;
		}

		/// <summary>
		/// Flags of the recording of this domain's actions.
		/// </summary>
		public virtual int GetActionRecordingFlags()
		{
			return 0;
		}

		/// <summary>
		/// Takes the domain's proxy list (Proxy2 entries); a domain that makes its proxies itself
		/// ignores it.
		/// </summary>
		public virtual void RegisterProxies(IEnumerator proxies)
		{
		}
	}
}
