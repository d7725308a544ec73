using System;
using System.Collections;
using System.Windows.Automation;
using System.Diagnostics;
using Microsoft.Win32;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.UIA { 
	/// <summary>
	/// Represents the implementation of the top-level test domain.
	/// </summary>
    /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="UIATestDomainImplementation.cs"]/Clsty/.' />
	public class UIATestDomainImplementation : TestDomainImplementation
	{
        /// <summary>
        /// This will be the UIA element that we are using to base our search on.
        /// When using a WPF app/silverlight this will be the desktop since the WPF/Silverlight content is contained within windows.
        /// When performing recording scripts for XBAPS, this will be the XBAPS top level window
        /// </summary>
        private AutomationElement rootElement;

        /// <summary>
	    /// The proxy map is made up of all the proxies that have been registered by the WPF framework.
	    /// </summary>
        private UIAProxyMap proxyMap;

        private static FtDebug debug = new FtDebug("UIATestDomainImplementation");

        /// <summary>
	    /// Constructs an instance of this class.
	    /// </summary>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="UIATestDomainImplementation"]/Overlds[@Id="0"]/.' />
        public UIATestDomainImplementation()
            : base("UIA")
		{
			if(FtDebug.DEBUG)
				debug.Debug(string.Format("UIATestDomainImplementation created in process {0}", Process.GetCurrentProcess().ProcessName));
            debug.Debug("UIA Domain created");
        }

        /// <summary>
        /// Lazily resolves the element that all top-level searches start from, located by the name
        /// of the process read from the registry.
        /// </summary>
        private AutomationElement RootElement
        {
            get
            {
                if (rootElement == null)
                {
                    // Resolved once and then cached, so a root found under the wrong process stays
                    // in use for the life of this domain instance.
                    string parentProcessName = getParentXBAPProcessName();
                    rootElement = UIAHelper.FindElementByProcessName(parentProcessName);
                }
                return rootElement;
            }
        }

        /// <summary>
        /// Falls back to "iexplore" when the registry key or value is absent; the returned name is
        /// passed to the process lookup unchanged.
        /// </summary>
        private static string getParentXBAPProcessName()
        {
            // The following key will be set at install time on client machine
            // so the domain will know what process the XBAP was launched witin (there are currently
            // 2 choices: Internet Explorer, and the BOCKC, but we will default to IE)
            return (Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Rational Software\\Rational Test\\8",
                    "XBAP_Parent_Process_Name", "iexplore") ?? "iexplore").ToString();
        }

        /// <summary>
        /// Reconstitutes a previously-described UIA test object.
        /// </summary>
        /// <param name="describedObject">The described object.</param>
        /// <returns>The proxy object used to represent the UIA object.</returns>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="getDescribedObject"]/Overlds[@Id="0"]/.' />
        public override ProxyTestObject getDescribedObject(DescribedObject describedObject)
        {
			if(FtDebug.DEBUG)
				debug.Debug("getDescribedObject called ");
            // The ".window" property is stored as a long but is narrowed to int for the handle
            // match, so a handle above int range would not match any element.
            long description = (long)describedObject.GetProperty(".window");
            // Only the first match is used; with several elements sharing the same native handle,
            // the others are ignored.
            AutomationElementCollection elements = UIAHelper.FindChildrenByIntProperty(RootElement, AutomationElement.NativeWindowHandleProperty, (int)description, Automation.ControlViewCondition);
            if (elements != null && elements.Count > 0)
                return GetProxy(elements[0]);
            else
                return null;
        }

        /// <summary>
        /// Gets the default flags to use when recording domain-specific actions.
        /// </summary>
        /// <returns>mod</returns>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="GetActionRecordingFlags"]/Overlds[@Id="0"]/.' />
		public override int GetActionRecordingFlags() 
		{
			return 0 ;
		}

        /// <summary>
        /// Gets the proxy object that represents the test domain itself.
        /// </summary>
        /// <returns></returns>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="GetDomainProxy"]/Overlds[@Id="0"]/.' />
        public override DomainProxy GetDomainProxy()
		{
			return new UIADomainProxy(this);
		}

        /// <summary>
        /// Gets the name of this test domain implementation.
        /// </summary>
        /// <returns>UIA</returns>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="GetImplementationName"]/Overlds[@Id="0"]/.' />
		public override string GetImplementationName()
		{
			return GetName(); 
		}

        /// <summary>
        /// Fetches the proxy for the specified UIA object, using a cached proxy if possible.
        /// </summary>
        /// <param name="theObject">An AutomationElement object.</param>
        /// <returns>A proxy.</returns>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="GetProxy"]/Overlds[@Id="0"]/.' />
        public override ProxyTestObject GetProxy(object theObject)
		{
			// A null object stands for the domain itself, so callers get the domain proxy rather
			// than a mapped element proxy.
			if (theObject == null)
				return GetDomainProxy();
			else
                return proxyMap.GetProxy(this, theObject);
        }

        public override ProxyTestObject GetTopLevelObject(Rational.Test.Ft.Sys.Graphical.Window window)
        {
            // The window's handle becomes the automation element, so the proxy chosen depends on
            // how the proxy map classifies that element.
            AutomationElement automationElement = AutomationElement.FromHandle((IntPtr)window.GetHandle());

            return GetProxy(automationElement);
        }

        /// <summary>
        /// Returns null, not an empty enumerator, when no container collection is found, so callers
        /// must check for null.
        /// </summary>
        private IEnumerator getSilverlightTopLevelObjects()
        {
            IEnumerator elements = null;
            ProxyTestObject[] topLevelObjects = null;

            // When this process is itself the out-of-browser launcher, the root element is the
            // single top-level object instead of a search over named containers.
            if (string.Compare(Process.GetCurrentProcess().ProcessName, "sllauncher") == 0)
            {
                topLevelObjects = new ProxyTestObject[1];
                topLevelObjects[0] = GetProxy(RootElement);
            }
            else
            {
                // recursively walk the tree to get a list of SL containers..
                AutomationElementCollection silverlightCollection = UIAHelper.FindChildrenByName(RootElement, "Silverlight Control", ControlType.Window, Automation.ControlViewCondition);

                if (silverlightCollection != null)
                {
                    topLevelObjects = new ProxyTestObject[silverlightCollection.Count];
                    for (int i = 0; i < silverlightCollection.Count; ++i)
                    {
                        topLevelObjects[i] = GetProxy(silverlightCollection[i]);

                    }
                }
            }

            if (topLevelObjects != null)
            {
                elements = topLevelObjects.GetEnumerator();
            }

            return elements;
        }

        /// <summary>
        /// Same contract as the Silverlight search: null when no collection is found, otherwise one
        /// proxy per match in search order.
        /// </summary>
        private IEnumerator getXBAPTopLevelObjects()
        {
            IEnumerator elements = null;
            ProxyTestObject[] topLevelObjects = null;

            // Browser-hosted application windows are found by the "RootBrowserWindow" class name
            // under the root element.
            AutomationElementCollection xbapCollection = UIAHelper.FindChildrenByClassName(RootElement, "RootBrowserWindow", ControlType.Window, Automation.ControlViewCondition);

            if (xbapCollection != null)
            {
                topLevelObjects = new ProxyTestObject[xbapCollection.Count];
                for (int i = 0; i < xbapCollection.Count; ++i)
                {
                    topLevelObjects[i] = GetProxy(xbapCollection[i]);
                }
            }

            if (topLevelObjects != null)
            {
                elements = topLevelObjects.GetEnumerator();
            }

            return elements;
        }

        /// <summary>
        /// Gets all the top-level application windows.
        /// </summary>
        /// <returns>An enumeration of top-level windows</returns>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="GetTopLevelObjects"]/Overlds[@Id="0"]/.' />
		public override IEnumerator GetTopLevelObjects()
		{
            IEnumerator elements = null;

            // The choice between the two searches is made on every call, so each call reflects the
            // current host kind.
            if (Rational.Test.Ft.Sys.NetInfest.IsSilverlightApp())
            {
                elements = getSilverlightTopLevelObjects();
            }
            else
            {
                elements = getXBAPTopLevelObjects();
            }
            
			return elements;
		}

        /// <summary>
        /// Called by the framework to register a collection of proxies.
        /// They may be accessed through the proxy map.
        /// </summary>
        /// <param name="proxies">Enumerator for the proxies.</param>
        /// <include file="TestObjects/BtsTestObjectsWPF_4.2_SL_3.0/UIADomain/UIATestDomainImplementation.xml" path='Rational/Elem[@Name="uiatestdomainimplementation"]/Excl[@DomName="UIA"]/Memb[@Name="RegisterProxies"]/Overlds[@Id="0"]/.' />
        public override void RegisterProxies(IEnumerator proxies)
		{
			debug.Debug("RegisterProxies called ");
            // Each call replaces the whole map, so proxies from an earlier registration are no
            // longer used.
            proxyMap = new UIAProxyMap(proxies);
		}
		

	}

}
