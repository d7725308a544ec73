/*
 * Special-cases PDF form text objects that have a name but no text. For such an object a mouse
 * action is recorded as ignored and no visual top parent is reported. Objects with text, or
 * without a name, get GenericProxy's normal handling.
 */
using System;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;
using Rational.Test.Ft;

using Win32 = Rational.Test.Ft.Sys.Graphical.Win32Layer;


namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary>
    /// We created this class because we need some special casing to ignore the click method on this object
    /// when the object has a name but no text.
    /// </summary>
    public class PdfFormTextProxy : GenericProxy
    {
        # region Constructors
        public PdfFormTextProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
        {
        }
        # endregion Constructors

        #region  GenericProxyMethodsToOverride

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            IWinControl theNeighbor = theTestObject;

            String theName = theNeighbor.Name;
            String theText = theNeighbor.Text;

            // Both conditions are needed: e.g. Name "total" with Text "" is ignored, while Name ""
            // with Text "" is processed normally.
            if (theName != null && theName != "" )
            {
                if (theText == null || theText == "")
                {
                    // Lets only non-mouse events through and marks the action as ignored with a
                    // resource message; returning early skips the base recording.
                    action.SetMouseEventFilter( MouseMessageFilter.AllButMouseEvents );
                    action.SetActionMethodSpecification( MethodSpecification.Ignore(Message.Fmt("pdfsupport.pdfformtextproxy.ignore_click_when_processing") ) );

                    return;
                }
            }

            base.ProcessMouseEvent(action);
        }

         public override ProxyTestObject GetVisualTopParent()
        {

            IWinControl theNeighbor = theTestObject;

            String theName = theNeighbor.Name;
            String theText = theNeighbor.Text;

            if ( theName != null && theName != "" )
            {
                if (theText == null || theText == "")
                {
                    // Uses the same name-without-text test as ProcessMouseEvent, so such objects
                    // report no top parent.
                    return null;
                }
            }

            return base.GetVisualTopParent();
        }


        #endregion GenericProxyMethodsToOverride
    }
}
