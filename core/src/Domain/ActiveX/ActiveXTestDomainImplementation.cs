namespace Rational.Test.Ft.Domain.ActiveX
{
	/// <summary>
	/// The domain of ActiveX controls hosted in a page, whose proxies other domains' proxies
	/// derive from to reach into those controls.
	/// </summary>
	public abstract class ActiveXTestDomainImplementation : TestDomainImplementation
	{
		protected ActiveXTestDomainImplementation() : base("ActiveX")
		{
		}
	}
}
