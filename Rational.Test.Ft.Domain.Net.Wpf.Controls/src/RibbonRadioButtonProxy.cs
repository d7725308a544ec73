/*
 * Adapts a WPF ribbon radio button to the test framework by putting its Label first. The label
 * drives the descriptive name, the Text property and the text or content test data, and the
 * inherited radio-button behaviour is used whenever the label is null or blank.
 */
using System;
using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Controls.Ribbon;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    // Thread affinity
    [ThreadingModel(ThreadingModel.STA)]

    public class RibbonRadioButtonProxy : RadioButtonProxy
    {
  
        /// <summary>
        /// Set only when the wrapped object is a RibbonRadioButton; the overrides below read it
        /// without a null check.
        /// </summary>
        private RibbonRadioButton ribbonRadioButton;
        private FtDebug debug = new FtDebug("RibbonRadioButtonProxy");

        public RibbonRadioButtonProxy(NetTestDomainImplementation domain,
                                 IChannel channel,
                                 object theTestObject) :
            base(domain, channel, theTestObject)
        {
            if (theTestObject is RibbonRadioButton)
            {
                ribbonRadioButton = theTestObject as RibbonRadioButton;
            }
        }

        /// <summary>
        /// A label that is non-blank after trimming is passed with 128 to
        /// ProxyUtilities.GetIdentifier; otherwise the inherited name is used.
        /// </summary>
        public override string GetDescriptiveName()
        {
            String label = ribbonRadioButton.Label;
            if ((label == null) || (label.Trim().Length == 0))
            {
                return base.GetDescriptiveName();
            }
            return ProxyUtilities.GetIdentifier(label, 128);
        }

        /// <summary>
        /// Text returns the label whenever it is non-null, even if it is empty; only a null label
        /// or another property name reaches the base.
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            if (propertyName.Equals("Text"))
            {
                String label = ribbonRadioButton.Label;
                if (label != null)
                {
                    return label;
                }

            }
            return base.GetProperty(propertyName);
        }

        /// <summary>
        /// For textcontent and content, a non-blank label becomes the first element, followed by
        /// the base content data (text only for textcontent). For example, the label Bold with base
        /// data [B] gives [Bold, B]. The combined list is copied into a String array before being
        /// wrapped as a TestDataList. A null or blank label, or any other type, defers to the base.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            if (testDataType.Equals("textcontent") ||
                testDataType.Equals("content"))
            {
                String content = null;
                String label = ribbonRadioButton.Label;
                content = label;
                if ((label != null) && (content.Trim().Length > 0))
                {
                    ArrayList clist = new ArrayList();
                    clist.Add(content);

                    object[] otherContent = null;
                    if (testDataType.Equals("textcontent"))
                    {
                        otherContent = base.GetContentData(true);
                    }
                    else if (testDataType.Equals("content"))
                    {
                        otherContent = base.GetContentData(false);
                    }

                    if (otherContent != null)
                    {
                        clist.AddRange(otherContent);
                    }
                    if (clist.Count > 0)
                    {
                        object[] data = new String[clist.Count];
                        otherContent = data;
                        clist.CopyTo(otherContent);
                    }

                    return new TestDataList(new TestDataElementList(otherContent));
                }
                else
                {
                    if (FtDebug.DEBUG)
                        debug.verbose("Button's label null or empty , will get testdata from base");

                    return base.GetTestData(testDataType);

                }

            }
            else
            {
                return base.GetTestData(testDataType);
            }

        }
    }
}
