using System.Drawing;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Object.Interfaces
{
	/// <summary>
	/// A proxy of an object on screen: where it is, which of its children lies under a screen
	/// point, and the mouse actions on it (points relative to the object).
	/// </summary>
	public interface IGraphical
	{
		Rectangle GetScreenRectangle();

		/// <summary>
		/// The part of the screen rectangle that its parents do not clip away.
		/// </summary>
		Rectangle GetClippedScreenRectangle();

		bool IsShowing();

		bool IsEnabled();

		object GetChildAtPoint(Point pt);

		/// <summary>
		/// The screen point of the object's center, where its mouse actions go by default.
		/// </summary>
		Point GetScreenPoint();

		void MouseMove(Point pt);

		void Drag();

		void Drag(MouseModifiers modifiers);

		void Drag(Point pt1, Point pt2);

		void DragToScreenPoint(Point screenPt);

		void DragToScreenPoint(Point objectPt, Point screenPt);

		void Hover();

		void Hover(Point pt);

		void Hover(double secondDelay);
	}
}
