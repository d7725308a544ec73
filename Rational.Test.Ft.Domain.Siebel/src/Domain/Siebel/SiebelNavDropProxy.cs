/*
 * Extends the PDF-domain list box proxy so that hit-testing a Siebel navigation drop-down returns
 * a Siebel proxy. When the running test context has a Siebel domain with a LastODS value, that ODS
 * is wrapped with this control's screen rectangle and resolved through the Siebel domain;
 * otherwise the list box's own lookup is used.
 */
namespace Rational.Test.Ft.Domain.Siebel
{
    using Rational.Test.Ft.Domain.Pdf;
    using Rational.Test.Ft.Domain;
    using Rational.Test.Ft.Sys;
    using Rational.Test.Ft.Script;
    using System.Drawing;   
    using System.Drawing.Imaging;
    using Rational.Test.Ft.Util;
    using Rational.Test.Ft.Vp.Impl;
    using Rational.Test.Ft.Vp;

    public class SiebelNavDropProxy : Rational.Test.Ft.Domain.Pdf.ListBoxProxy
    {
        private static Rational.Test.Ft.Util.FtDebug debug = new Rational.Test.Ft.Util.FtDebug ("SiebelDomain");
        public SiebelNavDropProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject) 
        {
            debug.Verbose("SiebelNavDropProxy created:" + GetObjectClassName());
        }

        public override object GetChildAtPoint(Point pt)
        {
            SiebelTestDomainImplementation domain = TestContext.GetRunningTestContext().FindDomainImplementation("Siebel") as SiebelTestDomainImplementation; 
            if (domain != null)
            {
                string lastODS = domain.LastODS;

                if (lastODS != null)
                {
                    // The point pt is not used on this path; the last ODS is paired with the whole
                    // control's rectangle.
                    SiebelWrapperObject wrapperObject = SiebelWrapperObject.Get(lastODS,base.GetScreenRectangle());
                    return domain.GetProxy(wrapperObject);
                }
            
            }

            return base.GetChildAtPoint(pt);
        }
    }
}
