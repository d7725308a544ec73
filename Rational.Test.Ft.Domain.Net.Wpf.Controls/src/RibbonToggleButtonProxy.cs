/*
 * Represents a WPF RibbonToggleButton to the test domain, naming it and reporting Text and content
 * data from its Label. A button counts as mappable only when its nearest parent control is a
 * RibbonControl, and ProcessMouseEvent uses the same test. Such buttons handle their own mouse
 * events, while others pass each event to the first mappable proxy found further up the tree.
 * Screen bounds and the clickable point come from the button's automation peer.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Design;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;
using System.Windows.Shapes;
using System.Windows.Controls.Ribbon;
using System.Windows.Automation.Peers;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    /// <summary>
    /// This is a Proxy Class for a System.Windows.Controls.Ribbon.RibbonToggleButton Class.
    /// This proxy class supports Record and playback of Ribbon application
    /// </summary>
    [ThreadingModel(ThreadingModel.STA)]
    class RibbonToggleButtonProxy : ToggleButtonProxy
    {
        /// <summary>
        /// Typed view of the wrapped object used by all overrides except GetRole; null when the
        /// test object is not a RibbonToggleButton.
        /// </summary>
        private RibbonToggleButton toggleButton = null;

        private FtDebug dbg = new FtDebug("RibbonToggleButtonProxy");

        public RibbonToggleButtonProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            if (theTestObject is System.Windows.Controls.Ribbon.RibbonToggleButton)
            {
                toggleButton = theTestObject as System.Windows.Controls.Ribbon.RibbonToggleButton;
            }
        }

        public override object GetProperty(string propertyName)
        {
            if (propertyName.Equals("Text"))
            {
                String text = toggleButton.Label;
                // Any non-null Label is returned for Text, even an empty one; only a null Label
                // defers to the base property.
                if (text != null) return text;
            }
            return base.GetProperty(propertyName);
        }

        public override string GetDescriptiveName()
        {
            String strDescName = toggleButton.Label;
            if (strDescName == null || strDescName.Trim().Length == 0)
            {
                return base.GetDescriptiveName();
            }

            return ProxyUtilities.GetIdentifier(strDescName, 128);

        }

        public override string GetRole()
        {
            return "ToggleButton";
        }

        
        public override ITestData GetTestData(string testDataType)
        {
            // Only these two data types are built here, and only when the Label is not blank;
            // every other type, and a blank Label, goes to the base proxy.
            if (testDataType.Equals("textcontent") || testDataType.Equals("content"))
            {
                string identifier = toggleButton.Label;
                if (identifier != null && identifier.Trim().Length > 0)
                {
                    // The Label comes first, followed by content data: Label "Bold" with content
                    // data {"B"} gives the list ["Bold", "B"].
                    ArrayList values = new ArrayList();
                    values.Add(identifier);
                    object[] objects = null;
                    if (testDataType.Equals("textcontent"))
                    {
                        objects = this.GetContentData(true);
                    }
                    else if (testDataType.Equals("content"))
                    {
                        objects = this.GetContentData(false);
                    }
                    if (objects != null)
                    {
                        values.AddRange(objects);
                    }

                    // values holds at least the Label at this point, so objects is replaced by a
                    // string array of everything gathered.
                    if (values.Count > 0)
                    {
                        objects = new string[values.Count];
                        values.CopyTo(objects);
                    }
                    TestDataElementList list = new TestDataElementList(objects);
                    return new TestDataList(list);
                }
            }
            return base.GetTestData(testDataType);
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            if (FtDebug.DEBUG) UIElementProxy.debug.verbose("ProcessMouseEvent Called ");
            DependencyObject parent = GetParentControl(toggleButton);
            // Same condition as ShouldBeMapped: a button that is mapped itself handles the event
            // through ToggleButtonProxy.
            if (parent is RibbonControl)
            {
                if (FtDebug.DEBUG) dbg.verbose("I will process the mouseevent myself");
                base.ProcessMouseEvent(action);
            }
            else
            {
                // let anscestor process 
                ProxyTestObject ancestor = null;
                while (parent != null)
                {
                    if (parent is Visual)
                    {
                        ancestor = domain.GetProxy(parent, channel);
                        // The walk stops at the first Visual whose proxy is mappable; non-Visual
                        // objects are stepped over without a proxy lookup.
                        if (ancestor.ShouldBeMapped())
                        {
                            if (FtDebug.DEBUG) dbg.verbose("Found a Visual Parent that is mappable and will be used for processing mouse event");
                            break;
                        }
                    }
                    if (FtDebug.DEBUG) dbg.fatal("Going to get parent of " + parent.GetType());
                    parent = WpfUtil.GetParent(parent);
                }

                // If the walk ends without a mappable proxy, ancestor still holds the proxy of the
                // last Visual examined, which then gets the event; it is null only when no Visual
                // was met.
                if (ancestor != null)
                {
                    if (FtDebug.DEBUG) dbg.verbose("ParentTO " + ancestor.GetType().ToString() + " going to process the mouseevent");
                    ancestor.ProcessMouseEvent(action);
                    
                }
                else
                {
                    if (FtDebug.DEBUG) dbg.warning("ParentTO is null , the mouseevent will not be processed ");
                }
            }
        }

        /// <summary>
        /// Falls back to the ToggleButtonProxy bounds when the peer throws
        /// InvalidOperationException; coordinates are truncated to int.
        /// </summary>
        public override System.Drawing.Rectangle GetScreenRectangle()
        {
            try
            {
                RibbonToggleButtonAutomationPeer peer = new RibbonToggleButtonAutomationPeer(toggleButton);
                Rect rect = peer.GetBoundingRectangle();

                return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
            }
            catch (System.InvalidOperationException e)
            {
            }

            return base.GetScreenRectangle();
        }
        /// <summary>
        /// Unlike GetScreenRectangle, nothing here catches InvalidOperationException, so a failure
        /// from the peer reaches the caller.
        /// </summary>
        internal System.Windows.Point getClickablePoint()
        {
            RibbonToggleButtonAutomationPeer peer = new RibbonToggleButtonAutomationPeer(toggleButton);
            return peer.GetClickablePoint();
        }
        /**
        * Indicates whether the target should be mapped.
        * @return Boolean indicating whether the target should be mapped or not.
        */
        public override bool ShouldBeMapped() 
        {
            // Mappable only when the nearest parent control is a RibbonControl; a null parent or
            // any other control type gives false.
            Control parent = GetParentControl(toggleButton);

            if(FtDebug.DEBUG)
                debug.verbose("RibbonToggleButton- in shouldbemapped.Parent control " + ((parent!= null)?parent.GetType().ToString(): "<NULL>"));

            if ( parent is RibbonControl){
                return true;
            }
            return false;
        }
    }
}
