namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// A child that belongs to another domain: it stands among a proxy's children and tells the
	/// framework where to hand over (the other domain and the window).
	/// </summary>
	public class DescribedObjectReference : ProxyTestObject
	{
		private string targetDomain;

		public DescribedObjectReference(string targetDomain, object window) : base(window)
		{
			this.targetDomain = targetDomain;
		}
	}
}
