namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// A method that a script can call on a test object, as a proxy lists it.
	/// </summary>
	public class MethodInfo
	{
		private string name;

		public MethodInfo(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
