using System.Drawing;

namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of an object on screen, as the recorder sees it: where it is, and which of its
	/// children lies under a screen point.
	/// </summary>
	public interface IGraphical
	{
		Rectangle GetScreenRectangle();

		/// <summary>
		/// The part of the screen rectangle that its parents do not clip away.
		/// </summary>
		Rectangle GetClippedScreenRectangle();

		bool IsShowing();

		object GetChildAtPoint(Point pt);
	}
}
