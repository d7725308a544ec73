using System.Drawing;
using System.Collections;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary>
    /// A test object proxy class for a Pushbutton <see cref="IWinControl"/>.
    /// </summary>
    public class ButtonProxy : GenericProxy
    {
        /// <summary>
        /// Creates a  button proxy for a <see cref="IWinControl"/>
        /// </summary>
        public ButtonProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        /// <summary>
        /// Determines whether or not this proxy object corresponds to a "real" object on the AUT.
        /// </summary>
        /// <returns>true if it is a real object, false if it is just a region</returns>		
        public override bool ShouldBeMapped()
        {
            // Buttons are always mapped as real objects, never as regions.
            return true;
        }

        /// <summary>
        /// Gets the Xrole for the test object.
        /// </summary>
        /// <returns>The <Xrole></Xrole>.</returns>
        public override string GetRole()
        {
            return "Button";
        }

        /// <summary>
        /// Gets the test object type.
        /// </summary>
        /// <returns>The test object type.</returns>		
        public override string GetTestObjectClassName()
        {
            return "GuiTestObject";
        }

        /// <summary>
        /// Gets the test object's clipped screen rectangle.
        /// </summary>
        /// <returns>
        /// The onscreen coordinates of the test object's clipped screen rect.
        /// </returns>
        public override Rectangle GetClippedScreenRectangle()
        {
            // Handle the special case of the buttons on the tab scroll control.
            // We want to record the buttons just as they appear on the control, so don't clip by the parent's (the tab scroller's) clipping rect.
            ProxyTestObject parent = GetMappableParent();
            // GetMappableParent must return a parent here, since its object is read without a null
            // check.
            IWinControl actualParent = (IWinControl)parent.GetObject();
            // Buttons inside a page tab list use their full screen rectangle, so parts hidden by
            // the parent's clipping are still recorded.
            if (actualParent != null && (string)actualParent.ClassName == ".Pagetablist")
                return base.GetScreenRectangle();

            return base.GetClippedScreenRectangle();
        }

        /// <summary>
        /// Returns the testdata hashtable for all the factors of the button.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable testDataCollection = new HashtableEx();
            // Button test data holds only the text entry.
            testDataCollection.Add(GenericProxy.TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            return testDataCollection;
        }

    }
}
