namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// Where a search from a test object looks, among its children only or among all its
	/// descendants, and the properties the objects found must have.
	/// </summary>
	public class Anchor
	{
		private bool childOnly;
		private Property[] properties;

		public Anchor(bool childOnly, Property[] properties)
		{
			this.childOnly = childOnly;
			this.properties = properties;
		}

		public bool IsChildOnly()
		{
			return childOnly;
		}

		public Property[] GetProperties()
		{
			return properties;
		}
	}
}
