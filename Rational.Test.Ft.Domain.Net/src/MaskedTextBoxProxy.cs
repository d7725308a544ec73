/*
 * Exposes a MaskedTextBox control to the test domain as a proxy that reports the "Text" role and
 * supplies verification-point data for the control's selected text or its whole text. The
 * constructor passes the raw object to the base proxy and also keeps a typed reference, which
 * GetTestData reads.
 */
namespace Rational.Test.Ft.Domain.Net
{
    using System;
    using System.Windows.Forms;
    using Rational.Test.Ft.Domain;
    using Rational.Test.Ft.Sys.Graphical;
    using Rational.Test.Ft;
    using Rational.Test.Ft.Sys;
    using Rational.Test.Ft.Util;
    using Rational.Test.Ft.Vp;
    using Rational.Test.Ft.Vp.Impl;
    
    /// <summary>Proxy for MaskedTextBox</summary>
	
    [ThreadingModel(ThreadingModel.NETTHREADED)]
	public class MaskedTextBoxProxy : TextBoxBaseProxy
    {
        //  The type-specific test object reference.
        protected MaskedTextBox myTestObject;

        public MaskedTextBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
        {
            // The cast throws InvalidCastException if the object is not a MaskedTextBox, so this
            // proxy can only be built around that control type.
            myTestObject = (MaskedTextBox)theTestObject;
        }

        public override string GetRole()
        {
            return "Text";
        }

        /// <summary>Return a DataVP test data item corresponding to the test data
        /// type ID.</summary>
        public override ITestData GetTestData(string testDataType)
        {
            ITestData result = null;

            if (testDataType == "selectedText")
            {
                result = new TestDataText(myTestObject.SelectedText);
            }
            else if (testDataType == "text")
            {
                result = new TestDataText(myTestObject.Text);
            }

            // Any other type ID, including null, returns null here rather than being passed on to
            // the base class.
            return result;
        }
    }
}
