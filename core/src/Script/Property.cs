namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A property a test object must have, by name and value, for a search by anchor; the name
	/// ".domain" asks for the object's domain.
	/// </summary>
	public class Property
	{
		private string name;
		private object value;

		public Property(string name, object value)
		{
			this.name = name;
			this.value = value;
		}

		public string GetPropertyName()
		{
			return name;
		}

		public object GetValue()
		{
			return value;
		}
	}
}
