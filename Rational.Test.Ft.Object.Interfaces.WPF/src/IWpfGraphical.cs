namespace Rational.Test.Ft.Object.Interfaces.WPF {
    using System.Drawing;
    using Rational.Test.Ft.Script;
    using Rational.Test.Ft.Value;

    /// <summary>Interface definition with low level physical actions.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IWpfGraphical {

        /// <summary>Is the specified point in this object?</summary>
        /// <param name="pt">physical point relative to object</param>
        /// <seealso cref="DPoint"/>
        bool IsPointInObject(DPoint pt);

        /// <summary>Get child of this object at specified point.</summary>
        /// <param name="pt">physical point relative to object</param>
        /// <seealso cref="DPoint"/>
        object GetChildAtPoint(DPoint pt);

        /// <summary>Get the screen point corresponding to the specified physical point in this object.</summary>
        /// <param name="pt">physical point relative to object</param>
        /// <seealso cref="DPoint"/>
        Point GetScreenPoint(DPoint pt);

        /// <overloads>Click this object.</overloads>
        /// <include file='Clicking.jdoc' path='comments/method[@name="Click(DPoint)"]/*'/>
        /// <param name="pt">point to click, relative to object</param>
        /// <seealso cref="DPoint"/>
        void Click(DPoint pt);

        /// <include file='Clicking.jdoc' path='comments/method[@name="Click(MouseModifiers,DPoint)"]/*'/>
        void Click(MouseModifiers modifiers, DPoint pt);

        /// <overloads>Double-click this object.</overloads>
        /// <include file='Clicking.jdoc' path='comments/method[@name="pt_DoubleClick1"]/*'/>
        void DoubleClick(DPoint pt);

        /// <include file='Clicking.jdoc' path='comments/method[@name="pt_DoubleClick2"]/*'/>
        void DoubleClick(MouseModifiers modifiers, DPoint pt);

        /// <overloads>Click this object with multiple clicks.</overloads>
        /// <include file='Clicking.jdoc' path='comments/method[@name="pts_NClick1"]/*'/>
        void NClick(int clickCount, MouseModifiers modifiers, DPoint pt);

        /// <overloads>Drag this object from one point to another.</overloads>
        /// <include file='Dragging.jdoc' path='comments/method[@name="pt_Drag1"]/*'/>
        /// <param name="pt1">position to press at, relative to object</param>
        /// <param name="pt2">position to release at, relative to object</param>
        /// <seealso cref="DPoint"/>
        void Drag(DPoint pt1, DPoint pt2);

        /// <include file='Dragging.jdoc' path='comments/method[@name="pt_Drag2"]/*'/>
        void Drag(MouseModifiers modifiers, DPoint pt1, DPoint pt2);

        /// <overloads>Drag this object from one point to another with multiple clicks.</overloads>
        /// <include file='Dragging.jdoc' path='comments/method[@name="pts_NClickDrag1"]/*'/>
        void NClickDrag(int clickCount, MouseModifiers modifiers, DPoint pt1, DPoint pt2);

        /// <overloads>Drag this object from one point to a screen point.</overloads>
        /// <include file='Dragging.jdoc' path='comments/method[@name="screenpt_DragToScreenPoint1"]/*'/>
        /// <param name="screenPt">position to release at, relative to screen origin</param>
        /// <seealso cref="DPoint"/>
        void DragToScreenPoint(DPoint screenPt);

        /// <include file='Dragging.jdoc' path='comments/method[@name="screenpt_DragToScreenPoint2"]/*'/>
        void DragToScreenPoint(DPoint objectPt, DPoint screenPt);

        /// <include file='Dragging.jdoc' path='comments/method[@name="screenpt_DragToScreenPoint3"]/*'/>
        void DragToScreenPoint(MouseModifiers modifiers, DPoint objectPt, DPoint screenPt);

        /// <overloads>Drag this object from one point to a screen point with multiple clicks.</overloads>
        /// <include file='Dragging.jdoc' path='comments/method[@name="screenpt_NClickDragToScreenPoint1"]/*'/>
        void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, DPoint objectPt, DPoint screenPt);

        /// <overloads>Move the mouse within this object.</overloads>
        /// <include file='MouseMoving.jdoc' path='comments/method[@name="pt_MouseMove1"]/*'/>
        void MouseMove(DPoint pt);

        /// <include file='MouseMoving.jdoc' path='comments/method[@name="pt_MouseMove2"]/*'/>
        void MouseMove(MouseModifiers modifiers, DPoint pt);

        /// <overloads>Hover over the specified point in this object.</overloads>
        /// <include file='MouseMoving.jdoc' path='comments/method[@name="pt_Hover1"]/*'/>
        void Hover(DPoint pt);

        /// <include file='MouseMoving.jdoc' path='comments/method[@name="pt_Hover2"]/*'/>
        void Hover(double secondDelay, DPoint pt);
    }
}
