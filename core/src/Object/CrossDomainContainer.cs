namespace Rational.Test.Ft.Object
{
	/// <summary>
	/// What a proxy's described reference to an object of another domain (class
	/// "CrossDomainContainer") comes back as on the script side, until a domain finds its own
	/// object from it (GuiTestObject.GetDescribedObject).
	/// </summary>
	public class CrossDomainContainer : TestObject
	{
		public CrossDomainContainer(TestObjectReference reference) : base(reference)
		{
		}
	}
}
