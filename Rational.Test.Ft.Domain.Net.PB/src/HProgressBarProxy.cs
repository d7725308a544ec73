/*
 * A ControlProxy subclass that changes only GetTestDataTypes, which returns null instead of a
 * table of test data types.
 */
using System.Collections;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.PB
{
	/// <summary>
	/// Summary description for HProgressBarProxy.
	/// </summary>
	internal class HProgressBarProxy : ControlProxy
	{
		public HProgressBarProxy(NetTestDomainImplementation domain,Rational.Test.Ft.Domain.IChannel channel, object theTestObject) : base(domain,channel,theTestObject)
		{
		}
		// Data-driven methods //
		public override Hashtable GetTestDataTypes()
		{
			return null;
		}
	}
}
