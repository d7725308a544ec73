namespace Rational.Test.Ft.Domain.UIA {
	using System;
	using Rational.Test.Ft.Domain.Net;
	using System.Windows;
	using System.Windows.Automation;

	/// <summary>
	/// Contains information about subitem.  It stores the index, clientrectangle and the real underlying UIElement about the subitem under consideration
	/// </summary>
	[System.Reflection.ObfuscationAttribute(ApplyToMembers = true, Exclude = false, Feature = ("rename all"))]
	public class UIASubitemInfo : SubitemInfo {

		//the uielement of the subitem
		protected AutomationElement subitemUIElem;

		//the uielement of its parent
		protected AutomationElement uiElem;

        //clickable point of the subitem
        protected Point clickablePoint = new Point(Double.NaN, Double.NaN);

        /// <summary>
        /// Rect.Empty means no rectangle has been set; callers can check IsEmpty before using it.
        /// </summary>
        protected Rect subitemRect = Rect.Empty;
        public UIASubitemInfo() : base() {
        }

        public void SetClikablePoint(Point clickablePt) {
            clickablePoint = clickablePt;
        }

        public Point GetClickablePoint() {
            return clickablePoint;
        }

        public Rect GetSubitemRect() {
            return subitemRect;
        }

		public void SetSubitemUIElement(AutomationElement element) {
			subitemUIElem = element;
		}

		public AutomationElement GetSubitemUIElement() {
			return subitemUIElem;
		}

		public void SetUIElement(AutomationElement element) {
			uiElem = element;
		}

		public AutomationElement GetUIElement() {
			return uiElem;
		}

		public void SetSubitemRect(Rect clientRect) {
			subitemRect = clientRect;
		}
	}
}
