using System.Collections;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// The proxies made so far, by the object they stand beside, so that each object keeps one
	/// proxy (and its recording state) for the whole test.
	/// </summary>
	public class RegisteredObjects
	{
		private Hashtable proxies = new Hashtable();

		public void Add(object theObject, ProxyTestObject proxy)
		{
			lock (proxies)
				proxies[theObject] = proxy;
		}

		public ProxyTestObject FindObject(object theObject)
		{
			lock (proxies)
				return (ProxyTestObject)proxies[theObject];
		}
	}
}
