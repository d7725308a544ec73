/*
 * A button proxy that decides, from the control type of its UI Automation parent, which proxy
 * should stand for the button. When recording method specifications, a button inside a tree or
 * tree item is represented by its parent's proxy. When asked for a nested proxy, a button inside a
 * group is mapped to its enclosing data grid, and a button inside a slider, tree item, calendar or
 * scroll bar is mapped to that parent.
 */
using System;
using System.Windows;
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain.UIA;

using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;


using System.Windows.Interop;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	/// Summary description for ButtonProxy.
	/// </summary>
    public class ButtonProxy : ButtonBaseProxy, INestedControl
	{

		public ButtonProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject)
		{
		}

        #region INestedControl Members

        /// <summary>
        /// Returns false when the parent of this proxy's own test object is a tree or tree item.
        /// Otherwise it returns true. The element argument is not read.
        /// </summary>
        private bool IsProxyCandidate(AutomationElement element)
        {
            {
                string hostName = UIAHelper.GetParent(myTestObject).Current.ControlType.ProgrammaticName;
                if (hostName.Equals("ControlType.Tree") || hostName.Equals("ControlType.TreeItem"))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// For example, a button whose parent has the programmatic name "ControlType.TreeItem" is
        /// recorded through the tree item's proxy rather than through its own.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject testObject = null;
            if (!IsProxyCandidate(myTestObject))
            {
                
                AutomationElement hostWindow = UIAHelper.GetParent(myTestObject);
                testObject = domain.GetProxy(hostWindow);
                return testObject;
            }

            testObject = domain.GetProxy(myTestObject);
            return testObject;
        }

        /// <summary>
        /// Returns the mappable proxy that should stand in for this button, or null when the
        /// parent's control type matches none of the cases below.
        /// </summary>
        public ProxyTestObject UseNestedProxyForControl()
        {
            if (FtDebug.DEBUG)
            {
                debug.debug("ButtonProxy, UseNestedProxyForControl.");
            }

            AutomationElement myTestObjectParent = UIAHelper.GetParent(myTestObject);

            if (FtDebug.DEBUG)
            {
                debug.debug("ButtonProxy, UseNestedProxyForControl, get parent to find group : "+
                    myTestObjectParent.Current.ControlType.ProgrammaticName);
            }
            // this is to cater for navigation buttons present within DataGrid : start
            if (ControlType.Group.Equals(myTestObjectParent.Current.ControlType))
            {
                
                AutomationElement dataGridParent = UIAHelper.IsContainedInDataGrid(myTestObjectParent);
                return GetMappableProxy(dataGridParent);
            }
            
            
            //as of now case where is ButtonProxy is put on a slider's thumb 
            //this is addedto control the client area on click action in 
            //slider and rangeslider.

            //to take care of clicking a calendar date value
            if (ControlType.Slider.Equals(myTestObjectParent.Current.ControlType) ||
                ControlType.TreeItem.Equals(myTestObjectParent.Current.ControlType)||
                ControlType.Calendar.Equals(myTestObjectParent.Current.ControlType) || 
                ControlType.ScrollBar.Equals(myTestObjectParent.Current.ControlType))
            {
                return GetMappableProxy(myTestObjectParent);
            }

            return null;
        }
        #endregion
    }
}
