/*
 * Presents a PasswordBox as an editable text control. Text data returns the actual Password value,
 * and repeat-character data returns the masking character. The data-driven command replays SetText
 * with the current password as its datapool value.
 */
using System.Windows.Controls;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Collections;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    public class PasswordBoxProxy : ControlProxy, IText
    {
        public PasswordBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        /// <summary>
        /// Reported as a plain text control, the same role RichTextBoxProxy uses.
        /// </summary>
        public override string GetRole()
        {
            return "Text";
        }

        public override string GetTestObjectClassName()
        {
            return WPFTEXTGUISUBITEMTESTOBJECT_CLASSNAME;
        }

        public override Hashtable GetTestDataTypes()
        {
            Hashtable hashtable = base.GetTestDataTypes();
            hashtable.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            hashtable.Add(TESTDATA_REPEAT_CHARACTER, TESTDATA_REPEAT_CHARACTER_DESCRIPTION);
            return hashtable;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData testVendorData = null;
            debug.Debug("getting testdata: " + testDataType);
            // Unrecognised data types go to the base proxy.
            switch (testDataType)
            {
                case TESTDATA_TEXT:
                    testVendorData = new TestDataText(GetText());
                    break;

                case TESTDATA_REPEAT_CHARACTER:
                    // The masking character is reported as a one-character string.
                    testVendorData = new TestDataText(((PasswordBox)theTestObject).PasswordChar.ToString());
                    break;

                default:
                    testVendorData = base.GetTestData(testDataType);
                    break;
            }
            return testVendorData;
        }

        /// <summary>
        /// A disabled box yields no command, so it is not data-driven.
        /// </summary>
        public override Rational.Test.Ft.Sys.MethodSpecification GetDataDrivableCommand()
        {
            if (IsEnabled())
            {
                // Records a call to this proxy's SetText, with the present password as the
                // datapool reference value.
                return Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod(this, "SetText",
                    new object[] { Rational.Test.Ft.Sys.MethodSpecification.DatapoolRef(GetText()) });

            }
            else
                return null;
        }

        public string GetText()
        {
            // Reads the unmasked password through the PasswordBox's Password property.
            return ((PasswordBox)(theTestObject)).Password;
        }

        public void SetText(string text)
        {
            ((PasswordBox)(theTestObject)).Password = text;
        }

    }
}
