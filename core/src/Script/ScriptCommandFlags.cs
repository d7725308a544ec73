namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// Flags a proxy gives a recorded script command, as a bit map; 0 is none.
	/// </summary>
	public class ScriptCommandFlags
	{
		private int flags;

		public ScriptCommandFlags(int flags)
		{
			this.flags = flags;
		}
	}
}
