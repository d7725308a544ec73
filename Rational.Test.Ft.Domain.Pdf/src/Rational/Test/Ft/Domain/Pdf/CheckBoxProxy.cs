using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain.Pdf;
namespace Rational.Test.Ft.Domain.Pdf 
{
    /// <summary>
    /// <br>This proxy supports the PDFDomain Proxy IToggleGUI which defines programmatic 
    /// interaction with the GUI rendering of a PDF test object.</br>
    /// </summary>
    public class CheckBoxProxy : ToggleButtonProxy
    {
        /// <summary>
        /// Adds no behaviour of its own. Checkboxes get the same bit-16 checked reading, the same
        /// state test data and the same click, drag and data-driven handling as ToggleButtonProxy.
        /// </summary>
        public CheckBoxProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
        {
        }
    }


}
