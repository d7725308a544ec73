/*
 * Implements the Pdf test domain. It finds top-level browser or standalone windows, narrows
 * browser frames to their "Static" descendants, and uses PdfProxyMap to turn window handles,
 * accessibility objects or controls into proxies. RegisterProxies must run first, because GetProxy
 * returns null while proxyMap is unset. Channels come from GetUsableChannel, which caches one per
 * thread of the current process in channelLookup. Visible windows owned by the .Net domain become
 * NetDescribedObject references instead of proxies, and GetCrossDomainProxy builds similar
 * references for Html, Net or cross-process windows.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using System.Drawing;
using System.Runtime.InteropServices;
using OperatingSystem = Rational.Test.Ft.Sys.OperatingSystem;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
	public class PdfTestDomainImplementation : TestDomainImplementation
	{
		public const String NAME = "Pdf";
		[DllImport("rtxivsys.dll", CharSet=CharSet.Unicode, EntryPoint="GetTopLevelWindows", 
			 CallingConvention=CallingConvention.StdCall)]
		public static extern bool GetTopLevelWindows(
		 int processID,
		 ref IntPtr windows, ref int size);

		private static FtDebug debug		= new FtDebug("PdfTestDomainImplementation");
	
		/// <summary>
		/// Stays null until RegisterProxies runs; until then GetProxy(object, IChannel) logs an
		/// error and returns null.
		/// </summary>
		public PdfProxyMap proxyMap			= null; 
		/// <summary>
		/// Maps an int thread id to the IChannel used for that thread's windows; only
		/// GetUsableChannel adds or removes entries.
		/// </summary>
		private Hashtable channelLookup;

		public PdfTestDomainImplementation() : base(NAME) {
			channelLookup = new Hashtable(20);
		}


		public override String GetImplementationName() {
			return GetName();
		}

		/// <summary>
		/// Returns an IEnumerator of top level object proxies.
		/// </summary>
		/// <returns>An IEnumerator</returns>
		public override IEnumerator GetTopLevelObjects() {
			debug.Debug("Getting Top Level Windows");
			int currentProcess = System.Diagnostics.Process.GetCurrentProcess().Id;
			// The same list is passed to Win32Layer.GetTopLevelWindows and then used again below
			// to choose between searching a browser frame's descendants and proxying the window
			// directly.
			ArrayList whitelist = new ArrayList();
			whitelist.Add("IEFrame");
			whitelist.Add("MozillaUIWindowClass");
			whitelist.Add("MozillaWindowClass");
			ArrayList topLevelWindow = Win32Layer.GetTopLevelWindows(currentProcess, whitelist);
			
			ArrayList proxies = new ArrayList();
			
			for(int i=0; i < topLevelWindow.Count; ++i) {	
				IWinControl topLevelCtrl = GetControl(topLevelWindow[i]);
				// Windows whose class name can't be read are skipped.
				if(topLevelCtrl != null && topLevelCtrl.ClassName != null) {
					if(whitelist.Contains((String)topLevelCtrl.ClassName)) {
						addBrowserToplevelObjects(proxies, topLevelCtrl);
					}
					else {
						addStandaloneToplevelObjects(proxies, topLevelCtrl);
					}
				}
			}
	
			// Logs the count of raw top-level windows, not the number of proxies returned.
			debug.Debug("Retrieved {0} top level windows", topLevelWindow.Count);
	
			return proxies.GetEnumerator();
		}		

		/// <summary>
		/// The name pass adds at most one proxy: the first "Static" descendant whose lowercased
		/// name matches the regex and whose proxy is a showing TopLevelWindowProxy. The fallback
		/// pass runs only while theProxy is still null, so a name match whose proxy is hidden or of
		/// another type still skips it. The fallback can add several proxies.
		/// </summary>
		private void addBrowserToplevelObjects(ArrayList proxies, IWinControl ctrl) {
			// Get all Static windows for this browser...
			ArrayList staticWindows = Win32Layer.FindDescendentWindowMatchingClass(ctrl.GetWindow(),"Static",false);
			
			if(staticWindows == null || staticWindows.Count <= 0)
				return;

			IWinControl theCtrl				= null;
			ProxyTestObject theProxy		= null;
			IChannel channel				= null;
			for(int j=0;j<staticWindows.Count;j++) {
				IntPtr theHWND = (IntPtr) staticWindows[j];
				theCtrl	=	GetControl(theHWND);

				String ctrlName = theCtrl.Name;
				
				if(FtDebug.DEBUG)
					debug.debug("Going through hwnd " + theHWND + " , ctrlName is " + (ctrlName == null? "<NULL>":ctrlName));
				
				String toFind = ctrlName==null?"":ctrlName.ToLower();
				// The dot is a regex wildcard, so any character followed by "pdf" matches; for
				// example, "myreport.pdf" and "xpdf" both match.
				Regex r = new Regex(".pdf|adobe reader");
				if(r.IsMatch(toFind)) {
					// An invalid handle makes GetUsableChannel throw InvalidWindowHandleException,
					// which is not caught here. A window from another process yields a null
					// channel.
					channel = GetUsableChannel(theCtrl.GetWindow());
					if(theCtrl != null) {
						theProxy	=	 GetProxy(theCtrl,channel);
						if(theProxy is TopLevelWindowProxy && ((TopLevelWindowProxy)theProxy).IsShowing()) {
							if(FtDebug.DEBUG) debug.debug("Adding TopLevel WindowProxy for " + ctrlName);
							proxies.Add(theProxy);
							break;
						}
					}
				}
			}
			// Backup plan, if no pdf document was found by name,
			// check for static windows of the pdf reader process since they might not have been loaded yet.
			if(theProxy == null) {
				for(int j=0;j<staticWindows.Count;j++) {
					if(isPDFDomain((IntPtr) staticWindows[j])) {
						theCtrl	=	GetControl(staticWindows[j]);
						channel = GetUsableChannel(theCtrl.GetWindow());
						theProxy	=	 GetProxy(theCtrl,channel);
						if(theProxy is TopLevelWindowProxy && ((TopLevelWindowProxy)theProxy).IsShowing()) {
							proxies.Add(theProxy);
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps only a showing TopLevelWindowProxy or a ComboListBoxProxy. NetDescribedObject
		/// references returned for .Net windows are dropped.
		/// </summary>
		private void addStandaloneToplevelObjects(ArrayList proxies, IWinControl ctrl) {
			// for Pdf Exporting, handle standalone cases like top level windows and
			// combo boxes..
			IChannel channel = GetUsableChannel(ctrl.GetWindow());
			ProxyTestObject proxy = GetProxy(ctrl,channel);
			if(proxy != null && !(proxy is NetDescribedObject)) {
				if(proxy is TopLevelWindowProxy && ((TopLevelWindowProxy)proxy).IsShowing())
					proxies.Add(proxy);
				if(proxy is ComboListBoxProxy)
					proxies.Add(proxy);
			}

		}


		public override ProxyTestObject GetTopLevelObject(Window window) {

			debug.Debug("Getting top level window for handle 0x{0:X}, Class Name: {1}, Name: {2}",window.GetHandle(),Win32Layer.GetClassName(new System.IntPtr(window.GetHandle())),Win32Layer.GetWindowText(new IntPtr(window.GetHandle())));
			// A handle owned by the "acrord32" process is proxied directly. Any other window that
			// is not a browser frame gives null.
			IntPtr hwnd		= new System.IntPtr(window.GetHandle());
			// we may get a top-level window that is a content container, so let's
			// check if it is and explore the container for other top levels
			// if no content is found, we return null
			if( !isPDFDomain( hwnd ) ) {
				IWinControl theCtrl =	GetControl(new System.IntPtr(window.GetHandle()));
				if(theCtrl == null)
					return null;
				String className = (String)theCtrl.ClassName;
				if(className  == "IEFrame" || className == "MozillaUIWindowClass" || className == "MozillaWindowClass") {	
					// Get all Static windows for this browser...
					ArrayList staticWindows = 
						Win32Layer.FindDescendentWindowMatchingClass(hwnd,"Static",false);

					// A frame with no "Static" descendants gives null.
					if(staticWindows == null || staticWindows.Count == 0)
						return null;

					for(int j=0;j<staticWindows.Count;j++) {
						IWinControl ctrl = GetControl(staticWindows[j]);
						if(isPDFDomain(ctrl.HWND)) {
							if(ctrl.IsReallyVisible && ctrl.Name != null) {
							  // Returns the first visible, named "Static" descendant owned by that
							  // process, using the IntPtr overload.
							  return GetTopLevelObject(ctrl.HWND);
							}
						}
					}
				} else {
					return null;
				}
			} 

			// Also reached when a browser frame has "Static" descendants but none is visible,
			// named and in that process; in that case the frame itself is proxied.
			return GetTopLevelObject(hwnd);
		
		}

		/// <summary>
		/// Returns null when no channel exists, which happens for windows of another process. An
		/// invalid handle throws InvalidWindowHandleException instead.
		/// </summary>
		private ProxyTestObject GetTopLevelObject(IntPtr hwnd) {
			IChannel domainFTInterface = GetUsableChannel(hwnd);
			if(domainFTInterface == null)
				return null;
			else {
				return GetProxy(hwnd, domainFTInterface);
			}
		}
		
		/// <summary>
		/// Unlike the overload without a point, this never proxies the frame itself. It returns
		/// only a "Static" descendant in that process whose rectangle contains pt and whose
		/// lowercased name contains ".pdf" as plain text, not as a regex.
		/// </summary>
		public override ProxyTestObject GetTopLevelObject(Window window, Point pt) {
			IntPtr hwnd		= new System.IntPtr(window.GetHandle());
			// we may get a top-level window that is a content container, so let's
			// check if it is and explore the container for other top levels
			if( isPDFDomain( hwnd ) ){
				return GetTopLevelObject(hwnd);
			}
			
			IWinControl theCtrl			 = GetControl(new System.IntPtr(window.GetHandle()));
			String className = (String)theCtrl.ClassName;
			if(className == "IEFrame" || className == "MozillaUIWindowClass" || className == "MozillaWindowClass") {
				// Get all Static windows for this browser...
				ArrayList staticWindows = 
					Win32Layer.FindDescendentWindowMatchingClass(theCtrl.GetWindow(),"Static",false);

				if(staticWindows == null)
					return null;

				for(int j=0;j<staticWindows.Count;j++) {
					IntPtr containingWin = (IntPtr) staticWindows[j];
					if(isPDFDomain(containingWin)) {
						IWinControl staticCtrl = GetControl(containingWin);
						if(staticCtrl != null) {
							if(staticCtrl.Rectangle.Contains( pt) ) {
								String  controlName = staticCtrl.Name;
								String  toFind = controlName==null?"":controlName.ToLower();
								if(toFind.IndexOf(".pdf") != -1) {
									IChannel domainFTInterface = GetUsableChannel(staticCtrl.GetWindow());
									if(staticCtrl != null)
										return GetProxy(staticCtrl,domainFTInterface);
								}
							}
						}

					}
				}
			}

			return null;
		}


		/// <summary>
		/// Returns a flag indicating whether the hwnd 
		/// belongs to the pdf reader process...
		/// </summary>
		/// <param name="hwnd"></param>
		/// <returns></returns>
		private bool isPDFDomain(IntPtr hwnd) {
			// Any exception while resolving the owning process yields false. The lowercased
			// comparison means a process name such as "AcroRd32" matches.
			String domainName		= null;
			try {
				 int processID			= 0;
				 Win32Layer.GetWindowThreadProcessId(hwnd, out processID);
				 domainName			= OperatingSystem.GetProcessName(processID);
			} catch (Exception) {
				return false;
			}

			if(domainName != null && domainName.ToLower().IndexOf("acrord32") >= 0)
				return true;
			else
				return false;
		}


		/// <summary>
		/// Take a DescribedObject and create a TestObject.  If there is no match, returns 
		/// null
		/// </summary>
		/// <param name="describedObject"></param>
		/// <returns></returns>
		public override ProxyTestObject getDescribedObject(DescribedObject describedObject) {
			debug.Debug("PdfDomainImplementation.GetDescribedObject called");
			// The ".window" value must unbox as long, which is how NetDescribedObject and
			// GetCrossDomainProxy store it; any other boxed type throws InvalidCastException.
			long handle = (long)describedObject.GetProperty(".window");
			IntPtr hwnd = new IntPtr(handle);
			IWinControl ctrl = Win32Object.GetWin32Object(hwnd);
			// The channel is resolved before GetProxy runs, so an invalid handle throws here
			// rather than yielding null.
			ProxyTestObject theProxy	= GetProxy(ctrl, GetUsableChannel(hwnd));
			if(theProxy == null) {
				debug.Trace("Did not find described object .window="+handle);
			}
			
			return theProxy;	
		}

		/// <summary>
		/// Get a proxy for a given RTObject.
		/// </summary>
		/// <param name="theObject"></param>
		/// <returns></returns>
		public override ProxyTestObject GetProxy(object theObject) {
			// Asking for the domain itself yields a new PdfDomainProxy. Anything else goes through
			// the channel overload with no channel.
			if(theObject != this)
				return GetProxy(theObject , null);
			else
				return GetDomainProxy();
		}

		/// <summary>
		/// Get a proxy for a given RTObject and channel.
		/// </summary>
		public ProxyTestObject GetProxy(object control, IChannel channel) {
			if(proxyMap == null) {
				debug.Error("No proxy map for domain!");
				return null;
			} else {
				IWinControl winControl	= GetControl(control);
				if(winControl == null) {
					debug.StackTrace("Attempt to create proxy with a null control: " + control,new Exception());
				}
				
				try {
					if(FtDebug.DEBUG) 
						debug.Debug("GetProxy called: className=" + 
								winControl.ClassName + ", controlTypeName = " +
								winControl.ControlTypeName + "HWND =" + winControl.HWND +
								",HasWindow=" + winControl.HasWindow);
					// Visible .Net-owned windows are handed off as a described object. The proxy
					// map is bypassed, so nothing is looked up in or registered with its cache.
					if(winControl.HasWindow && winControl.Visible && NestedDomainHelpers.DoesWindowBelongToNetDomain(winControl.HWND)) {
						if(FtDebug.DEBUG) debug.Debug("Control is NetObject");
						DescribedObjectReference describedObject = new NetDescribedObject((long)winControl.HWND);
						return describedObject;
					}
					
					// For windowed controls the caller's channel is ignored and resolved from the
					// control's own window. Windowless controls, such as accessibility objects,
					// use the caller's channel, which may be null.
					return proxyMap.GetProxy(
							this, 
							winControl.HasWindow?GetUsableChannel(winControl.GetWindow()):channel, 
							winControl);
				} catch (InvalidWindowHandleException ex) {
					debug.Error("Cannot create WinDomain proxy:" + ex.Message);
					return null;
				}
			}
		}

		/// <summary>
		/// Registers a list of proxies that will be used by this domain.
		/// </summary>
		/// <param name="proxies">The list of the proxies</param>
		public override void RegisterProxies(IEnumerator proxies) {
			// Replaces any earlier map. A null enumerator makes PdfProxyMap fall back to its
			// built-in class table.
			proxyMap = new PdfProxyMap(proxies);
		}

		public override DomainProxy GetDomainProxy() {
			return new PdfDomainProxy(this);
		}	
		
		//  Get the recording Flags for this domain.
		public override int GetActionRecordingFlags() {
			return 0;
		}
	
		/// <summary>
		/// Factory method for returning an IWinControl from some ambiguous
		/// reference to a windows organized control...
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		private IWinControl GetControl(object control)  {
			// An IntPtr becomes a Win32Object, an IAccessible becomes an AccessibilityObject with
			// zero handles, and an IWinControl passes through; any other object gives null.
			IWinControl winControl	= null;
			if(control is IntPtr)
				winControl = new Win32Object((IntPtr)control);
			else if(control is Accessibility.IAccessible) {
				winControl = new AccessibilityObject(null, control,IntPtr.Zero,IntPtr.Zero);
			} else if(control is IWinControl)
				winControl = (IWinControl)control;
																											
			return winControl;
		}
		
		/// <summary>
		/// For a window on thread 1234 of this process, the first call creates a ThreadChannel and
		/// caches it. Later calls for any window on that thread reuse it until IsValidChannel turns
		/// false, at which point it is dropped and rebuilt. If the new ThreadChannel is invalid,
		/// the base channel is cached under that thread id instead. Windows of other processes get
		/// null and add nothing to the cache.
		/// </summary>
		public IChannel GetUsableChannel(IntPtr hwnd) {
			IChannel channel		= null;
			// A zero or destroyed handle throws rather than returning null; GetProxy relies on
			// catching InvalidWindowHandleException.
			if( hwnd == IntPtr.Zero || !Win32Layer.IsWindow(hwnd) ) {
				throw new InvalidWindowHandleException(hwnd);
			}
			int processID			= 0;
			int i_threadID   = Win32Layer.GetWindowThreadProcessId(hwnd, out processID);
			if(processID == System.Diagnostics.Process.GetCurrentProcess().Id) {

				if(channelLookup.ContainsKey(i_threadID))  {
					channel = (IChannel) channelLookup[i_threadID];
					if(!channel.IsValidChannel())  {
						channelLookup.Remove(i_threadID);
						channel = null;
					} else {
						return channel;
					}
				}
				if(channel == null) {
					channel = new ThreadChannel(hwnd, i_threadID);
				}
				if(!channel.IsValidChannel()) {
					channel = TestContext.GetBaseChannel();
					channelLookup.Add(i_threadID,channel); 
					debug.Warning("ThreadChannel is not valid and therefore reverting to the base channel.");
				} else {
					channelLookup.Add(i_threadID,channel); 
				}

			} else {
    			debug.Warning("Window: {0} is from another process with id: {1}",hwnd,processID);
			}

			return channel;
		}
		
		public ProxyTestObject GetCrossDomainProxy(System.IntPtr hwnd, bool bCrossProcess) {
			DescribedObjectReference desObj = null;
			String desTargetDomain = null;

			// Html is tested before Net, so a window matching both becomes Html. Windows matching
			// neither get a reference only when bCrossProcess is true, and null otherwise.
			if (NestedDomainHelpers.DoesWindowBelongToHtmlDomain(hwnd)) 
			{
				desTargetDomain = "Html";
			}
			else if (NestedDomainHelpers.DoesWindowBelongToNetDomain(hwnd))
			{
				desTargetDomain = "Net";
			}
			else if (bCrossProcess)
			{
				desTargetDomain = "Win";
			}
            
			if (desTargetDomain != null)
			{
				desObj = new DescribedObjectReference("CrossDomainContainer");

				desObj.SetProperty(".targetDomain", desTargetDomain);
				int processID = 0;
				int threadId  = Win32Layer.GetWindowThreadProcessId(hwnd, out processID);
				// Stored as long so getDescribedObject can unbox it with a long cast.
				desObj.SetProperty(".window", hwnd.ToInt64());
				desObj.SetProperty(".pid", processID);
				desObj.SetProperty(".tid", threadId);

				if (desTargetDomain.Equals("Html")) 
				{
					desObj.SetProperty(".targetSubDomain", NestedDomainHelpers.GetHtmlTargetSubDomain(hwnd));
				}

				desObj.RegisterTransiently();
			}

			return desObj;
		}
	}
}
