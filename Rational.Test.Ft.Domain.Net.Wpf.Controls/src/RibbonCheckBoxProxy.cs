/*
 * Wraps a WPF RibbonCheckBox as a check box. Its Label supplies the Text property, the descriptive
 * name and the first entry of content test data; everything else comes from CheckBoxProxy.
 */
using System;
using System.Collections;
using System.Windows.Controls.Ribbon;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Summary description for RibbonCheckBoxProxy.
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class RibbonCheckBoxProxy : CheckBoxProxy
    {
        RibbonCheckBox ribbonCheckBox;

        public RibbonCheckBoxProxy(Rational.Test.Ft.Domain.Net.NetTestDomainImplementation domain, IChannel channel,
            object theTestObject) :base (domain, channel, theTestObject)
        {
            // Set only for a RibbonCheckBox; otherwise the field stays null.
            if (theTestObject != null && theTestObject is System.Windows.Controls.Ribbon.RibbonCheckBox)
                ribbonCheckBox = theTestObject as System.Windows.Controls.Ribbon.RibbonCheckBox;
        }

        public override string GetRole()
        {
            return ("CheckBox");
        }

        public override object GetProperty(string propertyName)
        {
            if (propertyName.Equals("Text"))
            {
                // A null label falls through to the base lookup; an empty label is returned as is.
                string label = (ribbonCheckBox.Label);
                if (label != null)
                    return label;
            }

            return (base.GetProperty(propertyName));

        }

        public override string GetDescriptiveName()
        {
            string label = ribbonCheckBox.Label;
            // Only a null label falls back to the base name. An empty or whitespace label is still
            // passed to GetIdentifier.
            if (label != null)
                return ProxyUtilities.GetIdentifier(label);
            return base.GetDescriptiveName();
        }

        public override ITestData GetTestData(string testDataType)
        {
            // Only "textcontent" and "content" are handled here; all other types go to
            // CheckBoxProxy.
            if (!testDataType.Equals("textcontent") && !testDataType.Equals("content"))
                return base.GetTestData(testDataType);
            else
            {
                string ribbonbuttonlabel = null;

                // Getting the ribboncheckbox text Label.
                string label = (ribbonCheckBox.Label);
                if (label != null)
                    ribbonbuttonlabel = label;

                // A null or whitespace-only label skips the list below and uses the base test
                // data.
                if (label != null && ribbonbuttonlabel.Trim().Length > 0)
                {
                    // For TESTDATA_TEXTCONTENT_DESCRIPTION and  TESTDATA_CONTENT_DESCRIPTION returning the label as a part 
                    // of the test object data
                    //
                    ArrayList list = new ArrayList();
                    // The label leads the list. For example, label "Bold" with one content entry
                    // gives ["Bold", entry].
                    list.Add(ribbonbuttonlabel);
                    object[] itemData = null;
                    if (testDataType.Equals("textcontent"))
                    {

                        // "textcontent" requests text only; "content" requests full content data.
                        itemData = GetContentData(true);//Get with getText set to true.

                    }
                    else if (testDataType.Equals("content"))
                    {
                        itemData = GetContentData(false);//Get with getText set to false
                    }

                    if (itemData != null)
                        list.AddRange(itemData);

                    if (list.Count > 0)
                    {
                        // The label guarantees at least one entry, so this copy always runs. The
                        // array length is one plus the number of content entries.
                        itemData = new string[list.Count];
                        list.CopyTo(itemData);
                    }

                    return new TestDataList(new TestDataElementList(itemData));

                }

                else
                {
                    // Incase label is null or empty , get testdata from its base class.
                    
                    return (base.GetTestData(testDataType));
                }
            }
        }
    }
}
