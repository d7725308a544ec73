using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
namespace Rational.Test.Ft.Object.Interfaces.WPF {
        /// <summary>Interface definition for low level physical actions on a subitem.</summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public interface IWpfGraphicalSubitem {

            /// <overloads>Get the screen point corresponding to the specified physical point in the specified subitem of this object.</overloads>
            /// <include file='../Where/WPF/GetScreenPoint.jdoc' path='comments/method[@name="subitem_pt_GetScreenPoint1"]/*'/>
            DPoint GetScreenPoint(Subitem subitem, DPoint pt);

            /// <overloads>Click this object's subitem.</overloads>
            /// <include file='Clicking.jdoc' path='comments/method[@name="subitem_pt_Click1"]/*'/>
            /// <param name="pt">point to click, relative to subitem</param>
            void Click(Subitem subitem, DPoint pt);

            /// <include file='Clicking.jdoc' path='comments/method[@name="subitem_pt_Click2"]/*'/>
            void Click(MouseModifiers modifiers, Subitem subitem, DPoint pt);

            /// <overloads>Double-click this object's subitem.</overloads>
            /// <include file='Clicking.jdoc' path='comments/method[@name="subitem_pt_DoubleClick1"]/*'/>
            void DoubleClick(Subitem subitem, DPoint pt);

            /// <include file='Clicking.jdoc' path='comments/method[@name="subitem_pt_DoubleClick2"]/*'/>
            void DoubleClick(MouseModifiers modifiers, Subitem subitem, DPoint pt);

            /// <overloads>Click this object's subitem with multiple clicks.</overloads>
            /// <include file='Clicking.jdoc' path='comments/method[@name="subitem_pts_NClick1"]/*'/>
            void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, DPoint pt);

            /// <overloads>Drag this object's subitem from one point to another.</overloads>
            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_pt_Drag1"]/*'/>
            /// <param name="pt1">position to press at, relative to subitem1</param>
            /// <param name="pt2">position to release at, relative to subitem2</param>
            void Drag(Subitem subitem1, DPoint pt1, Subitem subitem2, DPoint pt2);

            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_pt_Drag2"]/*'/>
            void Drag(MouseModifiers modifiers, Subitem subitem1, DPoint pt1, Subitem subitem2, DPoint pt2);

            /// <overloads>Drag this object's subitem from one point to another with multiple clicks.</overloads>
            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_pts_NClickDrag1"]/*'/>
            void NClickDrag(int clickCount, MouseModifiers modifiers, Subitem subitem1, DPoint pt1, Subitem subitem2, DPoint pt2);

            /// <overloads>Drag this object's subitem from one point to a screen point.</overloads>
            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_screenpt_DragToScreenPoint1"]/*'/>
            void DragToScreenPoint(Subitem subitem, DPoint subitemPt, DPoint screenPt);

            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_screenpt_DragToScreenPoint2"]/*'/>
            void DragToScreenPoint(Subitem subitem, DPoint screenPt);

            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_screenpt_DragToScreenPoint3"]/*'/>
            void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, DPoint screenPt);

            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_screenpt_DragToScreenPoint4"]/*'/>
            void DragToScreenPoint(MouseModifiers modifiers, Subitem subitem, DPoint subitemPt, DPoint screenPt);

            /// <overloads>Drag this object's subitem from one point to a screen point with multiple clicks.</overloads>
            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_screenpt_NClickDragToScreenPoint1"]/*'/>
            void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, DPoint subitemPt, DPoint screenPt);

            /// <include file='Dragging.jdoc' path='comments/method[@name="subitem_screenpt_NClickDragToScreenPoint2"]/*'/>
            void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Subitem subitem, DPoint screenPt);

            /// <overloads>Move the mouse within this object's subitem.</overloads>
            /// <include file='MouseMoving.jdoc' path='comments/method[@name="subitem_pt_MouseMove1"]/*'/>
            void MouseMove(Subitem subitem, DPoint subitemPt);

            /// <include file='MouseMoving.jdoc' path='comments/method[@name="subitem_pt_MouseMove2"]/*'/>
            void MouseMove(MouseModifiers modifiers, Subitem subitem, DPoint pt);

            /// <overloads>Hover over the specified point in this object's subitem.</overloads>
            /// <include file='MouseMoving.jdoc' path='comments/method[@name="subitem_pt_Hover1"]/*'/>
            void Hover(double secondDelay, Subitem subitem, DPoint pt);

            /// <include file='MouseMoving.jdoc' path='comments/method[@name="subitem_pt_Hover2"]/*'/>
            void Hover(Subitem subitem, DPoint pt);
        }
}
