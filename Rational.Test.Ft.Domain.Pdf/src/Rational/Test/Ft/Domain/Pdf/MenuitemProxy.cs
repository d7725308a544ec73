using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.Pdf
{

    /// Proxy class for Menuitem type objects.

    [SupportsAttribute(SupportLevel.INDEPENDENT)]
    [SupportsAttribute(SupportLevel.DISTRIBUTED)]
    public class MenuitemProxy : MenuCommon
	{
        /// <summary> Property for the number of submenu items
        /// </summary>
        public new const String PROPERTY_NUMOFSUBMENUITEM = ".numSubMenuItem";

		// ===========================
        // CONSTRUCTORS / DESTRUCTOR
        // ===========================

		/// Constructor
		public MenuitemProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
		{
		}


		// ===========================
		// PUBLIC METHODS
		// ===========================

        // override this method as we do not want to mapped a system menu
		public override bool ShouldBeMapped()
		{
            // The system menu is kept out of the object map; every other menu item is mapped.
            return !GetDescriptiveName().Equals("System");
        }

		public override String GetRole()
		{
			return "MenuItem";
		}

        /// <summary>Process the <see cref="IMouseActionInfo"/> object.</summary>
        ///
        /// <param name="action">an instance of <see cref="IMouseActionInfo"/> object</param>

		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
            // The filter is set before delegating, so whichever proxy ends up handling the action
            // sees it as a menu item event.
            action.SetMouseEventFilter(MouseEventsToFilter.MENUITEM);
			// The nearest enclosing popup takes precedence; when one exists, neither the menubar
			// nor the direct parent sees the action.
			MenupopupProxy menuPopup = GetMenupopupProxy();
			if (menuPopup != null)
			{
				menuPopup.ProcessMouseEvent(action);
				return;
			}
            // Without a popup, the menubar handles the action and then the direct parent is also
            // given it, so both run.
            MenubarProxy menubarProxy = GetMenubarProxy();
            if (menubarProxy != null)
            {
                menubarProxy.ProcessMouseEvent(action);                
            }            
			ProxyTestObject parent = GetParent();
			if (parent != null)
			{
				parent.ProcessMouseEvent(action);
			}
        }

		/// <summary>
		/// Walks up the parent chain to the nearest popup ancestor; returns null when there is
		/// none.
		/// </summary>
		private MenupopupProxy GetMenupopupProxy()
		{
			ProxyTestObject proxy = GetParent();
			while (proxy != null && !(proxy is MenupopupProxy))
			{
				proxy = proxy.GetParent();
			}
			return (MenupopupProxy) proxy;
		}

		public override IntPtr GetHWnd()
		{
			return GetHWnd(this);
		}

		public override String[] GetMenuChildren(IntPtr hWnd, IntPtr hMenu, ProxyTestObject proxy)
		{
            // The base lookup is tried first; the control's own children are used only when it
            // yields null.
            String[] childNames = base.GetMenuChildren(hWnd, hMenu, proxy);
			if (childNames == null)
			{
                IWinControl control = (IWinControl)proxy.GetObject();
                IWinControl[] childControls = control.Children;
                if (childControls != null)
                {
                    childNames = new String[childControls.Length];
                    for (int i = 0; i < childControls.Length; i++)
                    {
                        Rectangle r = childControls[i].Rectangle;
                        // if the width and height of the rectangle is zero it is a seperator
                        if (r.Width == 0 && r.Height == 0)
                        {
                            // A null entry keeps separators in the array, so each index still
                            // matches the child's position in the menu.
                            childNames[i] = null;
                            continue;
                        }
                        childNames[i] = childControls[i].GetUsableName();
                    }
                }
			}
			return childNames;
		}

        public override IntPtr GetMenu(IntPtr hWnd)
		{
			// Stays zero when the parent is neither a popup nor a menubar.
			IntPtr hMenu = IntPtr.Zero;
			// get the parent proxy , this menuitem is supported by a menu popup or a menubar
			ProxyTestObject parent = GetParent();
            if (parent is MenupopupProxy)
            {
                hMenu = ((MenupopupProxy)parent).GetMenu(hWnd);                
            }
            else if (parent is MenubarProxy)
            {
                hMenu = ((MenubarProxy)parent).GetMenu(hWnd);
            }
			return hMenu;
		}

		public override Hashtable GetProperties()
		{
			Hashtable hashtable = base.GetProperties();
			object numItems = GetProperty(PROPERTY_NUMOFSUBMENUITEM);
			if (numItems != null)
			{
				hashtable.Add(PROPERTY_NUMOFSUBMENUITEM, numItems);
			}
			return hashtable;
		}

        /// <summary>Returns the value of the named property. </summary>
        ///
        /// <param name="propertyName">name of the property
        /// </param>
        /// <returns> value of the property
        /// </returns>

		public override object GetProperty(String propertyName)
		{
			object ret = null;
			// The count is computed only for items directly under a menubar; for any other parent
			// the result is null.
			if (propertyName.Equals(PROPERTY_NUMOFSUBMENUITEM))
			{
                object name = base.GetProperty(PropertyNames.PROPERTY_NAME);

                ProxyTestObject parent = GetParent();
                if (parent is MenubarProxy)
                {
                    IntPtr hWnd = GetHWnd();
                    IntPtr hMenu = GetMenu(hWnd);
                    int menuPos = 0;
                    object childObj = null;
                    // Without a menu handle the position is found through accessibility; otherwise
                    // it comes from the menu API.
                    if (hMenu == IntPtr.Zero)
                    {
                        // get the position of this menu item
                        menuPos = GetMenuItemPositionUsingAcc(new Text(name.ToString()), parent);
                    }
                    else
                    {
                        // get the position of this menu item
                        menuPos = GetMenuItemPositionUsingApi(new Text(name.ToString()), hWnd, hMenu, parent);
                    }
                    // get the sub menu of this menu , the submenu could be an intptr or a proxy rep. a popup menu
                    if (IsMenuItemEnabled(hMenu, menuPos, true, parent))
                    {

                        // A disabled item yields null, because the submenu is only queried for
                        // enabled items.
                        childObj = GetSubMenu(hMenu, menuPos, parent);
                        // ensure the right type of information is returned
                        if (childObj != null && (childObj is IntPtr  || childObj is ProxyTestObject))
                        {
                            // The submenu may come back as a handle or a proxy; whichever form it
                            // has is passed on and the other argument is zero or null.
                            ret = GetMenuItemCount(
                                childObj is IntPtr ? (IntPtr)childObj : IntPtr.Zero, 
                                childObj is ProxyTestObject ? (ProxyTestObject)childObj : null
                                );
                        }
                    }
                }
			}
			else
			{
				ret = base.GetProperty(propertyName);
			}
			return ret;
		}

        /// <summary>Returns the test data of the specified type of test data.</summary>
        ///
        /// <param name="testDataType">the test data type name
        /// </param>
        /// <returns> instance of a concrete implementation of <see cref="Rational.Test.Ft.Vp.ITestData"/>, or null if the test data type is unsupported.
        /// </returns>
        public override ITestData GetTestData(String testDataType)
		{
			ITestData testData = null;
			// Menu and properties data come from the shared menu channel actions; every other type
			// goes to the base class.
			switch (testDataType)
			{
				case TESTDATA_MENU:
				case TESTDATA_PROPERTIES:
					testData = MenuChannelActions.GetTestData(testDataType, this);
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			return testData;
		}
    }
}
