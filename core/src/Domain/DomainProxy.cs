using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The proxy of a domain itself, beside the proxies of its objects.
	/// </summary>
	public class DomainProxy : ProxyTestObject
	{
		public DomainProxy(object theObject) : base(theObject)
		{
		}

		/// <summary>
		/// Test data of that type made from the given data; here the data as it is.
		/// </summary>
		public virtual ITestData UpdateTestData(string testDataType, ITestData testData)
		{
			return testData;
		}

		/// <summary>
		/// Whether image verification points can be taken of this domain's objects.
		/// </summary>
		public virtual bool HasImageVPSupport()
		{
			return true;
		}

		/// <summary>
		/// Recording is about to start: the domain readies the events it records through.
		/// </summary>
		public virtual void PrepareDomainsForRecording()
		{
		}

		/// <summary>
		/// Recording pauses (the recorder's own window is used) ...
		/// </summary>
		public virtual void PrepareToStop()
		{
		}

		/// <summary>
		/// ... and goes on.
		/// </summary>
		public virtual void ReadyToStop()
		{
		}
	}
}
