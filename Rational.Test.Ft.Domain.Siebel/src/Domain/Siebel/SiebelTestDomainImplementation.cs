using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.ActiveX;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Script;


namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Maps object class names to proxy types and builds proxies for wrapper objects. Map values
	/// start as proxy type names and are swapped for constructor info the first time each one is
	/// resolved.
	/// </summary>
	public class SiebelProxyMap
	{
		public SiebelProxyMap(System.Collections.IEnumerator proxies)
		{
			registeredObjects = TestContext.GetRunningTestContext().GetRegisteredObjects();

			mapFromClassNameToProxy = new System.Collections.Hashtable(15);

			// Hashtable.Add throws on a duplicate key, so a class listed by two proxies aborts
			// construction of the map.
			while (proxies.MoveNext())
			{
				Proxy2 proxy = (Proxy2)proxies.Current;
				System.Collections.ArrayList classes = proxy.GetClasses();
				int ncl = classes.Count;
				string classname = proxy.GetProxy();
				for (int i=0; i<ncl; i++) {
					mapFromClassNameToProxy.Add((System.String)classes[i], classname);
					Log("\tclass[" + (String)classes[i] + "] proxy[" + classname + "]");
				}
			}

			// Every proxy type needs a constructor taking exactly (domain, channel, object),
			// because that is the argument list GetProxy passes when it invokes one.
			proxyConstructorSignature = new Type[]{ typeof(SiebelTestDomainImplementation), typeof(IChannel), typeof(object) };
		}

		public ProxyTestObject GetProxy(SiebelTestDomainImplementation domain, IChannel channel, object theTestObject)
		{
			ProxyTestObject rpt = null;

			Log("GetProxy(" + theTestObject.GetType().FullName + ")");

			// Only wrapper objects get proxies; anything else yields null.
			if (theTestObject is SiebelWrapperObject) 
			{
				// An object that already has a registered proxy reuses it, so repeated lookups
				// never build a second proxy for the same object.
				rpt = registeredObjects.FindObject (theTestObject) as ProxyTestObject;
				if (rpt == null)
				{
					try
					{
						SiebelWrapperObject siebWrapObj = theTestObject as SiebelWrapperObject;
						string clsName = siebWrapObj.ClassName;
						// An empty class name falls back to the ActiveX class name before the
						// lookup.
						if((clsName == null) || (clsName == String.Empty) || (clsName.Length == 0))
						{
							clsName = siebWrapObj.ActiveXClassName;
						}
						Log("GetProxy: clsname:" + clsName);
						System.Reflection.ConstructorInfo ctor = GetProxyConstructor(clsName);
						if (ctor != null)
						{
							rpt = FtReflection.InvokeConstructor (ctor, new object[] { domain, channel, theTestObject }) as ProxyTestObject;
							if (rpt != null)
								rpt.RegisterTransiently();
						}
					}
					catch (Exception ex)
					{
						// Any failure while building a proxy is logged and turns into a null
						// result instead of propagating.
						Log("GetProxy, exception:" + ex.Message);
					}
				} 
				else
				{
					Log("Found existing proxy for the object " + rpt.GetType().Name);
				}
			}
			else
			{
				Log ("Underlying object is not SiebelWrapperObject");
			}

			return rpt;
		}

		/// <summary>
		/// Resolves a class name to a proxy constructor, falling back to the "SiebelObject" entry
		/// for unknown names. Returns null when nothing can be resolved.
		/// </summary>
		System.Reflection.ConstructorInfo GetProxyConstructor(string theTestObjectClassName)
		{
			Log (System.String.Format("GetProxyConstructor called for : {0}",theTestObjectClassName));
			object ctor = mapFromClassNameToProxy[theTestObjectClassName];
			if(ctor == null)
			{
				ctor = mapFromClassNameToProxy["SiebelObject"];
				Log (System.String.Format("GetProxyConstructor failed to get a proxy for : {0}",theTestObjectClassName));
			}

			// A string value is a proxy type name that has not been resolved yet; anything else
			// was cached by an earlier call.
			if (ctor != null && ctor is string)
			{
				string qname = FtReflection.GetQualifiedNameForType((string)ctor);
				if (qname == null)
				{
					Log (System.String.Format("GetProxyConstructor can't get qualified name for proxy: {0}",(string)ctor));
					return null;
				}
				Log ("GetProxyConstructor  qualified name - : {0}",qname);
				System.Reflection.ConstructorInfo cinfo = FtReflection.GetConstructor(FtReflection.GetTypeForQualifiedName(qname), proxyConstructorSignature);
				if (cinfo == null) {
					Log ("GetProxyConstructor - can't get proxy constructor for: {0}", qname);
					// Drops the entry so later lookups of this class miss and go to the
					// "SiebelObject" fallback.
					mapFromClassNameToProxy.Remove(theTestObjectClassName);
					return null;
				}
				// The constructor is cached under the requested class name, including when it came
				// from the fallback, so the type name is resolved only once per class.
				mapFromClassNameToProxy[theTestObjectClassName] = cinfo;
				return cinfo;
			}

			return (System.Reflection.ConstructorInfo)ctor;
		}

		System.Collections.Hashtable mapFromClassNameToProxy;
		Type[] proxyConstructorSignature;

		RegisteredObjects registeredObjects;
		static FtDebug debug = new FtDebug ("SiebelProxyMap");

		static void Log (string msg) { debug.Verbose (msg); }
		static void Log (string msgFormat, string msg) {debug.Verbose (msgFormat, msg);}
	}

	public class SiebelTestDomainImplementation : TestDomainImplementation
	{
		/// <summary>
		/// Holds one channel per managed thread id, filled by GetUsableChannel.
		/// </summary>
		static System.Collections.Hashtable thrHash = new System.Collections.Hashtable();
		private SiebelProxyMap proxyMap;
		private string m_lastHtmlID;
		private string m_lastODS = "";
		const string s_szComDlg32 = "comdlg32.dll";
		const string s_szComCtl32 = "comctl32.dll";
		static FtDebug debug = new FtDebug ("SiebelDomain");
		private const string PROPERTY_CLASS_NAME = "ClassName";
		private const string PROPERTY_REPOSITORY_NAME = "RepositoryName";
		//This variable defines the Siebel time out (this value must be the same as the input to the SetTimeOut method of the Common Automation Services
		private const int SIEB_TIMEOUT = 60;
		public static string BOUNDSPROPERTY = ".bounds";
		public static string ODSPROPERTY = "SiebelODS";
		/// <summary>
		/// Set true when the domain is really loaded; Find then submits SetTimeOut once and clears
		/// the flag after it succeeds.
		/// </summary>
		static bool setTimeOut = false;

		public SiebelTestDomainImplementation()
			: base ("Siebel")
		{
			debug.Debug ("Siebel Domain created");
		}

		public override string GetImplementationName()
		{
			return GetName();
		}

		public override System.Collections.IEnumerator GetTopLevelObjects()
		{
			debug.Debug ("SiebelTestDomainImplementation getTopLevelObjects called");
		
			System.Collections.ArrayList array = new System.Collections.ArrayList();

			string casName = null;
			string errorMessage = null;

			int rc = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetRootObject (out casName, out errorMessage);
			// Only a -1 result with neither a name nor an error message counts as "no root
			// object"; other failures are still passed to the error handling below.
			if (rc == -1 && casName == null && errorMessage == null)
			{
				debug.Verbose ("Could not get RootObject");
				return array.GetEnumerator();
			}

			// A SEIB_E_CANNOTRECOVER error may occur if Automator enters a deadlock.
			// Because we cannot recover from this error, we will close the Siebel enterprise application
			// when this error occurs.   We need to show a message dialog to let the user know what has 
			// happened.  We do not retry because for SEIB_E_CANNOTRECOVER, the deadlock is not recoverable.
			if (errorMessage != null && errorMessage.Length != 0)
			{
				SiebelObjectProxy.HandleError (null, "GetRootObject", (object[])null, (int)rc, casName, errorMessage, true);
			}


			casName = SiebelInfoProviderHelper.GetSiebelApplicationName ( casName );
			if ( casName != null && casName != String.Empty)
			{
				SiebelWrapperObject testObj = SiebelWrapperObject.Get (casName, Rectangle.Empty);
				debug.Debug ("SiebelTestDomainImplementation GetTopLevelObjects: CAS:" + casName + " testobj:" + testObj);

				if (testObj != null)
				{
					// The channel is bound to the calling thread and to the main window of this
					// process.
					ThreadChannel currentChannel = GetUsableChannel(Process.GetCurrentProcess().MainWindowHandle);
					ProxyTestObject rpt = proxyMap.GetProxy (this, currentChannel, testObj);
	
					array.Add (rpt);
				}
			}

			return array.GetEnumerator();
		}

		public override ProxyTestObject GetTopLevelObject( Window window )
		{

			// Siebel has a bug where an hwnd gets returned when objects like file open dialog are displayed on the screen.. 
			// This leads to a exception in the higher layers. So we return a null for the case.
			String szName = Win32Layer.GetModuleFileName ( new IntPtr ( window.GetHandle() ) );
			// A window owned by the common-dialog or common-control modules gets no top-level
			// object.
			if ( szName != null )
			{
				szName = szName.ToLower();
				if ( szName.EndsWith ( s_szComCtl32 ) || szName.EndsWith ( s_szComDlg32 ) )
				{
					return null;
				}
			}

			string casName = null;
			string errorMessage = null;

			int rc = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetRootObject (out casName, out errorMessage);
			if (rc == -1 && casName == null && errorMessage == null)
			{
				debug.Verbose ("GetTopLevelObject: GetRootObject failed");
				return null;
			}

			// A SEIB_E_CANNOTRECOVER error may occur if Automator enters a deadlock.
			// Because we cannot recover from this error, we will close the Siebel enterprise application
			// when this error occurs.   We need to show a message dialog to let the user know what has 
			// happened.  We do not retry because for SEIB_E_CANNOTRECOVER, the deadlock is not recoverable.
			if (errorMessage != null && errorMessage.Length != 0)
			{
				SiebelObjectProxy.HandleError (null, "GetRootObject", (object[])null, (int)rc, casName, errorMessage, true);
			}


			casName = SiebelInfoProviderHelper.GetSiebelApplicationName ( casName );
			if ( casName != null && casName != String.Empty)
			{
				SiebelWrapperObject testObj = SiebelWrapperObject.Get (casName, Rectangle.Empty);
				debug.Debug ("SiebelTestDomainImplementation GetTopLevelObject: CAS:" + casName + " testobj:" + testObj);
				if (testObj != null)
				{
					IntPtr processWnd = Process.GetCurrentProcess().MainWindowHandle;
					ThreadChannel currentChannel = GetUsableChannel(processWnd);
					int siebelPid = Process.GetProcessById (window.GetPid()).Id;

					//wax/motif GetTopLevelObject first calls GetProxy and then WhatIs
					//WhatIs calls GetTopLevelObject and GetProxy again
					//In Siebel (CAS Siebel), both GetProxy and GetTopLevelObject get CASRootObject,  so we lose the PID/thread on the window
					//To get proper WhatIs, make sure that the result of GetTopLevelObject is in created the correct PID
					int siebelWindowPid = Process.GetProcessById (
						new Window((long)processWnd).GetPid()
						).Id;

					// A window from another process gets no proxy, so the result of this call
					// stays tied to the right PID.
					if (siebelPid != siebelWindowPid)
					{
						return null;
					}
					return proxyMap.GetProxy (this, currentChannel, testObj);
				}
			}

			return null;
		}

		public override FindResult Find(IMappedTestObject[] pathToFind)
		{
			ProxyTestObject obj = null;
			ProxyTestObject[] objs = null;
			int[] indices = null;
			string siebelStr = null;
			bool isDescOjPresent = false;
			int indexForDOBJ = -1;

			try
			{
				//SIEBEL BUG - CAS doesn't support Find well except for the last object of the path to find,
				//and below it has the know time-out problem.  We don't ask Siebel to find the parts of
				//the path to find, but take what we're given.  Good only for NT.

				//Bug in CASCI - two Find activities at a time mixes the search spec.
				if (setTimeOut)
				{
					string strErr = null;
					object inErr = null;
					int errCode = 0;
					errCode = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetRootObject (out siebelStr, out strErr);
					if (siebelStr != null && errCode != -1)
					{
						errCode = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit (siebelStr, "SetTimeOut", SIEB_TIMEOUT, out inErr, out strErr);
						if (errCode != -1)
						{
							//TimeOut set, so don't try to set again
							SetSiebApplicationTimeOut (false);

						}
						else
						{
							debug.Debug ("SiebelTestDomainImplementation find: Could not do SetTimeOut ret = " + errCode);
						}
					}
				}
				string rptStr = null;
				// Resets the string so the search spec is built only from the path, not from the
				// root object name fetched above.
				siebelStr = null;
				for (int ii=0; ii<pathToFind.Length; ii++)
				{
					object className = null;
					object repositoryName = null;
					IMappedTestObject o = pathToFind[ii];
					indexForDOBJ = ii;

					// Path processing stops at the first description object. Its index becomes the
					// matching index reported for every child.
					if (o.HasProperty("#descriptionobject"))
					{
						isDescOjPresent = true;
						// We got a DOBJ along with the path to find. At the same
						// time we can ask the DOBJ for the descendant and we can
						// get partial children information.
						// Present algorithm supports partial children information with only all dots
						// for the rest of the Property-Values, Ordinal Positions.
						// This means to find the children, we only need to know the parent object.
						// So this current algorithm don't go ahead and find the parent till
						// the last DOBJ in the list.
						break;
					}

                   	className = o.GetProperty(PROPERTY_CLASS_NAME);
					// The search spec needs literal values, so a regular expression in either
					// property means the path cannot be found.
					if (className is RegularExpression)
					{
						return new FindResult (FindResult.CAN_NOT_FIND, null, null);

					}
					repositoryName = o.GetProperty(PROPERTY_REPOSITORY_NAME);
					if (repositoryName is RegularExpression)
					{
						return new FindResult (FindResult.CAN_NOT_FIND, null, null);

					}
					// A missing property makes Equals throw on null, and the catch below turns
					// that into CAN_NOT_FIND.
					if (!repositoryName.Equals(null) && !className.Equals(null))
					{
						// Each path element opens a nested Obj tag, and the closing tags are added
						// after the loop. Example: two elements give <Obj A><Obj B></Obj></Obj>.
						siebelStr += "<Obj ClassName=\"" + className + "\" RepositoryName=\"" + repositoryName + "\">";
					}
					else
					{
						return new FindResult (FindResult.CAN_NOT_FIND, null, null);
					}
					rptStr = rptStr + "</Obj>";
				}
				siebelStr = siebelStr + rptStr;
				SiebelWrapperObject testObj = SiebelWrapperObject.Get(siebelStr, Rectangle.Empty);
				obj = GetProxy(testObj);
				if (obj != null)
				{
					// We have found the object. Now at this point let us try
					// and get children information based on the DOBJ
					// information.
					if(isDescOjPresent)
					{
						// With a description object present, every mappable child of the found
						// parent is returned as a partial match; the -1 indices carry no position.
						ProxyTestObject[] children = obj.GetMappableChildren();
						indices  = new int[children.Length];
						int[] matchingIndices = new int[children.Length];
						for(int i=0;i<children.Length;i++)
						{
							// The following information is meaningless in the case
							// partial children information
							indices[i] = -1;
							matchingIndices[i] = indexForDOBJ;
						}

						// Indicating partial children
						return new FindResult (FindResult.FOUND_PARTIALLY, children, indices, matchingIndices);
					}

					objs = new ProxyTestObject[1];
					indices = new int[1];
					objs[0] = obj;
					indices[0] = 0;
					return new FindResult (FindResult.FOUND, objs, indices);
				}

				return new FindResult(FindResult.CAN_NOT_FIND, null, null);
			}
			catch (Exception e)
			{
				debug.Debug ("SiebelTestDomainImplementation find: " + e.Message);
				return new FindResult(FindResult.CAN_NOT_FIND, null, null);
			}
		}

		public override ProxyTestObject GetProxy(System.Object theObject)
		{
			if (theObject == null)
			{
				return null;
			}
			if (theObject == this)
			{
				return GetDomainProxy();
			}

			debug.Verbose ("Attempt to create Proxy for {0}", theObject.GetType().FullName);

			// Limit ourselves to this thread - we can't run across thread boundaries. The best guess at 
			// this point is the Main Window of the Process since we should be running on the main thread
			// of the program.
			IntPtr processWnd = Process.GetCurrentProcess().MainWindowHandle;

			return GetProxy(theObject, GetUsableChannel(processWnd));
		}

		/// <summary>
		/// Passing the domain itself returns a new domain proxy rather than a mapped proxy.
		/// </summary>
		public ProxyTestObject GetProxy(object theObject, IChannel channel)		//overload for meow testobjects
		{
			if (theObject != this)
			{
				return proxyMap.GetProxy (this, channel, theObject);			//attempt to find an appropriate proxy for the object
			}
			return GetDomainProxy();
		}

		public ProxyTestObject GetProxy()
		{
			return null;
		}

		public override void RegisterProxies(System.Collections.IEnumerator proxies)
		{
			proxyMap = new SiebelProxyMap(proxies);			//create a map from class name to proxy class
		}

		public override DomainProxy GetDomainProxy()
		{
			return new SiebelDomainProxy (this);
		}

		public override int GetActionRecordingFlags()
		{
			return 0;
		}

		internal string LastHtmlID
		{
			get { return m_lastHtmlID; }
			set { m_lastHtmlID = value; }
		}

		internal string LastODS
		{
			get {return m_lastODS;}
			set {m_lastODS = value;}
		}

		public override ProxyTestObject getDescribedObject(DescribedObject describedObject)
		{
			try
			{
				debug.Verbose ("SiebelTestDomainImplementation GetDescribedObject called");
				SiebelWrapperObject wrapper = null;

				// These casts throw when a property is missing or of another type, and the outer
				// catch then returns null.
				long window = (long)describedObject.GetProperty(".window");
				int tid = (int)describedObject.GetProperty(".tid");
				string htmlID = (string)describedObject.GetProperty("HTMLID");
				Rectangle bounds = Rectangle.Empty;
				// Bounds are optional; when any of them is missing or has the wrong type,
				// Rectangle.Empty is used.
				try
				{
					bounds = new Rectangle ((int)describedObject.GetProperty ("LEFT"), (int)describedObject.GetProperty("TOP"), (int)describedObject.GetProperty("WIDTH"), (int)describedObject.GetProperty("HEIGHT"));
				}
				catch (System.Exception)
				{
					debug.Warning ("Could not determine bounds for Siebel element '{0}'", htmlID);
				}

				IChannel channel = new ThreadChannel ((IntPtr) window, tid);

				// First, try to get a SiebelCASCurrObj
				// Since ODS is not 100% reliable, we first try the ODS, and then the HTMLID
				object ods = describedObject.GetProperty (ODSPROPERTY);
				// A stored ODS value takes priority. The HTML ID lookup is used only when there is
				// no ODS, and it counts only when it returns 0 with no error message.
				if (ods != null)
				{
					wrapper = SiebelWrapperObject.Get(ods.ToString(), bounds);
				}
				else
				{
					string strSiebSearchSpec = null;
					string errorMessage = null;

					if (SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetObjectFromId ( htmlID, out strSiebSearchSpec, out errorMessage) == 0)
					{
						if (errorMessage == null || errorMessage == String.Empty)
						{
							wrapper  = SiebelWrapperObject.Get( strSiebSearchSpec, bounds );
							LastHtmlID = htmlID;
						}
					}
				}



				if (wrapper != null)
				{
					ProxyTestObject proxy = GetProxy(wrapper, channel);
					debug.Debug ("SiebelTestDomainImplementation GetDescribedObject found proxy: {0}", proxy != null);
					LastODS = wrapper.ODS;
					return proxy;
				}
				else if ( htmlID.CompareTo( "s_close" ) == 0 || htmlID.CompareTo( "s_gotoinbox" ) == 0 || htmlID.CompareTo( "s_TaskPane" ) == 0)
				{
					// The application menu bar and nav pane return the correct window
					// in getDescObjAtPoint.  We only go here when locating the menu bar to recreate it
					// through find()
			        return GetTopLevelObject (new Window((long)window));
				}
				return null;
			}
			catch (Exception e)
			{
				debug.Error ("SiebelTestDomainImplementation GetDescribed Object : Exception {0}", e.Message);
			}
			return null;
		}
		/// <summary>
		/// Returns the cached channel for the calling thread, or creates and stores one. The hwnd
		/// is used only on that first call. The static Hashtable has no locking.
		/// </summary>
		public static ThreadChannel GetUsableChannel(IntPtr hwnd)
		{
			int current = System.AppDomain.GetCurrentThreadId();

			if (thrHash.ContainsKey(current))
			{
				return (ThreadChannel) thrHash[current];
			}

			ThreadChannel tChannel = new ThreadChannel(hwnd, current);
			thrHash.Add(current, tChannel);
			return tChannel;
		}
		public static void SetSiebApplicationTimeOut(bool val)
		{
			setTimeOut = val;
		}
	}
	/// <summary>
	/// Rebuilds an HTML element from a marshaled interface packet on the target channel and returns
	/// the proxy for it, or null.
	/// </summary>
	public class MarshalMeowPacketToSiebel : ChannelRunnable
	{
		private static FtDebug debug = new FtDebug ("SiebelDomain");
		private static Guid iunknownRefIID = new Guid (((GuidAttribute)Attribute.GetCustomAttribute (typeof (ActiveX.IUnknown), typeof(GuidAttribute))).Value);
		public MarshalMeowPacketToSiebel (long meowPacket, IChannel channel, SiebelTestDomainImplementation domain, Rectangle bounds)
		{
			this.meowPacket = meowPacket;
			this.channel = channel;
			this.domain = domain;
			this.bounds = bounds;
		}

		public override object Send ()
		{
			debug.Debug ("Attempting to unmarshal meow: {0:x}", meowPacket);

			UCOMIStream stream;
			// The stream does not free the memory on release; ReleaseMeowPacket frees it
			// explicitly.
			uint hr = CreateStreamOnHGlobal((int)meowPacket, 0, out stream);

			if (hr == 0)
			{
				IntPtr unknownPtr;
				IntPtr nullPtr = IntPtr.Zero;
				// The stream must be rewound to the start before the interface can be unmarshaled.
				stream.Seek(0, /*STREAM_SEEK_SET*/0, nullPtr);

				hr = CoUnmarshalInterface(stream, ref iunknownRefIID, out unknownPtr);
				if (hr == 0)
				{
					mshtml.IHTMLElement element = null;
					try
					{
						element = Marshal.GetObjectForIUnknown(unknownPtr) as mshtml.IHTMLElement;
						if (element != null)
						{
							// The proxy is found by the element's id; the COM element is released
							// in the finally block whether or not this step succeeds.
							SiebelWrapperObject innerObj = SiebelWrapperObject.GetFromId (element.id, null, bounds);
						    return domain.GetProxy (innerObj, channel);
						}
					}
					finally
					{
						if (element != null)
						{
							Marshal.ReleaseComObject (element);
						}
					}
						
				}
				else
				{
					debug.Warning ("CoUnmarshalInterface failed, error = {0:x}", hr);
				}
			}
			else
			{
				debug.Warning ("CreateStreamOnHGlobal failed, error = {0:x}", hr);
			}

			return null;
		}

		long meowPacket;
		IChannel channel;
		SiebelTestDomainImplementation domain;
		Rectangle bounds;

		[DllImport("ole32.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern uint CreateStreamOnHGlobal(int hGlobal, int deleteOnRelease, out UCOMIStream stream);

		[DllImport("ole32.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern uint CoUnmarshalInterface(UCOMIStream stream, ref Guid refId, out IntPtr ppv);

		[DllImport("ole32.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern uint CoMarshalInterface(UCOMIStream stream, ref Guid refId, IntPtr ppv, uint destContext, IntPtr reserved, uint mshlFlags);

		[DllImport("ole32.dll", CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		private static extern uint GetHGlobalFromStream(UCOMIStream stream, out int handle);

		/// <summary>
		/// Unmarshaling the packet and releasing the resulting pointer drops the reference the
		/// packet holds. The memory is then freed even when the unmarshal fails.
		/// </summary>
		public static void ReleaseMeowPacket (int handleMeow, ref Guid guid)
		{
			UCOMIStream stream;
			uint hr = CreateStreamOnHGlobal (handleMeow, 0, out stream);
			if (hr == 0)
			{
				IntPtr nullPtr = IntPtr.Zero;
				stream.Seek(0, /*STREAM_SEEK_SET*/0, nullPtr);
				IntPtr unknownPtr;
				hr = CoUnmarshalInterface (stream, ref guid, out unknownPtr);
				if (hr == 0)
				{
					Marshal.Release(unknownPtr);
				}
				else
				{
					debug.Error ("CoUnmarshalInterface failed: {0:x}", hr);
				}
				debug.Debug ("Freeing Meow packet - mem handle = {0:x}", handleMeow);
				Marshal.FreeHGlobal((IntPtr)handleMeow);
			}
			else
			{
				debug.Error ("CreateStreamonHGlobal failed: {0:x}", hr);
			}
		}
	}
}
