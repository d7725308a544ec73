using System;
using System.Windows;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// WpfSubitemInfo is a subclass of SubitemInfo that is designed to hold
	/// information on a Wpf object.
	/// </summary>
	public class WpfSubitemInfo : SubitemInfo
	{
		protected UIElement uiElem;
		protected UIElement subitemUIElem;

		/// <summary>
		/// NaN in both coordinates marks "no clickable point recorded"; compare with double.IsNaN,
		/// since NaN never equals itself.
		/// </summary>
		protected System.Windows.Point clickablePoint = new System.Windows.Point(Double.NaN, Double.NaN);

		/// <summary>
		/// Stores the rectangle that encompasses the subitem.
		/// </summary>
		protected System.Windows.Rect subitemRect = System.Windows.Rect.Empty;

		/// <summary>
		/// Starts with no elements, a NaN clickable point and an empty rect until the setters are
		/// called.
		/// </summary>
		public WpfSubitemInfo() : base()
		{
			// Nothing to do.
		} /* Constructor */

		public void SetClikablePoint(System.Windows.Point clickablePt)
		{
			clickablePoint = clickablePt;
		} /* InternalAPI */

		public System.Windows.Point GetClickablePoint()
		{
			return clickablePoint;
		} /* InternalAPI */

        public System.Windows.Rect GetSubitemRect()
		{
			return subitemRect;
		} /* InternalAPI */

		public void SetSubitemUIElement(UIElement element)
		{
			this.subitemUIElem = element;
		} /* InternalAPI */

		public UIElement GetSubitemUIElement()
		{
			return subitemUIElem;
		} /* InternalAPI */

		public void SetUIElement(UIElement element)
		{
			uiElem = element;
		} /* InternalAPI */

		public UIElement GetUIElement()
		{
			return uiElem;
		} /* InternalAPI */

		/// <summary>
		/// The rect is stored as given, with no conversion between client and screen space.
		/// </summary>
		public void SetSubitemRect(System.Windows.Rect clientRect)
		{
			this.subitemRect = clientRect;
		} /* PublicMethod */
	} /* Class - WpfSubitemInfo */
} /* Namespace */
