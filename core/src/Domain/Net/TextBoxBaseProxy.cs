/*
 * Offers a WinForms text box's whole text and its selected text as two kinds of test data, each
 * read from the control when asked; other kinds go to the control proxy's handling.
 */
using System.Collections;
using System.Windows.Forms;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a WinForms text box: its text and selected text are its test data.
	/// </summary>
	public class TextBoxBaseProxy : ControlProxy
	{
		protected const string TESTDATA_TEXT = "text";
		protected const string TESTDATA_SELECTED_TEXT = "selectedText";

		public TextBoxBaseProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetRole()
		{
			return "Text";
		}

		public override Hashtable GetTestDataTypes()
		{
			// These keys are the case labels of GetTestData, so a new kind of data needs an entry
			// in both places.
			Hashtable testDataTypes = new HashtableEx();
			testDataTypes.Add(TESTDATA_TEXT, "the text");
			testDataTypes.Add(TESTDATA_SELECTED_TEXT, "the selected text");
			return testDataTypes;
		}

		public override ITestData GetTestData(string testDataType)
		{
			// An object that is not a TextBoxBase makes this cast throw InvalidCastException.
			TextBoxBase textBox = (TextBoxBase)theTestObject;
			switch (testDataType)
			{
				case TESTDATA_TEXT:
					return new TestDataText(textBox.Text);
				case TESTDATA_SELECTED_TEXT:
					return new TestDataText(textBox.SelectedText);
				default:
					return base.GetTestData(testDataType);
			}
		}
	}
}
