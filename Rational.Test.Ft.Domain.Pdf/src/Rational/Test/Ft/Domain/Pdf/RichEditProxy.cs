/*
 * Extends the edit-control proxy for rich edit controls, reading the font and the selection
 * through RichEditLayer with the control's window handle. The font is fetched live each time, both
 * alone and inside the full property table, where it replaces any value the base put there. Test
 * data covers the selected text and the base's full text; any other type yields null.
 */
using System;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys;
using System.Collections;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Pdf
{
    [Supports(SupportedElement.RICHEDIT)] //42
    public class RichEditProxy : EditProxy, IText
    {
        public RichEditProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
        {
        }

        public override string GetDescriptiveName()
        {
            return "RichEdit";
        }

        public override string GetTestObjectClassName()
        {
            return "TextGuiSubitemTestObject";
        }

        public override object GetProperty(string propertyName)
        {
            IntPtr hwnd = theTestObject.HWND;

            // Only the font name is served here. Every other property name falls through to the
            // edit base.
            if (propertyName.Equals(PropertyNames.PROPERTY_FONT))
            {
                return RichEditLayer.GetFontInfo(hwnd);
            }
            else
            {
                return base.GetProperty(propertyName);
            }

        }

        public override Hashtable GetProperties()
        {

            Hashtable props = base.GetProperties();

            // The old entry must go first because Hashtable.Add throws when the key is already
            // present.
            if (props.ContainsKey(PropertyNames.PROPERTY_FONT))
            {
                props.Remove(PropertyNames.PROPERTY_FONT);
            }

            // This calls the override above, so the table holds the same live font value as a
            // single lookup would.
            props.Add(PropertyNames.PROPERTY_FONT, GetProperty(PropertyNames.PROPERTY_FONT));

            return props;
        }

        public override ITestData GetTestData(string testDataType)
        {
            IntPtr hwnd = theTestObject.HWND;
            ITestData result = null;

            switch (testDataType)
            {
                case TESTDATA_SELECTED:
                    // The selection is read straight from the control by its handle, not from the
                    // base proxy.
                    result = new TestDataText(RichEditLayer.GetSelectedText(hwnd));
                    break;
                case TESTDATA_TEXT:
                    result = base.GetTestData(testDataType);
                    break;
            }

            return result;
        }

    }
}
