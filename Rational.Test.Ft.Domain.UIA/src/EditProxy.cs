using System;
using System.Collections;
using System.Windows.Automation;

using Rational.Test.Ft.Domain.UIA;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft;
using Rational.Test.Ft.Object.Interfaces;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// Summary description for EditProxy.
	/// </summary>
    public class EditProxy : AutomationElementProxy, IText
	{
		public EditProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject)
		{
            // This re-sets the element field from the raw object. An object that is not an
            // AutomationElement throws InvalidCastException.
            this.myTestObject = (AutomationElement)theTestObject;
		}
		#region IProxy methods

		/// <summary>
		/// overriding method implementation of base class AutomationElementProxy's GetRole.
		/// This is because for TextBox the AutomationElement.Current.ControlType.ProgrammaticName
		/// returns Text.
		/// </summary>
		/// <returns></returns>
		public override string GetRole()
		{
			return "Text";
		}

		/// <summary>
		/// overriding role cause the AP we have tested with uses the same role for
		/// EditBox and CustomControl
		/// </summary>
		/// <returns></returns>
		public override string GetTestObjectClassName()
		{
			return "TextGuiSubitemTestObject";
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable ht = base.GetTestDataTypes();

            // Password boxes do not offer text as test data. This relies on the ClassName
            // "PasswordBox".
            if (!myTestObject.Current.ClassName.Equals("PasswordBox"))
                ht.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);

			return ht;
		}

		public override ITestData GetTestData(String testDataType)
		{
			ITestData retVal = null;

			if (testDataType == TESTDATA_TEXT)
				retVal = new TestDataText(GetText());
			else
				retVal = base.GetTestData(testDataType);

			return retVal;
		}
		#endregion

		#region Text methods
        
		private bool IsEditable()
		{
			bool isEditable = false;
			ValuePattern customPattern = AutomationHelper.GetControlPattern(myTestObject,
				ValuePattern.Pattern) as ValuePattern;
			if (customPattern != null)
			{
            	// Reading IsReadOnly can throw InvalidOperationException, and this is logged and
            	// treated as not editable.
            	try
				{
                    isEditable = !customPattern.Current.IsReadOnly;
				}
				catch (InvalidOperationException ex)
				{
					debug1.Error(ex.Message);
				}
			
			}
			return isEditable;
		}

		/// <summary>
		/// Adds the data drivable commands of the base class.
		/// </summary>
		protected override void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
		{
			//we will always generate a data driven commmand to set the Text. This is the default behavior.
			//If you do not want this behavior then override this method in your proxy and simply do not 
			//call it.
            base.AddDataDrivableCommands(proxy, commands, includeChildren);
		}

		public override MethodSpecification GetDataDrivableCommand()
		{
            // Read-only edits produce no data-driven command.
            if (!IsEditable()) 
                return null;
                
            //use the AutoGenerate feature here to pass the args as datapool references
			MethodSpecification ms = MethodSpecification.ProxyMethod(this, "SetText", 
                new object[]{MethodSpecification.DatapoolRef(GetText())});
            return ms;
        }

		/// <summary>
		/// This is how you do a get text. Using Value Pattern.
		/// 
		/// </summary>
		/// <returns></returns>
        public string  GetText()
        {
            string retText = string.Empty;
        	
            //this is how you do a get text Using ValuePattern.
            ValuePattern customPattern = AutomationHelper.GetControlPattern(myTestObject,
				ValuePattern.Pattern) as ValuePattern;
            if (customPattern != null)
            {
				try
				{
					retText = customPattern.Current.Value;
				}
				catch (InvalidOperationException ex)
				{
					debug1.Error(ex.Message);
				}
            }
            return retText;
		}

		/// <summary>
		/// Sets a value in the text box.
		/// </summary>
		/// <param name="text"></param>
		public void SetText(string text)
		{
            //Click will take care of setting the focus first
            //ValuePattern.SetValue() does not set the focus correctly.           
            Click();

            ValuePattern customPattern = AutomationHelper.GetControlPattern(myTestObject,
				ValuePattern.Pattern) as ValuePattern;
			if (customPattern != null)
			{
				try
				{
					// SetValue can throw InvalidOperationException, for example on a read-only
					// control. It is logged, not thrown.
					customPattern.SetValue(text);
				}
				catch (InvalidOperationException ex)
				{
					debug1.Error(ex.Message);
				}
			}
			else
			{
				debug1.Error("ValuePattern null for Edit Control");
			}
		}

		#endregion
    }
}
