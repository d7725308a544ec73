/*
 * Connects the test framework to SAP GUI scripting for both recording and playback.
 * GetTopLevelObjects walks the running application's connections and sessions, stores the sessions
 * and returns proxies for their frame windows, which SAPProxyMap builds; RegisterProxies must
 * create that map before any proxy lookup. For recording, Change and Destroy handlers are attached
 * to the stored sessions, and each change becomes MethodSpecifications that are pushed into
 * SAPGuiMethodSpecProvider and later drained by GetProxyEvents. For playback, Find switches on
 * playback mode, which silences the change handler, and resolves a mapped path to a single Id
 * searched in the sessions. The sessions list is locked while it is replaced or iterated, and
 * recordLocker orders change handling against mode switches.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;

using Rational.Test.Ft.Services;

using Rational.Test.Ft.Value;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;

using Rational.Test.Ft.Object.Map;

namespace Rational.Test.Ft.Domain.SAP
{
	public partial class SAPTestDomainImplementation : TestDomainImplementation
	{

        /// <summary>
        /// Created by RegisterProxies and null until then; GetProxy dereferences it directly, while
        /// the change handler checks it and records nothing when it is null.
        /// </summary>
        private SAPProxyMap proxyMap;
        private static FtDebug debug = new FtDebug("SAPDomainEvent");

        public object SAPAppObj;
        /// <summary>
        /// Holds the sessions found by the latest GetTopLevelObjects call; StartSessions and
        /// EndSessions attach and detach handlers on whatever it holds at that moment.
        /// </summary>
        public ArrayList sessions;
        /// <summary>
        /// Only DestroySAPSessionEvent writes this, as the list size before its removal.
        /// </summary>
        public int sessionCount;
        /// <summary>
        /// Static, so every instance shares it; it makes a change event and a playback-mode switch
        /// wait for each other.
        /// </summary>
        private static readonly object recordLocker = new object();

        /// <summary>
        /// After GetTopLevelObjects these hold the last session and connection enumerated, not
        /// necessarily the active one.
        /// </summary>
        public Interop.SAPScripting.GuiSession theSession;
		public Interop.SAPScripting.GuiConnection theConnection;
        public Interop.SAPScripting.GuiApplication theApp;

		/// <summary>
		/// Extra process names accepted by GetTopLevelObject beyond the two built-in ones; starts
		/// empty.
		/// </summary>
		private String[] sapApps;
		/// <summary>
		/// The change handler records only while this is true and playback mode is off.
		/// </summary>
		private bool processEvents;
		/// <summary>
		/// While true, the change handler stops at the first ResizeWorkingPane entry of an event
		/// and clears this flag.
		/// </summary>
		private bool stopRecording;
		/// <summary>
		/// Set by Find through SetPlayBackMode(true) and cleared by PrepareDomainsForRecording.
		/// </summary>
		private bool inPlaybackMode;
        /// <summary>
        /// Set by StartSessions and cleared on entering playback; the destroy handler switches off
        /// a session's Record only while it is true.
        /// </summary>
        private bool isRecorderRunning;

		public const string NAME = "SAP";
		/// <summary>
		/// Property names read from the first mapped object in Find and from frame window proxies;
		/// both must be boxed ints, because they are unboxed with an int cast.
		/// </summary>
		private const string PROPERTY_CONNECTIONNUMBER= ".connectionNumber";
		private const string PROPERTY_SESSIONNUMBER = ".sessionNumber";
        private const string PROPERTY_ID = "Id";
        private const string PROPERTY_ROLE = "#role";

        /// <summary>
        /// Maps a GUI thread id (int) to the IChannel created for it by GetUsableChannel.
        /// </summary>
        private Hashtable channels;

		public SAPTestDomainImplementation() : base(NAME)
		{
			sessions = new ArrayList();
			channels = new Hashtable();
			sapApps = new String[0];
		}

		/// <summary>
		/// The frame windows of every session of every connection of the running SAP GUI (none
		/// when SAP GUI doesn't run); these sessions are the ones recorded.
		/// </summary>
		public override IEnumerator GetTopLevelObjects()
		{
			ArrayList windows = new ArrayList();
			ArrayList running = new ArrayList();
			// The Application property caches the engine; if none is found, the theApp != null
			// test in the loop condition makes the result an empty enumerator.
			theApp = SAPUtils.Instance.Application;
			SAPAppObj = theApp;
			for (int c = 0; theApp != null && c < theApp.Connections.Length; c++)
			{
				theConnection = (Interop.SAPScripting.GuiConnection)theApp.Connections.ElementAt(c);
				for (int s = 0; s < theConnection.Sessions.Length; s++)
				{
					theSession = (Interop.SAPScripting.GuiSession)theConnection.Sessions.ElementAt(s);
					running.Add(theSession);
					for (int w = 0; w < theSession.Children.Length; w++)
					{
						if (theSession.Children.ElementAt(w) is Interop.SAPScripting.GuiFrameWindow)
							windows.Add(GetProxy(theSession.Children.ElementAt(w), null));
					}
				}
			}
			// Replacing the list under its lock keeps StartSessions and EndSessions from iterating
			// a half-filled list.
			lock (sessions)
			{
				sessions.Clear();
				sessions.AddRange(running);
			}
			return windows.GetEnumerator();
		}

		/// <summary>
		/// Records the sessions' changes from now on: their change and destroy events are
		/// handled and SAP GUI is asked to raise them.
		/// </summary>
		private void StartSessions()
		{
			// Each call adds one more Change and Destroy handler per session, so calls must
			// alternate with EndSessions, or every event is handled once per attached handler.
			isRecorderRunning = true;
			processEvents = true;
			lock (sessions)
			{
				foreach (Interop.SAPScripting.GuiSession session in sessions)
				{
					session.Change += SAPSessionChangeEvent;
					session.Destroy += DestroySAPSessionEvent;
					session.Record = true;
				}
			}
		}

		/// <summary>
		/// Stops recording the sessions' changes.
		/// </summary>
		private void EndSessions()
		{
			// Event handling stops first, so changes that arrive while the handlers are being
			// removed are ignored.
			processEvents = false;
			lock (sessions)
			{
				foreach (Interop.SAPScripting.GuiSession session in sessions)
				{
					// Record is switched off before the handlers are removed.
					session.Record = false;
					session.Change -= SAPSessionChangeEvent;
					session.Destroy -= DestroySAPSessionEvent;
				}
			}
		}

		/// <summary>
		/// Records afresh, on the sessions that run now.
		/// </summary>
		private void ResetSessionEvents()
		{
			try
			{
				// The order matters: handlers are detached from the old list before
				// GetTopLevelObjects replaces it, because afterwards those sessions could no
				// longer be reached to detach them; then the new list is attached.
				EndSessions();
				GetTopLevelObjects();
				StartSessions();
			}
			catch (Exception ex)
			{
				// This runs on its own thread, where an exception escaping the start method would
				// end the process, so it is only logged.
				debug.Error("Exception resetting the SAP session events: " + ex.ToString());
			}
		}

        private void SAPSessionChangeEvent(Interop.SAPScripting.GuiSession session, Interop.SAPScripting.GuiComponent component, object commandArray)
        {
            lock(recordLocker)
            {
                // Handling happens under recordLocker, so a playback-mode switch waits for an
                // event that is already being recorded.
                SAPSessionChangeEvent(session, component, commandArray, true);
            }
        }

        private void SAPSessionChangeEvent(Interop.SAPScripting.GuiSession session, Interop.SAPScripting.GuiComponent component, object commandArray, bool isSynchronized)
        {
            debug.Debug("SAPSessionChangeEvent():Playback mode flag is : " + inPlaybackMode.ToString());

            // Events raised during playback, or before StartSessions runs, are dropped.
            if (!inPlaybackMode && processEvents)
            {
                IActionRecorderEventService actionRecorderEventService = (IActionRecorderEventService)ServiceBroker.GetServiceBroker().FindService(typeof(IActionRecorderEventService).FullName);
                //create method spec and set it
                try
                {
                    object[] cmdArray = commandArray as object[];

                    if (cmdArray != null && cmdArray.Length != 0 && component != null)
                    {
                        debug.Debug("Command: " + cmdArray[0].ToString() + " on component: " + component.Type);
                    }

                    if (proxyMap != null)
                    {
                        // The session's active window supplies the handle whose thread picks the
                        // channel for the proxies.
                        Interop.SAPScripting.GuiFrameWindow SapFrameWindow = (Interop.SAPScripting.GuiFrameWindow)session.ActiveWindow;
                        IntPtr window = new IntPtr(SapFrameWindow.Handle);

                        if (component == null)
                        {
                            // A change without a component is recorded against the active frame
                            // window.
                            component = SapFrameWindow as Interop.SAPScripting.GuiComponent;
                        }
                        // If the proxy is not a SAPGuiComponentProxy this is null, and the next
                        // call throws into the catch below, so nothing is recorded for the event.
                        SAPGuiComponentProxy sessionGUIProxy = proxyMap.GetProxy(this, GetUsableChannel(window), component) as SAPGuiComponentProxy;

                        //get a list of proxymethods and args
                        SAPGuiComponentProxy.SAPMethodInfo[] proxyEventInfo = sessionGUIProxy.GetProxySAPEventInfo(component, cmdArray);
                        for (int ndx = 0; ndx < proxyEventInfo.Length; ndx++)
                        {
                            if (stopRecording)
                            {
                                // With stopRecording set, the first ResizeWorkingPane entry ends
                                // this event's recording and resets the flag; entries before it
                                // are still recorded.
                                if (proxyEventInfo[ndx].method.Equals("ResizeWorkingPane"))
                                {
                                    stopRecording = false;
                                    break;
                                }
                            }

                            MethodSpecification ms = null;
                            // An entry that names another component (different Id) is recorded on
                            // that component's own proxy; otherwise it is recorded on the proxy of
                            // the component that raised the event.
                            if (proxyEventInfo[ndx].component != null && proxyEventInfo[ndx].component.Id != component.Id)
                            {
                                ms = MethodSpecification.ProxyMethod(proxyMap.GetProxy(this, GetUsableChannel(window), proxyEventInfo[ndx].component) as SAPGuiComponentProxy, proxyEventInfo[ndx].method, proxyEventInfo[ndx].args, proxyEventInfo[ndx].isDataDrivable);
                            }
                            else
                            {
                                ms = MethodSpecification.ProxyMethod(sessionGUIProxy, proxyEventInfo[ndx].method, proxyEventInfo[ndx].args, proxyEventInfo[ndx].isDataDrivable);
                            }

                            if (ms != null)
                            {
                                (SAPGuiMethodSpecProvider.GetMethodSpecProvider()).SetMethodSpec(ms);
                                actionRecorderEventService.SetPendingEventsDomain(NAME);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and not thrown, so a failure stays inside the SAP GUI
                    // event callback and stops only this event.
                    debug.Error("Exception in SAP Event Callback: " + ex.ToString());
                }
            }
		}

		private void DestroySAPSessionEvent(Interop.SAPScripting.GuiSession session)
		{
			debug.Debug("Destroy Called for session");

            // Snapshot of the count before removal, for the loop bound.
            sessionCount = sessions.Count;
            debug.Debug("Destroy(): session count " + sessionCount);

            for (int sessionNdx = 0; sessionNdx < sessionCount; sessionNdx++)
            {
                try
                {
                    debug.Debug("Destry(): processing the session :" + sessionNdx + " session value is : " + sessions[sessionNdx]);
                    string sessionId = (sessions[sessionNdx] as Interop.SAPScripting.GuiSession).Id;
                    debug.Debug("Session id is " + session.Id);
                    // Sessions are matched by Id, so a different COM wrapper for the same session
                    // is still found.
                    if (sessionId.Equals(session.Id))
                    {
                        debug.Debug("Destroy(): Removing the session");
                        sessions.RemoveAt(sessionNdx);
                        // Only the first session with this Id is removed; breaking at once also
                        // keeps the loop from indexing past the shortened list.
                        break;
                    }
                }
                catch (Exception ex)
                {
                    debug.Debug("DestroySAPSessionEvent(): got exception : " + ex.StackTrace);
                    // An exception on any entry ends the search, and later entries are not
                    // examined.
                    break;
                }
            }
			
            debug.Debug("Now checking isRecorderRunning : " + isRecorderRunning.ToString() + " and session count: " + sessions.Count);

			if(isRecorderRunning)
			{
				debug.Debug("Destry(): setting the Record to false");
				// Record is switched off only while recording is running; in playback,
				// isRecorderRunning is false and the session is left untouched.
				session.Record = false;
			}

            debug.Debug("Destroy finished for session");
		}
	
		private void SAPErrorEvent(int ErrorId, string Desc1, string Desc2, string Desc3, string Desc4) 
		{
		}


		public override string GetImplementationName()
		{
			return GetName();
		}

		
		public void SAPApplication_CreateSession(Interop.SAPScripting.GuiSession session)
		{
		}


		void SetPlayBackMode(bool mode)
		{
			// The mode changes under recordLocker, so a change event that is being handled
			// finishes before playback starts.
			lock(recordLocker)
			{
				inPlaybackMode = mode;
				debug.Debug("Setting the playback mode " + inPlaybackMode.ToString() );
				if ( inPlaybackMode )
				{
					// Entering playback also marks the recorder as stopped; leaving playback does
					// not restart it.
					isRecorderRunning = false;
				}
			}
		}

        /// <summary>
        /// Resolves a mapped path to one SAP object. It concatenates each object's Id, reads the
        /// connection and session numbers from the first object, then searches first in the
        /// matching window's session and then in every window's session. It returns early with
        /// CAN_NOT_FIND for a regular-expression Id or a Label role.
        /// </summary>
        public override FindResult Find(IMappedTestObject[] pathToFind)
		{
            debug.Debug("calling synchronized Find()");
			SetPlayBackMode(true);
			ProxyTestObject foundObject = null;
			ProxyTestObject[] matches = null;
			int[] matchIndices = null;
			String role = String.Empty;
			// These stay -1 unless the first mapped object has the properties, and then the first
			// search pass compares windows against -1.
			int connectionID = -1;
			int sessionID = -1;

            bool descriptionFile = false;
            bool winExsistsInTestSession = false;

            int lastProcessed = -1;
			for ( int found = 0; found < pathToFind.Length; found++ )
			{
				SpyMappedPair.MappedPair pair = new SpyMappedPair.MappedPair();
				IMappedTestObject mappedObj = pathToFind[found];
			
                string id = null;

				// Find the connection number in the 1st object, ignore other values
				foreach ( string key in mappedObj.GetPropertyNames() )
				{
					// Connection and session numbers are read only from the first object in the
					// path.
					if (found == 0)
					{
						if (key.Equals(PROPERTY_CONNECTIONNUMBER))
						{
							connectionID = (int)mappedObj.GetProperty(PROPERTY_CONNECTIONNUMBER);
						}	
						else if (key.Equals(PROPERTY_SESSIONNUMBER))
						{
							sessionID = (int)mappedObj.GetProperty(PROPERTY_SESSIONNUMBER);
						}	
					}

                    if (key.Equals("#descriptionobject"))
                    {
                        // A description object ends both the key scan and the path walk; Find then
                        // returns its children as a partial match.
                        descriptionFile = true;
                        break;
                    }

					if (key.Equals(PROPERTY_ID))
					{
						if(mappedObj.GetProperty(PROPERTY_ID) is RegularExpression)
						{
							debug.Debug("Synchronized Find() Returned");
							// A regular-expression Id can't be used for a lookup by exact Id, so
							// the search is abandoned.
							return new FindResult(FindResult.CAN_NOT_FIND, null, null);
						}

                        // If the Id is missing or isn't a string, id stays null and adds nothing
                        // to role.
                        id = mappedObj.GetProperty(PROPERTY_ID) as string;
					}
					else if (key.Equals(PROPERTY_ROLE))
					{
						if((mappedObj.GetProperty(PROPERTY_ROLE) as string).Equals("Label"))
						{
							debug.Debug("Synchronized Find() Returned");
							return new FindResult(FindResult.CAN_NOT_FIND, null, null);
						}
					}
                }

				// Index of the last path element examined; it fills the partial result below.
				lastProcessed = found; 

                // no more paths to make in the description file for found
                if (descriptionFile)
                {
                    break;
                }
				// For example, Ids "/wnd[0]" and "/usr/txtA" give role "/wnd[0]/usr/txtA", which
				// is searched as "wnd[0]/usr/txtA". If role stays empty, Substring(1) throws.
				role += id;
			}

			
			// calling TopLevelObjects so we can update the window stuff before we ask for find()
			// we only want to iterate over top level windows that are on the connection we are recording from
			debug.Debug("Calling TopLevel objects");

            // Refreshes the stored sessions and windows before searching.
            IEnumerator topLevelObjects = GetTopLevelObjects();
            while(topLevelObjects.MoveNext())
            {
                SAPGuiFrameWindowProxy tlo = (SAPGuiFrameWindowProxy)topLevelObjects.Current;                

                
                int connID = (int)tlo.GetProperty(PROPERTY_CONNECTIONNUMBER);
                int sessID = (int)tlo.GetProperty(PROPERTY_SESSIONNUMBER);
				// First pass: only a window on the recorded connection and session. If it is found
				// but the object isn't, the result is NOT_FOUND, and other windows are not tried.
				if(connectionID == connID && sessionID == sessID)
				{
					foundObject = tlo.GetSession().FindById(role.Substring(1), false);
					if(foundObject != null)
					{
                        // if the description file is used - make sure that path mismatch not an issue.
                        // if not match was found - show if FOUND_PARTIALLY, otherwise make sure that previous process not happened in the 
                        // other window.
                        if(descriptionFile)
                        {

                            // Every mappable child of the found object gets match index -1 and the
                            // value lastProcessed in the second array.
                            ProxyTestObject[] children = foundObject.GetMappableChildren();
                            matchIndices = new int[children.Length];
                            int[] numberUns = new int[children.Length];

                            for (int ndx=0;ndx < children.Length; ndx++)
                            {                              
                                matchIndices[ndx] = -1;
                                numberUns[ndx] = lastProcessed;
                            }

                            debug.Debug("Synchronized Find() Returned");
                            return new FindResult(FindResult.FOUND_PARTIALLY, children, matchIndices, numberUns);
                        }						
						// The window is brought to the front before the object is returned.
						tlo.BringWindowToFront();						

						matches = new ProxyTestObject[1];
						matchIndices = new int[1];
						matches[0] = foundObject;

						matchIndices[0] = 0;
						debug.Debug("Synchronized Find() Returned");
                        return new FindResult(FindResult.FOUND, matches, matchIndices);
					}

					debug.Debug("Synchronized Find() Returned");
					return new FindResult(FindResult.NOT_FOUND, null, null);					
                }
            }

            // Second pass, reached only when no window matched the connection and session: the
            // first session that has the Id wins.
            topLevelObjects.Reset();
            while (topLevelObjects.MoveNext())
            {
                // Any window at all turns a final miss into CAN_NOT_FIND; with no windows the
                // result is NOT_FOUND.
                winExsistsInTestSession = true;
                SAPGuiFrameWindowProxy tlo = (SAPGuiFrameWindowProxy)topLevelObjects.Current;
                foundObject = tlo.GetSession().FindById(role.Substring(1), false);
                if (foundObject != null)
                {
                    tlo.BringWindowToFront();

                    matches = new ProxyTestObject[1];
                    matchIndices = new int[1];
                    matches[0] = foundObject;

                    matchIndices[0] = 0;
                    debug.Debug("Synchronized Find() Returned");
                    return new FindResult(FindResult.FOUND, matches, matchIndices);
                }
            }

            if (winExsistsInTestSession)
            {
                debug.Debug("Synchronized Find() Returned");
                return new FindResult(FindResult.CAN_NOT_FIND, null, null);
            }

			debug.Debug("Synchronized Find() Returned");
			return new FindResult(FindResult.NOT_FOUND, null, null);
		}
		
		/** get identifier unique to thread-handle pair for running in separate threads, windows is thread safe
			returns the channel for the thread of the window
		*/
        public IChannel GetUsableChannel(IntPtr hWnd)
        {       
            int pid;
            // The key is the window's GUI thread, so all windows of one thread share a channel,
            // which is created with the first window seen on that thread.
            int threadId = Win32Layer.GetWindowThreadProcessId(hWnd, out pid);

            if(channels.ContainsKey(threadId))
            {
                return (IChannel)channels[threadId];
            }
            IChannel newChannel = new ThreadChannel(hWnd, threadId);
            channels.Add(threadId, newChannel);
            return newChannel;
        }

		public ProxyTestObject GetProxy(object testObj,IChannel channel)
		{
            return proxyMap.GetProxy(this, channel, testObj);			
		}
				
		public override int GetActionRecordingFlags()
		{			
			return 0;
		}

		public override DomainProxy GetDomainProxy()
		{			
			return new SAPDomainProxy(this);
		}

		public override ProxyTestObject GetProxy(object theObject)
		{
			// Asking for the domain itself yields a domain proxy; any other object gets a proxy
			// with a null channel.
			if (!ReferenceEquals (theObject, this))
			{
				return GetProxy(theObject, null);
			}
			return GetDomainProxy();
		}
	
		public override void RegisterProxies(IEnumerator proxies)
		{
            // Each call replaces the whole map, so earlier cached constructors are dropped.
            proxyMap = new SAPProxyMap(proxies);
		}
		
		/// <summary>
		/// Maps a native window to the SAP proxy that owns it, or returns null when the process
		/// isn't a SAP one or no proxy matches. A frame window matches by handle; menus, list
		/// boxes, tool windows and the marked tip window are tied to a frame through the foreground
		/// window, the owner or the window style.
		/// </summary>
		public override ProxyTestObject GetTopLevelObject(Window window)
		{
			ProxyTestObject retVal = null;

			String processName = Rational.Test.Ft.Sys.OperatingSystem.GetProcessName(window.GetPid());

			// right now we are only handling Sap applications
			bool sapApp = false;

			// Besides the two built-in process names, any name in sapApps counts.
			if(processName.CompareTo("saplogon.exe")==0 || processName.CompareTo("saplgpad.exe")==0 )
			{
				sapApp = true;
			}
			else 
			{
                for (int ndx = 0; ndx < sapApps.Length; ndx++ )
				{
					if(processName.CompareTo(sapApps[ndx])==0)
					{
						sapApp = true;
					}
				}
			}

			if(sapApp)
			{
                IntPtr h = new IntPtr(window.GetHandle());
                IEnumerator toplevelWindow = GetTopLevelObjects();
                while (toplevelWindow.MoveNext())
                {
                    if(toplevelWindow.Current is SAPGuiFrameWindowProxy)
                    {
                        SAPGuiFrameWindowProxy SapFrameWindow = toplevelWindow.Current as SAPGuiFrameWindowProxy;
                        // The handle property is compared as a boxed object, so Equals is true
                        // only when it is an int with the same value.
                        int handle = h.ToInt32();
                        if (handle.Equals(SapFrameWindow.GetProperty("Handle")))
                        {
                            retVal = SapFrameWindow;
                            break;
                        }

                        else if (window.IsMenu() || window.IsComboListBox())
                        {
                            // For menus and combo lists, the foreground window decides the match;
                            // if it differs, the next top-level object is tried.
                            IntPtr hWnd = Win32Layer.GetForegroundWindow();
                            handle = hWnd.ToInt32();
                            if (handle.Equals(SapFrameWindow.GetProperty("Handle")))
                            {
                                retVal = SapFrameWindow;
                                break;
                            }                        
                            continue;
                        }

                        else 
                        {
                            Window[] childWindow = window.EnumChildWindows();
                            Window owner = null;
                            // A window with exactly one ListBox child is matched through the
                            // foreground window, then through its owner.
                            if(childWindow.Length==1 && childWindow[0].GetWindowClassname().Equals("ListBox"))
                            {
                                IntPtr hWnd = Win32Layer.GetForegroundWindow();
                                owner = window.GetOwnerWindow();
                                handle = hWnd.ToInt32();
                                if(handle.Equals(SapFrameWindow.GetProperty("Handle")))
                                {
                                    retVal = SapFrameWindow;
                                    break;
                                }
                                else
                                {
                                    handle = owner != null ? (int)owner.GetHandle() : 0;
                                    if(handle.Equals(SapFrameWindow.GetProperty("Handle")))
                                    {
                                        retVal = SapFrameWindow;
                                        break;
                                    }
                                }
                            }

                        owner = window.GetOwnerWindow();
                        String ownerClassname = owner != null ? owner.GetWindowClassname() : null;
                        String parentClassname;
                        parentClassname = window.GetParentWindow().GetWindowClassname();
                        int exStyle;
                        exStyle = Win32Layer.GetWindowLongPtr(h, GetWindowLong.GWL_EXSTYLE);
                        string winCaption = window.GetWindowCaption();

                        try
                            {
                                // A window with exactly this caption is attributed to the first
                                // frame window that reaches this test.
                                if (winCaption != null && winCaption.CompareTo("This is a DataTip :)")==0)
                                {
                                    retVal = SapFrameWindow;
                                    break;
                                }           
                                else if (((exStyle & (int)WindowExStyles.WS_EX_TOOLWINDOW) == (int)WindowExStyles.WS_EX_TOOLWINDOW) && parentClassname.CompareTo("#32769")==0)
                                {
                                    retVal = SapFrameWindow;
                                    break;
                                }                       
                            }
                            catch (Exception ex)
                            {
                                debug.Error("Exception in SAP GetTopLevelWindow: " + ex.ToString());
                            }
                        }

                       
                    }
                    else if (toplevelWindow.Current is SAPGuiDialogShellProxy)
                    {
                        Window owner = window.GetOwnerWindow();
                        if (owner == null)
                        {
                            continue;
                        }
                        SAPGuiDialogShellProxy dialogShell = toplevelWindow.Current as SAPGuiDialogShellProxy;
                        SAPGuiFrameWindowProxy dialoggOwner = dialogShell.GetOwner() as SAPGuiFrameWindowProxy;


                        // A dialog shell matches when the window's owner has the handle of the
                        // dialog's owner frame, and the captions are equal or both are empty.
                        IntPtr ownerHandle = new IntPtr(owner.GetHandle());
                        int handle = ownerHandle.ToInt32();
                        if (handle.Equals(dialoggOwner.GetProperty("Handle")))
                        {
                            string caption = window.GetWindowCaption();
                            string title = dialogShell.GetProperty("Title") as string;
                            if (title != null && title.Equals(caption))
                            {
                                retVal = dialogShell;
                                break;
                            }
                            // it does not match the title but may be unnamed shell
                            else if (caption == null && (title == null || title == ""))
                            {
                                retVal = dialogShell;
                                break;
                            }
                        }
                    }
                    else
                    {
                        debug.Error("We have a topWindow in SAP that is not a SAPGuiFrameWindow descendant?!?!");

                    }
                } 
            } 
			// Stays null when the process isn't a SAP one or no top-level object matched.
			return retVal; 
		}

		public SAPProxyMap GetProxyMap()
		{
			return proxyMap;
		}

		protected void Log(String msg)
		{
			debug.Verbose(GetType().FullName + ":" + msg);
			Trace.WriteLine(GetType().FullName + ":" + msg);
		}

		protected void Log(string format, string msg)
		{
			Log(String.Format(format, msg));
		}

		protected void Log(string format, string msg1, string msg2)
		{
			Log(String.Format(format, msg1, msg2));
		}

		public MethodSpecification GetProxyEvents()
		{
			// gets all the events that have occured on Sap and packs them into a sequence
			MethodSpecification oEventDescription=null;
			try
			{
				ArrayList methodSpecArray=new ArrayList();
				// Loops until the provider's GetMethodSpec returns null, clearing each spec after
				// it has been read, so every spec stored since the last call lands in one sequence
				// in the order read.
				while(SAPGuiMethodSpecProvider.GetMethodSpecProvider().GetMethodSpec() != null)
				{
					MethodSpecification methodSpec = SAPGuiMethodSpecProvider.GetMethodSpecProvider().GetMethodSpec();
					if(methodSpec!=null)
					{
						methodSpecArray.Add(methodSpec);
					}
					SAPGuiMethodSpecProvider.GetMethodSpecProvider().ClearMethodSpec();
				}
				oEventDescription=MethodSpecification.Sequence(methodSpecArray);
			}
			catch (Exception ex)
			{
				debug.Error("Problem Getting Proxy Events: " + ex.ToString());
			}
			// Null only when the drain throws; an empty drain still yields a sequence.
			return oEventDescription;
		}


		public void PrepareDomainsForRecording()
		{
            // context prepares me that it plans to recorded events next

			processEvents = false;  // When we run, don't process event call backs
			SetPlayBackMode(false);

			Thread resetsessionevents=new Thread(new ThreadStart(ResetSessionEvents));
			resetsessionevents.Start();		
		}

		
		public void PrepareToStop()
		{
			// Detaching runs on a new thread, so it may finish after this method returns.
			Thread endsessions=new Thread(new ThreadStart(EndSessions));
			endsessions.Start();
		}
		
		public void ReadyToStop()
		{
			// Reattaches handlers to the stored sessions; this must follow PrepareToStop, or each
			// session receives a second set of handlers.
			Thread startsessions=new Thread(new ThreadStart(StartSessions));
			startsessions.Start();
		}
	}
}
