namespace Rational.Test.Ft.Object.Interfaces.Flex
{
	/// <summary>
	/// The events that can trigger a Flex action, by the number the Flex proxies take: 1 for the
	/// mouse, 2 for the keyboard.
	/// </summary>
	public class FlexTriggerEvents
	{
		public const int MOUSE = 1;
		public const int KEYBOARD = 2;

		/// <summary>
		/// The number of a trigger event named "mouse" or "keyboard" (in any case), or given as
		/// its number.
		/// </summary>
		public static int getKeyNumber(string triggerEvent)
		{
			switch (triggerEvent.ToLowerInvariant())
			{
				case "mouse": return MOUSE;
				case "keyboard": return KEYBOARD;
				default: return System.Int32.Parse(triggerEvent);
			}
		}
	}
}
