using System;
using System.Collections;
using System.Reflection;
using System.Diagnostics;

using Interop.SAPScripting;

using Rational.Test.Ft.Util;

using Rational.Test.Ft.Value;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Maps SAP GUI component type names to proxy class names, and after the first successful
	/// lookup to the cached proxy constructor for that name.
	/// </summary>
	public class SAPProxyMap
	{
		// contain key=sap domain test object class name to a proxy constructor
		// or key= proxy name to a proxy constructor if constructor has been initialized
		private Hashtable mapFromClassNameToProxy;
		private static FtDebug debug  = new FtDebug("SAPDomain");
		private RegisteredObjects registeredObjects;
		private Type [] proxyConstructorSignature;

		// context has not proxies for session and sapgui
		public SAPProxyMap(IEnumerator proxies)
		{
			registeredObjects = TestContext.GetRunningTestContext().GetRegisteredObjects();

			mapFromClassNameToProxy = new Hashtable(25);

			if(proxies != null)
			{
				while(proxies.MoveNext())
				{
					Rational.Test.Ft.Sys.Proxy2 proxy = (Rational.Test.Ft.Sys.Proxy2) proxies.Current;
					ArrayList classList = proxy.GetClasses();
					int size = classList.Count;
					
					String proxyName = proxy.GetProxy();
					for(int i = 0 ; i < size ; i++)
					{
						// Hashtable.Add throws on a duplicate key, so two registered proxies
						// claiming the same class make the constructor fail.
						mapFromClassNameToProxy.Add((String) classList[i], proxyName);
						debug.Verbose("\tclass[" + (String) classList[i] + "] proxy[" + proxyName + "]");
					}
				}

				// The signature is set only when proxies were supplied, so with a null enumerator
				// any later constructor lookup runs with a null signature.
				proxyConstructorSignature =  new Type [] {typeof(SAPTestDomainImplementation),typeof(IChannel),typeof(ProxyTestObject)};		
			}
		}

		/// <summary>
		/// Returns the already registered proxy for the object when there is one, otherwise builds
		/// one from its SAP type and registers it transiently. Returns null for null or
		/// non-GuiComponent objects and when construction throws.
		/// </summary>
		public ProxyTestObject GetProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
		{
			if(theTestObject == null)
			{
				// should never happen but make sure. We can't construct a proxy for a null object.
				return null;
			}

			ProxyTestObject proxy = null;

			if(theTestObject != null)
			{
				proxy = registeredObjects.FindObject(theTestObject) as ProxyTestObject;

				if(proxy == null && theTestObject is GuiComponent)
				{
					try
					{
						GuiComponent gu = theTestObject as GuiComponent;
						String className = gu.Type;
						//if its a shell, we have to use the shell type because
						//different shell types respond to different methods
						if(gu.ContainerType && gu is GuiShell)
						{
							String shellType = (gu as GuiShell).SubType;
							if(shellType != "")
							{
								className += "." + shellType;
							}
						}

						ConstructorInfo ctor = GetProxyConstructor(className);

						if(ctor != null)
						{
							proxy = FtReflection.InvokeConstructor(ctor,new object [] {domain,channel,theTestObject}) as ProxyTestObject;
							if(proxy != null)
							{
								proxy.RegisterTransiently();
							}
						}
						else
						{
							// get a proxy for the class depending on container or component:
							if(gu is GuiVContainer)
							{
								className = typeof(GuiVContainer).Name;
							}
							else if (gu is GuiVComponent)
							{
								className = typeof(GuiVComponent).Name;
							}
							else
							{
								className = typeof(GuiComponent).Name;
							}

							 ctor = GetProxyConstructor(className);
							// If no generic proxy is registered either, ctor is null here and the
							// call throws into the catch below, so the result stays null.
							proxy = FtReflection.InvokeConstructor(ctor,new object [] {domain,channel,theTestObject}) as ProxyTestObject;
							if(proxy != null)
							{
								proxy.RegisterTransiently();
							}
						}
					}
					catch(Exception e)
					{
						debug.Warning("GetProxy, exception:" + e.Message);
						debug.Warning("StackTrace" + e.StackTrace);
					}
				}
				else if (proxy != null)
				{
					debug.Verbose("Found existing proxy for the object " + proxy.GetType().Name);
				}
			}

			return proxy;
		}
		
		/// <summary>
		/// Resolves a class name to a constructor on first use and caches it in place of the
		/// string. Names whose type has no matching constructor are removed, so later lookups
		/// return null without retrying reflection.
		/// </summary>
		private ConstructorInfo GetProxyConstructor(string theTestObjectClassName)
		{
			// get class name as string or Type. Works for our map going from test obj name to proxy name of type String and updates 
			// to class constructor of type ConstructorInfo.
			object ctorStringOrType = mapFromClassNameToProxy[theTestObjectClassName];

            // The is-string test already excludes null, so unknown names go to the else branch and
            // come back as a null constructor.
            if(ctorStringOrType != null && ctorStringOrType is string )
            {
				String proxyName = (String) ctorStringOrType;
				String proxyClassname = FtReflection.GetQualifiedNameForType(proxyName);
				if(proxyClassname == null)
				{
					debug.Error(String.Format("GetProxyConstructor can't get qualified name for proxy: {0}", proxyName));
					return null;
				}
				Type type = FtReflection.GetTypeForQualifiedName(proxyClassname);
				ConstructorInfo ctor = FtReflection.GetConstructor(type, proxyConstructorSignature  );

				if(ctor != null)
				{
					// get next time using constructor
					mapFromClassNameToProxy[theTestObjectClassName] = ctor;
					return ctor;
				}
				else
				{
					// remove this type
					mapFromClassNameToProxy.Remove(theTestObjectClassName);
					return null;
				}
            }
            else
            {
				// the constructor has been set which prevents us from involing reflection for all gui components
				// that have not had their constructors set yet.
                return (ConstructorInfo) ctorStringOrType;
            }
		}
	}
}
