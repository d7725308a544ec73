/*
 * Proxies rebar controls, reporting the role "ReBar" and no test-data types. Its hit test first
 * takes the base result. When that result is itself a rebar, it asks that rebar for a child at the
 * same point. If there is none, it returns null instead, so a point over a nested rebar resolves
 * only to something inside it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Accessibility;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    [Supports(SupportedElement.REBAR)] //10
    public class ReBarProxy : GenericProxy
    {
        public ReBarProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
        {
        }

        public override object GetChildAtPoint(Point pt)
        {
            object result = base.GetChildAtPoint(pt);

            if (result != null)
            {
                GuiProxy proxy = (GuiProxy)result;

                // The hit must be a GuiProxy. Its role property is compared with the rebar element
                // value as integers.
                if ((int)proxy.GetProperty(PropertyNames.PROPERTY_ROLE) == (int)SupportedElement.REBAR)
                {
                    object child = proxy.GetChildAtPoint(pt);

                    if (child == null)
                    {
                        result = null;
                    }
                }
            }

            return result;
        }

        public override string GetRole()
        {
            return "ReBar";
        }

        public override Hashtable GetTestDataTypes()
        {
            // An empty table means no test-data types are offered for verification.
            Hashtable result = new HashtableEx();
            return result;
        }
    }
}
