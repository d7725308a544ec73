/*
 * Exposes a WPF TextBox to the test framework: its text and selected text are offered as test data
 * types, its text can be read and written, and an editable box yields a data-driven command that
 * replays its current text through SetText. The wrapped object is cast to TextBox on each access,
 * and both setters refuse to write when IsEditable reports false.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net.Wpf;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Collections;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
/// <summary>
/// <p>Default .NET proxy class for .NET System.Windows.Controls.TextBox.</p> 
/// </summary>
[ThreadingModelAttribute(ThreadingModel.STA)]
public class TextBoxProxy : TextBoxBaseProxy, IText, ISetTextCallback
{
    public TextBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
        : base(domain, channel, theTestObject) 
    {

    }
    /// <summary>
    /// Extends the inherited table with two text entries; Hashtable.Add throws if the base table
    /// already holds either key.
    /// </summary>
    public override System.Collections.Hashtable GetTestDataTypes() {
			Hashtable types = base.GetTestDataTypes();
			types.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
			types.Add(TESTDATA_SELECTED_TEXT, TESTDATA_SELECTED_TEXT_DESCRIPTION);
			return types;
	  }
    
    public override ITestData GetTestData(string testDataType) {
        ITestData result = null;
        debug.Debug("getting testdata: " + testDataType);
        // Only the two text keys are handled here; any other key goes to the base proxy's
        // GetTestData.
        switch (testDataType){
            case TESTDATA_SELECTED_TEXT:
                result = new TestDataText(((TextBox)theTestObject).SelectedText);
				break;
            case TESTDATA_TEXT:
                result = new TestDataText(GetText());
				break;
			default:
				result = base.GetTestData(testDataType);
				break;
		}
		return result;
  }
    
  public virtual String GetText() 
   {
	    return ((TextBox)theTestObject).Text;
   }
  
    public virtual void SetText(String text)
	{
        // Both setters reject a read-only box with the same message before any assignment is made.
        if (!IsEditable())
        {
            throw new UnableToPerformActionException(Message.Fmt("net.textbox.read_only"));
        }
        ((TextBox)theTestObject).Text = text;
	}

    public virtual void SetTextOnObject(String text)
    {
        if (!IsEditable())
        {
            throw new UnableToPerformActionException(Message.Fmt("net.textbox.read_only"));
        }
        ((TextBox)theTestObject).Text = text;
    }
  
    public override Rational.Test.Ft.Sys.MethodSpecification GetDataDrivableCommand()
     {
        if (!IsEditable())
        {
            // A null result means a box that is not editable gets no data-driven command.
            return null;
        }
        // The current text becomes the datapool reference, and the command calls this proxy's
        // SetText by name with it, so the method name here must match SetText.
        object[] args = new object[] { Rational.Test.Ft.Sys.MethodSpecification.DatapoolRef(GetText()) };
        return Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod(this, "SetText", args);
   }
}
}
