using System.Drawing;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The clicks that bring a toggle control to a state: the proxy works out how many and where,
	/// and they are emitted here.
	/// </summary>
	public class SetClickToStateOperator
	{
		public static void SetArgs(int clicks, Point screenPoint, MouseModifiers modifiers, bool needComeback)
		{
			BaseChannelScreen.NClick(clicks, modifiers, screenPoint, needComeback);
		}
	}
}
