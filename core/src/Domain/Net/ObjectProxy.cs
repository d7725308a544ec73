using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a .NET object: it knows its domain and the channel its calls run on (public,
	/// as proxies reach them through other proxies).
	/// </summary>
	public class ObjectProxy : ProxyTestObject
	{
		public NetTestDomainImplementation domain;
		public IChannel channel;

		protected static FtDebug debug = new FtDebug("ObjectProxy");

		public ObjectProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(theTestObject)
		{
			this.domain = domain;
			this.channel = channel;
		}

		public override IChannel GetChannel()
		{
			return channel;
		}
	}
}
