namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The subitem of this (accessible) name; the index picks among several with the same name.
	/// </summary>
	public class Name : Subitem
	{
		private string name;
		private int index;

		public Name(string name) : this(name, 0)
		{
		}

		public Name(string name, int index)
		{
			this.name = name;
			this.index = index;
		}

		public string GetName()
		{
			return name;
		}

		public int GetIndex()
		{
			return index;
		}

		public override string ToString()
		{
			return index == 0 ? "atName(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(name) + ")" : "atName(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(name) + ", " + index + ")";
		}
	}
}
