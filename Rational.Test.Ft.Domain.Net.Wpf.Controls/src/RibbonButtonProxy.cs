/*
 * Exposes a WPF RibbonButton, whose Label supplies the Text property, the descriptive name and the
 * first entry of content test data. When the button sits inside a RibbonSplitButton or
 * RibbonSplitMenuItem, its mouse events go to that parent's proxy. The button is mapped only when
 * its parent control is a RibbonControl.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls.Ribbon;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// Summary description for RibbonButtonProxy.
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    class RibbonButtonProxy : ButtonBaseProxy
    {
        FtDebug dbg = new FtDebug("RibbonButtonProxy");
        RibbonButton ribbonButton;

        public RibbonButtonProxy(NetTestDomainImplementation domain, IChannel channel,
                                            object theTestObject) :
            base(domain, channel, theTestObject)
        {
            // Null when the wrapped object is not a RibbonButton, since "as" yields null.
            ribbonButton = theTestObject as RibbonButton;
        }

        public override object GetProperty(string propertyName)
        {
            // A null label falls through to the base lookup; an empty label is returned as is.
            if (propertyName.Equals("Text"))
            {
                string label = (ribbonButton.Label);
                if (label != null)
                    return label;
            }

            return (base.GetProperty(propertyName));

        }

        public override string GetDescriptiveName()
        {
            string label = ribbonButton.Label;
            // A null or whitespace-only label uses the base name; any other label goes through
            // GetIdentifier.
            if (label == null || label.Trim().Length == 0)
                return base.GetDescriptiveName();
            return ProxyUtilities.GetIdentifier(label);
        }

        public override string GetRole()
        {
            return "Button";
        }

 
        public override ITestData GetTestData(string testDataType)
        {
            // Only "textcontent" and "content" are handled here; every other type goes to the
            // base.
            if (!testDataType.Equals("textcontent") && !testDataType.Equals("content"))
                return base.GetTestData(testDataType);
            else
            {
                string ribbonbuttonlabel = null;

                // Getting the ribbonbutton text Label.
                string label = (ribbonButton.Label);
                if (label != null)
                    ribbonbuttonlabel = label;

                // A label with visible characters builds the list here. A null or whitespace label
                // sends the request to the base instead.
                if (label != null && ribbonbuttonlabel.Trim().Length > 0)
                {
                    // For TESTDATA_TEXTCONTENT_DESCRIPTION and  TESTDATA_CONTENT_DESCRIPTION returning the label as a part 
                    // of the test object data
                    //
                    ArrayList list = new ArrayList();
                    // The label always comes first, so the list has at least one entry and the
                    // count check below always passes.
                    list.Add(ribbonbuttonlabel);
                    object[] itemData = null;
                    if (testDataType.Equals("textcontent"))
                    {
                        
                        // "textcontent" asks GetContentData for text only; "content" asks for full
                        // content data.
                        itemData = GetContentData(true);//Get with getText set to true.
                        
                    }
                    else if (testDataType.Equals("content"))
                    {
                        itemData = GetContentData(false);//Get with getText set to false
                    }
                        
                    if(itemData != null)
                        list.AddRange(itemData);
                                       
                    if (list.Count > 0)
                    {
                        // Example: label "Paste" plus two entries from GetContentData gives a
                        // three-element string array with "Paste" first.
                        itemData = new string[list.Count];
                        list.CopyTo(itemData);
                    }
                  
                    return new TestDataList(new TestDataElementList(itemData));
                    
                }
                    
                else
                {
                    // Incase label is null or empty , get testdata from its base class.
                    if(FtDebug.DEBUG)
                        dbg.verbose("Button's label null or empty , will get testdata from base");
                    return (base.GetTestData(testDataType));
                }
            }
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG)
                debug.verbose("ProcessMouseEvent Called ");
            DependencyObject parentControl = GetParentControl(ribbonButton);
            // A button that is part of a split control hands the action to the split control's
            // proxy instead of processing it itself.
            if (parentControl is RibbonSplitButton || parentControl is RibbonSplitMenuItem)
            {
                ProxyTestObject parentProxyTO = null;
                parentProxyTO = domain.GetProxy(parentControl, channel);
                // If the domain returns no proxy for the parent, the event is dropped; the only
                // trace is a debug warning.
                if (parentProxyTO != null)
                {
                    if (FtDebug.DEBUG)
                        dbg.verbose("ParentTO " + parentProxyTO.GetType().ToString() + " going to process the mouseevent");

                    parentProxyTO.ProcessMouseEvent(action);
                }
                else
                {
                    if (FtDebug.DEBUG)
                        dbg.warning("ParentTO is null , the mouseevent will not be processed ");
                }
            }
            else 
            {
                if (FtDebug.DEBUG)
                    dbg.verbose("I will process the mouseevent myself");

                // Buttons not inside a split control are processed by ButtonBaseProxy.
                base.ProcessMouseEvent(action);
                return;
            }
        }


        public override bool ShouldBeMapped()
        {
            

            System.Windows.Controls.Control c = GetParentControl(ribbonButton);

            if (FtDebug.DEBUG)
                debug.verbose("ribbonButton- in shouldbemapped.Parent control " + (c != null ? c.GetType().ToString() : "<NULL>"));

            // Returns true only when the parent control is a RibbonControl; a null parent or any
            // other type gives false.
            if (c is RibbonControl)
                return true;

            return false;
        }
    }
}
