/*
 * Plain subclass of the general .NET PictureBoxProxy. The qualified base name is needed because
 * this class shares its name. Only GetTestDataTypes changes, returning null.
 */
using System.Collections;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.PB
{
	/// <summary>
	/// Summary description for PictureBoxProxy.
	/// </summary>
	internal class PictureBoxProxy : Rational.Test.Ft.Domain.Net.PictureBoxProxy
	{
		public PictureBoxProxy(NetTestDomainImplementation domain,Rational.Test.Ft.Domain.IChannel channel, object theTestObject) : base(domain,channel,theTestObject)
		{
		}
		// Data-driven methods //
		public override Hashtable GetTestDataTypes()
		{
			return null;
		}
	}
}
