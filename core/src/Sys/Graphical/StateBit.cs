namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// MSAA state bits (STATE_SYSTEM_*) of an accessible object's state.
	/// </summary>
	public enum StateBit
	{
		STATE_SYSTEM_UNAVAILABLE = AccessibilityLayer.STATE_SYSTEM_UNAVAILABLE,
		STATE_SYSTEM_INVISIBLE = AccessibilityLayer.STATE_SYSTEM_INVISIBLE,
		STATE_SYSTEM_OFFSCREEN = AccessibilityLayer.STATE_SYSTEM_OFFSCREEN,
		STATE_SYSTEM_MOVEABLE = 0x00040000
	}
}
