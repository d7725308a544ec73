/*
 * Adapts the edit-control proxy to PDF text fields and reports the class name "PdfEditableText".
 * It offers two kinds of test data, the field's entered text and its name. It answers the name,
 * value, text and class properties from the wrapped control and defers any other property to
 * EditProxy.
 */
using System;
using System.Collections;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;
using Rational.Test.Ft;

namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary>
    /// Edit proxy for editable PDF text fields, with entered-text and textbox-name test data
    /// and its own class name.
    /// </summary>
    public class PdfEditableTextProxy: EditProxy
    {
        /// <summary>
        /// These keys are both the test data type names listed by GetTestDataTypes and the switch
        /// labels in GetTestData, so both places change together.
        /// </summary>
        protected const String TESTDATA_ENTERED_TEXT = "EnteredText";
        protected const String TESTDATA_TEXTBOX_NAME = "TextboxName";

        # region Constructors
        public PdfEditableTextProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) 
			: base(domain, channel, theTestObject) 
		{
		}
		# endregion Constructors


        # region EditProxyMethodsToOverride
        
		public override string GetObjectClassName()
		{
			return "PdfEditableText";
		}

        # endregion EditProxyMethodsToOverride


        # region  test data support

        /// <summary>
        /// Descriptions are read from the message resources as each instance is built and paired
        /// with the keys above.
        /// </summary>
        protected string TESTDATA_ENTERED_TEXT_DESCRIPTION = Message.Fmt("pdfsupport.pdfeditabletextproxy.enteredtext");
		protected string TESTDATA_TEXTBOX_NAME_DESCRIPTION = Message.Fmt("pdfsupport.pdfeditabletextproxy.textboxname");

		public override Hashtable GetTestDataTypes() 
		{
			Hashtable dataTypes = new HashtableEx();
			dataTypes.Add(TESTDATA_ENTERED_TEXT, TESTDATA_ENTERED_TEXT_DESCRIPTION);			
			dataTypes.Add(TESTDATA_TEXTBOX_NAME, TESTDATA_TEXTBOX_NAME_DESCRIPTION);
			return dataTypes;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData retVal = null;
			string val = null;

			switch (testDataType) 
			{
				case TESTDATA_ENTERED_TEXT:
					val = theTestObject.Text;
					break;
				case TESTDATA_TEXTBOX_NAME:
					val = theTestObject.Name;
					break;
			}

            // A null value, including one from an unknown type name, yields a single space rather
            // than null, so the caller always receives a TestDataText; e.g. a field whose Text is
            // null gives " ".
            retVal = ( val == null ) ? new TestDataText(" ") : new TestDataText(val);

			return retVal;
		}

		# endregion test data support

		public override object GetProperty(string propertyName)
		{
			/*
			 * a place where we can fake a property or two, or simply
			 * display some other property...
			 */
			IWinControl theNeighborTestObject = (IWinControl)this.GetObject();

            // string.Equals is case-sensitive here, so a name differing only in case falls through
            // to the base lookup.
            if (propertyName.Equals(PropertyNames.PROPERTY_NAME))
            {
                return theNeighborTestObject.Name;
            }
            else if (propertyName.Equals(PropertyNames.PROPERTY_VALUE) || propertyName.Equals(PropertyNames.PROPERTY_TEXT))
            {
                return theNeighborTestObject.Text;
            }
            else if ( propertyName.Equals( PropertyNames.PROPERTY_CLASS ) )
            {
                // Matches GetObjectClassName, so the class property and the reported class name
                // agree.
                return "PdfEditableText";
            }

			return base.GetProperty(propertyName);
		}


    }
}
