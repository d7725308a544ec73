/*
 * Presents a WPF RichTextBox as a text control. The whole text is read and written through a
 * TextRange spanning the first block to the last block. Selected text is reported as a separate
 * data type. Writing is refused on a read-only box, and a read-only box also has no data-driven
 * command.
 */
using System.Collections;
using System.Windows.Controls;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft;
using System.Windows.Documents;
using System.Windows;
namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary> Definition class for the tesdata of a WPF control. Please note that
    /// this is an internal class that should not be used outside the .NET Win
    /// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class RichTextBoxProxy : ControlWithSubobjectsProxy, IText
    {
        public RichTextBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        public override string GetRole()
        {
            return "Text";
        }

        /// <summary>
        /// Editability is the inverse of IsReadOnly; both SetText and GetDataDrivableCommand depend
        /// on it.
        /// </summary>
        public virtual bool IsEditable()
        {
            return !((RichTextBox)(theTestObject)).IsReadOnly;
        }

        public override string GetTestObjectClassName()
        {
            return WPFTEXTGUISUBITEMTESTOBJECT_CLASSNAME;
        }

        public virtual string GetText()
        {            
            FlowDocument docs = ((RichTextBox)(theTestObject)).Document;
            // The range runs from the first block's start to the last block's end, so it covers
            // every block in the document.
            TextPointer startPointer = docs.Blocks.FirstBlock.ElementStart;
            TextPointer endPointer = docs.Blocks.LastBlock.ElementEnd;
            TextRange docRange = new TextRange(startPointer, endPointer);
            string textValue = docRange.Text;
            // An empty string is returned in place of null text.
            if (textValue != null)
                return textValue;
            return string.Empty;
        }

        public virtual void SetText(string text)
        {            
            FlowDocument docs = ((RichTextBox)(theTestObject)).Document;
            TextPointer startPointer = docs.Blocks.FirstBlock.ElementStart;
            TextPointer endPointer = docs.Blocks.LastBlock.ElementEnd;
            // Refuses to edit a read-only box, and does so before any content changes.
            if (!IsEditable())
                throw new UnableToPerformActionException(Message.Fmt("net.textbox.read_only"));
            TextRange docRange = new TextRange(startPointer, endPointer);
            // Assigning Text replaces the content of the whole range with plain text.
            docRange.Text = text;
        }

        public virtual string GetSelectedText()
        {
            // Returns the text of the current selection, which is empty when nothing is selected.
            return ((RichTextBox)(theTestObject)).Selection.Text;
        }        

        public override Hashtable GetTestDataTypes()
        {
            Hashtable hashtable = base.GetTestDataTypes();
            hashtable.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
            hashtable.Add(TESTDATA_SELECTED_TEXT, TESTDATA_SELECTED_TEXT_DESCRIPTION);
            return hashtable;
        }

        public override ITestData GetTestData(string testDataType)
        {
            ITestData testData = null;
            debug.Debug("getting testdata: " + testDataType);
            // TESTDATA_SELECTED_TEXT and TESTDATA_TEXT are handled here; all other types go to the
            // base proxy.
            switch (testDataType)
            {
                case TESTDATA_SELECTED_TEXT:
                    testData = new TestDataText(GetSelectedText());
                    break;
                case TESTDATA_TEXT:
                    testData = new TestDataText(GetText());
                    break;
                default:
                    testData = base.GetTestData(testDataType);
                    break;
            }
            return testData;
        }

        public override Rational.Test.Ft.Sys.MethodSpecification GetDataDrivableCommand()
        {
            // A read-only box gives no command, so it is not data-driven.
            if (!IsEditable())
            {
                return null;
            }
            else
                return Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod(this, "SetText",
                    new object[] { Rational.Test.Ft.Sys.MethodSpecification.DatapoolRef(GetText()) });
        }        
    }
}
