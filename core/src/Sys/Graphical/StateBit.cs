namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// MSAA state bits (STATE_SYSTEM_*) of an accessible object's state.
	/// </summary>
	public enum StateBit
	{
		STATE_SYSTEM_UNAVAILABLE = 0x00000001,
		STATE_SYSTEM_INVISIBLE = 0x00008000,
		STATE_SYSTEM_OFFSCREEN = 0x00010000,
		STATE_SYSTEM_MOVEABLE = 0x00040000
	}
}
