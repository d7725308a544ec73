/*
 * Turns UI Automation elements into proxy test objects by choosing a proxy class from the
 * element's control type. The constructor loads a table that maps each Proxy2's class names to its
 * proxy type name. GetProxy first reuses any proxy already registered for the object, then looks
 * up the element's ControlType.ProgrammaticName, so those class names must match programmatic
 * names. A found type name is resolved once to a constructor taking (UIATestDomainImplementation,
 * Object) and cached in the same table, and elements with no usable entry get an
 * AutomationElementProxy.
 */
namespace Rational.Test.Ft.Domain.UIA {
    using System;
    using Rational.Test.Ft;
    using Rational.Test.Ft.Sys;
    using System.Collections;
    using System.Reflection;
    using Rational.Test.Ft.Script;
    using System.Windows.Automation;
    using Rational.Test.Ft.Util;

    /// <summary>
    /// Title: UIAProxyMap
    /// Description: An object that handles mapping between proxy and its associated UIAutomation element in its member TestObject
    /// </summary>
    [System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = false, Feature = ("rename all"))]
    public class UIAProxyMap {
		/// <summary>
		/// Values are either a proxy type name string or, once resolved, its ConstructorInfo;
		/// GetProxyConstructor handles both.
		/// </summary>
		private Hashtable mapFromClassNameToProxy;
        private RegisteredObjects registeredObjects;
        private Type[] proxyConstructorSignature;
        private static FtDebug debug = new FtDebug("UIAProxyMap");

        /**
         * Create UIAProxyMap
         * @param an Enumerator of proxies
         */
		public UIAProxyMap(IEnumerator proxies) {
			registeredObjects = TestContext.GetRunningTestContext().GetRegisteredObjects();

            mapFromClassNameToProxy = new Hashtable(100);

            InitializeProxyClassMap(proxies);

            // Set after the map is filled; only GetProxyConstructor reads it, so every proxy type
            // needs a constructor with exactly these two parameter types.
            proxyConstructorSignature = new Type[] {typeof(UIATestDomainImplementation), typeof(Object) };
        }

        /**
         * Only add proxies to the class map.
         * @param an Enumerator of proxies
         */
		private void InitializeProxyClassMap(IEnumerator proxies) {
			while (proxies.MoveNext()) {
				Proxy2 p = (Proxy2) proxies.Current;
                ArrayList classes = p.GetClasses();
                int max = classes.Count;
                String proxyName = p.GetProxy();

				for (int i = 0; i < max; i++) {
					// Hashtable.Add throws on a duplicate key, so two proxies naming the same
					// class, or one listing it twice, make construction fail.
					mapFromClassNameToProxy.Add((String) classes[i], proxyName);
					if (FtDebug.DEBUG) {
						debug.Debug("\tclass[" + (String) classes[i] + "] proxy[" + proxyName + "]");
					}
				}
			}
        }

        private ConstructorInfo GetProxyConstructor(AutomationElement theTestObject) {
			string className = theTestObject.Current.ControlType.ProgrammaticName;
            if (FtDebug.DEBUG) {
				debug.Verbose("GetProxyConstructor called for for: {0}", className);
            }

			object proxy = mapFromClassNameToProxy[className];

            if (proxy == null) {
                if (FtDebug.DEBUG) {
					debug.Verbose("GetProxyConstructor can't find proxy for: {0}", className);
                }
                return null;
            }

            if (!(proxy is String))
                return (ConstructorInfo) proxy;

			string proxyName = (String)proxy;

			string n = FtReflection.GetQualifiedNameForType(proxyName);
            // The string entry stays in the map here, so the name is resolved again on every later
            // lookup.
            if (n == null)
            {
                debug.Error("GetProxyConstructor can't get qualified name for proxy: {0}", proxyName);
                return null;
            }
            else
            {
                if (FtDebug.DEBUG)
                {
                    debug.Verbose("GetProxyConstructor  qualified name - : {0}", n);
                }
                ConstructorInfo ci = FtReflection.GetConstructor(FtReflection.GetTypeForQualifiedName(n), proxyConstructorSignature);

                if (ci == null)
                {
                    debug.Warning("GetProxyConstructor - can't get proxy constructor for: {0}", n);
                    // Dropping the entry makes later lookups for this control type return null at
                    // once, so GetProxy falls back to AutomationElementProxy without retrying
                    // reflection.
                    mapFromClassNameToProxy.Remove(className);
                    return null;
                }
                else
                {
                    // Caching the constructor lets later calls return at the type check above
                    // without reflection.
                    mapFromClassNameToProxy[className] = ci;
                    return ci;
                }
            }
		}

        /**
         * GetProxy
         * Given the testobject - return a proxy instance.
         * @return the newly created proxy
         */
		public ProxyTestObject GetProxy(UIATestDomainImplementation domain, Object theTestObject) {
            if (FtDebug.DEBUG && theTestObject is AutomationElement)
            {
				debug.Debug("GetProxy Called for : " + ((AutomationElement)theTestObject).Current.ControlType.ProgrammaticName);
            }

            // The registry is checked before the type test, so an already registered object is
            // returned whatever its type.
            ProxyTestObject pto = registeredObjects.FindObject(theTestObject);
            if (pto != null) {
				if (FtDebug.DEBUG) {
					debug.debug("GetProxy, registered already.");
                }
                return pto;
            }

            Type testObjectType = theTestObject.GetType();

			if (!(theTestObject is AutomationElement)) {
                return null;
            }


            if (FtDebug.DEBUG) {
				debug.Debug("GetProxy, constructing new proxy for : " + ((AutomationElement) theTestObject).Current.ControlType.ProgrammaticName);
            }

            ConstructorInfo ci = GetProxyConstructor((AutomationElement) theTestObject); 

            if (ci != null) {
                    pto = (ProxyTestObject) FtReflection.InvokeConstructor(ci, new Object[] { domain, theTestObject });
            }
            else {
                // Control types with no mapped or constructible proxy still get the generic
                // AutomationElementProxy.
                pto = new AutomationElementProxy(domain, theTestObject); 
            }

			if (pto != null) {
				pto.RegisterTransiently();
			}
            
            return pto;
        }

	}
}
