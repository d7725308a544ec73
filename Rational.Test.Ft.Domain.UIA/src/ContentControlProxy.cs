using System;
using System.Collections;
using System.Windows.Automation;
using System.Windows;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain.UIA;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// Summary description for ContentControlProxy.
	/// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class ContentControlProxy : AutomationElementProxy
	{
		#region TESTDATA_CONSTANTS
		//Declare a constant for each testdata that you will return.
		protected const string TESTDATA_TEXT_CONTENT = "textcontent";
		
        // Need this to replace with Text from Content.
		protected const string TEXTPROPERTY = "Text";
		#endregion

		#region TESTDATA_DESCRIPTIONS
		//Define/retrieve the description for each testdata that you will return.
		protected readonly string TESTDATA_TEXT_CONTENT_DESCRIPTION = Message.Fmt("wpf.contentcontrol.datavp_textcontent");
		#endregion

        public ContentControlProxy(UIATestDomainImplementation domain, object theTestObject ): base(domain,theTestObject)
        {
            if (FtDebug.DEBUG)
            {
                // Reading myTestObject here relies on the base constructor having set it.
                debug.debug("Content control proxy:" + myTestObject.Current.ControlType.ProgrammaticName);
            }
        }


        /// <summary>
        /// Content controls are always added to the object map.
        /// </summary>
        public override bool ShouldBeMapped()
        {
            return true;
        }
		#region Methods
		/// <summary>
		/// Gets the text content of the element. Returns an empty string by default.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		protected virtual string GetTextContent(object element)
		{
			return string.Empty;
		}

		#region IProxy methods
        /// <summary>
		/// Gets the test data list available on this proxy.
		/// </summary>
		/// <returns>A <see cref="HashTable"/> of test data labels ids supported by this proxy and the corresponding <see cref="ObjectVerificationTestDataDescription"/> for the testdata id.</returns>
		public override Hashtable GetTestDataTypes()
		{
            if (FtDebug.DEBUG)
            {
                debug.debug("Content Control, GetTestDataTypes");
            }
            
            Hashtable ht = base.GetTestDataTypes();
			ht.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
			
            return ht;
		}	
		
		/// <summary>
		/// Returns the testdata for corresponding testdataid.
		/// </summary>
		/// <param name="testDataType">
		/// The testdataid as <see cref="System.String"/> for which
		/// the testdata needs to be retrieved. 
		/// </param>
		/// <returns>
		/// Testdata as <see cref="ITestData"/> object for the testdataid passed in.
		/// </returns>
		public override ITestData GetTestData(string testDataType) 
		{           
            if (FtDebug.DEBUG)
	        {
		        debug.debug("Content Control, GetTestData : " + testDataType);
            }
            
            ITestData retVal = null;
			if (testDataType == TESTDATA_TEXT)
			{
                // Text test data concatenates all text found under the element, unlike the Text
                // property.
                retVal = new TestDataText(UIAHelper.GetConcatenatedTextData(myTestObject));
            }
			else
			{
				retVal = base.GetTestData(testDataType);
			}
            
            if (FtDebug.DEBUG)
            {
                debug.debug("Content Control, GetTestData2 : " + retVal);
            }
            
            return retVal;
		}

		/// <summary>
		/// Gets the text data of the content control.
		/// </summary>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual string[] GetContentData(bool textOnly)
		{
            if (FtDebug.DEBUG)
            {
                debug.debug("ContentControl, get content data:"+textOnly);
            }
            
            return UIAHelper.GetTextData(myTestObject);
		}

        protected string GetContentDataInStringFormat(bool textOnly)
        {
            // This takes only the first entry, so an empty array from GetTextData throws
            // IndexOutOfRangeException.
            return GetContentData(textOnly)[0];
        }

		/// <summary>
		/// Gets the properties of the _window.
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public override object GetProperty(string propertyName)
		{
			object ret = null;
			if (propertyName == TEXTPROPERTY)
			{
				ret = GetContentDataInStringFormat(true);
			}
			else
			{
				ret =  base.GetProperty(propertyName);
			}

			return ret;
		}
        
		
		#endregion
		/// <summary>
		/// Gets the identifier that can be used to identify this element programmatically
		/// </summary>
		/// <returns></returns>
        public override string GetDescriptiveName()
        {
            if (FtDebug.DEBUG)
            {
                debug.debug("Content control, getdescriptivename");
            }

            String retName = null;
            string text = null ;
            object[] candidates = GetContentData(true);
            if (candidates != null && candidates.Length > 0)
            {
                text =  candidates[0].ToString();
            }
            // An empty or whitespace-only first text falls back to the base name.
            if (text == null || text.Trim().Length == 0)
            {
                retName = base.GetDescriptiveName();
            }
            else
            {
                // The name is built from the text, with 128 as the length limit passed to
                // GetIdentifier.
                retName = ProxyUtilities.GetIdentifier(text, 128);
            }

            if (FtDebug.DEBUG)
            {
                debug.debug("Content control, getdescriptivename2 : " + retName);
            }
            return retName;
        }

		#endregion
    }
}
