namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// The name of a process, as a property value.
	/// </summary>
	public class ProcessName
	{
		private string name;

		public ProcessName(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
