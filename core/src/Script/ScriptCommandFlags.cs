namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// Flags a proxy gives a recorded script command, as a bit map (DISABLED: the object was
	/// disabled, IN_BACKGROUND: it was not showing); 0 is none. Ready tells whether playback
	/// waits for the object to be ready (enabled and showing) before the command.
	/// </summary>
	public class ScriptCommandFlags
	{
		private const long DISABLED = 1;

		private long flags;
		private int ready = 1;

		public ScriptCommandFlags(long flags)
		{
			this.flags = flags;
		}

		public bool IsEnabled()
		{
			return (flags & DISABLED) == 0;
		}

		public void SetReady(int ready)
		{
			this.ready = ready;
		}
	}
}
