/*
 * Exposes a WPF Popup as a root test object with no parent that is always mapped and reported as
 * showing. Geometry is measured on the popup's Child, which is where the popup's visible content
 * lives. Test data and data types are delegated to the first mappable child. Without a child, data
 * types come back as null, test data comes from the base proxy, and the geometry members use the
 * base proxy's geometry.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using rs = Rational.Test.Ft.Script;
using System.Windows.Media;
using System.Drawing;
using System.Windows;
using System;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary> Definition class for the PopUp of a WPF control. Please note that
    /// this is an internal class that should not be used outside the .NET Win
    /// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class PopupProxy : FrameworkElementProxy
    {
        /// <summary>
        /// Typed reference to the same object as theTestObject, cast once in the constructor and
        /// read by every geometry member.
        /// </summary>
        Popup myTestObject;
        public PopupProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            myTestObject = (Popup)theTestObject;
        }
        /// <summary>
        /// Returns the Child as the single child, or null when there is none; it does not fall back
        /// to the base children.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] children = null;
            Popup popup = (Popup)theTestObject;
            if (popup.Child != null)
            {
                children = new ProxyTestObject[1];               
                children[0] = domain.GetProxy(popup.Child, channel);
            }
            
            return children;
        }

        /// <summary>
        /// Mapping and IsShowing do not depend on whether the popup is open.
        /// </summary>
        public override Boolean ShouldBeMapped()
        {
            return true;
            
        }

        public override Boolean IsShowing()
        {
            return true;
        }

        /// <summary>
        /// The size comes from the child; an empty popup uses the base geometry here and in every
        /// geometry member below.
        /// </summary>
        protected override System.Windows.Rect GetClientRectangle()
        {
            if (myTestObject.Child == null)
                return base.GetClientRectangle();
            System.Windows.Size clientSize;
            // Width and height are truncated to whole pixels, and the origin is fixed at (0, 0).
            clientSize = myTestObject.Child.RenderSize;
            return new System.Windows.Rect(0, 0, (int)clientSize.Width, (int)clientSize.Height); 
        }

        public override System.Drawing.Rectangle GetScreenRectangle()
        {
            if (myTestObject.Child == null)
                return base.GetScreenRectangle();
            // The screen origin comes from the child, and the size from GetClientRectangle, so
            // both describe the child.
            System.Windows.Point pt = myTestObject.Child.PointToScreen(new System.Windows.Point(0, 0));
            System.Windows.Size size = GetClientRectangle().Size;
            return new System.Drawing.Rectangle((int)pt.X, (int)pt.Y, (int)size.Width, (int)size.Height);
        }

        /// <summary>
        /// Converts an object-relative point on the child to screen pixels. With no child, it
        /// forwards to the protected overload, which then uses the base conversion.
        /// </summary>
        public System.Drawing.Point ObjectPointToScreen(System.Drawing.Point pt)
        {
            if (myTestObject.Child == null)
                return ObjectPointToScreen(new System.Windows.Point(pt.X, pt.Y));
            System.Drawing.Point localPt = new System.Drawing.Point(pt.X, pt.Y);
            System.Windows.Point netPt = myTestObject.Child.PointToScreen(new System.Windows.Point(localPt.X, localPt.Y));
            return new System.Drawing.Point((int)netPt.X, (int)netPt.Y);
        }

        /// <summary>
        /// No clipping is applied; the result equals GetScreenRectangle.
        /// </summary>
        public override System.Drawing.Rectangle GetClippedScreenRectangle()
        {
            System.Drawing.Rectangle rect = GetScreenRectangle();            
            return rect;
        }

        protected override System.Drawing.Point ObjectPointToScreen(System.Windows.Point pt)
        {
            if (myTestObject.Child == null)
                return base.ObjectPointToScreen(pt);
            System.Windows.Point netPt = myTestObject.Child.PointToScreen(pt);
            return WpfConverter.GetNetPoint(netPt);
        }

        /// <summary>
        /// Always returns null, so the popup is treated as the top of its own hierarchy.
        /// </summary>
        public override ProxyTestObject  GetParent()
        {
            ProxyTestObject parent = null;
            return parent;
        }

        /// <summary>
        /// Delegates to the first mappable child and returns null when there are no mappable
        /// children.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            ProxyTestObject[] children = null;
            children = GetMappableChildren();
            if (children != null)
                return children[0].GetTestDataTypes();
            else
                return null;
        }

        /// <summary>
        /// Unlike GetTestDataTypes, a popup without mappable children falls back to the base proxy
        /// here.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            ProxyTestObject[] children = null;
            children = GetMappableChildren();
            if (children != null)
                return children[0].GetTestData(testDataType);
            else
                return base.GetTestData(testDataType);
        }

        /// <summary>
        /// A TextBlock contributes its Text. An Image contributes its tag, but only when textOnly
        /// is false. Any other element, or a filtered-out image, returns null.
        /// </summary>
        protected virtual String[] GetContentData(System.Windows.UIElement childCtrl, bool textOnly)
        {
            String[] retVal = null;
            ArrayList contents = new ArrayList();
            if (childCtrl is TextBlock)
            {
                contents.Add(((TextBlock)(childCtrl)).Text);
            }
            else if (childCtrl is System.Windows.Controls.Image && !textOnly)
            {
                contents.Add(GetTagForImage((System.Windows.Controls.Image)(childCtrl)));
            }
            if (contents.Count > 0)
            {
                retVal = new String[contents.Count];
                contents.CopyTo(retVal);
            }
            return retVal;
        }
    }
}
