/*
 * Proxies the top-level window of a PDF viewer and reports it as a parentless root that is always
 * mapped, with fixed role, class and descriptive names. Keyboard input is packaged as channel
 * runnables. On the base channel the message is sent at once; otherwise a ChannelSwitchException
 * carrying the same message is thrown so it can run there. The runnables and Activate find the
 * real window through GetTopLevelCtrl, which climbs from an embedded "Static" control to a browser
 * frame. Property lookups answer process name, class, PDF mode and title here before deferring to
 * the base class, and visual children leave out pages.
 */
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Interfaces.Pdf;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using System;
using System.Collections;
using System.Diagnostics;

namespace Rational.Test.Ft.Domain.Pdf {

	[Supports(TestObject.PDF_TOP_LEVEL_WINDOW)]
	public class TopLevelWindowProxy : CaptionStyleWindowProxy, ITopWindow, IFrame, IGraphical {

		/// <summary>
		/// Index-to-name table holding five entries, 0 through 4, filled once by the static
		/// constructor.
		/// </summary>
		static Hashtable actionLookup;

		static TopLevelWindowProxy() {
			actionLookup = new Hashtable(5);
			actionLookup[0] = "ime";
			actionLookup[1] = "minimize";
			actionLookup[2] = "restore";
			actionLookup[3] = "contextHelp";
			actionLookup[4] = "close";			
		} 

		public TopLevelWindowProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
			: base(domain, channel, theTestObject) {
		}

		////////////////////////////////////////////////////////////////////////
		//
		// IWinProxy methods
		//
		////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Override base method since we don't want direct mouse actions to propagate to the scripts for toplevels (none are supported currently)
		/// </summary>
		public override ProxyTestObject GetParent() {
			// Null tells callers there is no parent proxy, so any walk up the proxy hierarchy
			// stops at this window.
			return null;
		}

		public override bool ShouldBeMapped() {
			return true;
		}
			
		/// <summary>
		/// Returns string representation of test object's role for creation of proper BFF documenting.
		/// </summary>
		public override string GetRole() {
			return "Window";
		}

		public override String GetTestObjectClassName() {
			return "TopLevelSubitemTestObject";
		}

		////////////////////////////////////////////////////////////////////////
		//
		// Input Methods
		//
		////////////////////////////////////////////////////////////////////////

		public void InputKeys(String keys) {
			// Only the base channel may run the message; from any other channel the same message
			// is wrapped in a ChannelSwitchException so it can be rerun there.
			if (TestContext.GetBaseChannel().IsCurrentChannel()) {
				new InputKeysMessage(theTestObject, keys).Send();
			} else {
				throw new ChannelSwitchException(new InputKeysMessage(theTestObject, keys));
			}
		}

		public void InputChars(String characters) {
			// Same channel rule as InputKeys; the runnable differs only in how it emits the text.
			if (TestContext.GetBaseChannel().IsCurrentChannel()) {
				new InputCharsMessage(theTestObject, characters).Send();
			} else {
				throw new ChannelSwitchException(new InputCharsMessage(theTestObject, characters));
			}
		}

		public void Activate() {
			// Activation targets the window resolved by GetTopLevelCtrl, which for a "Static"
			// control can be an enclosing browser frame rather than this proxy's own control.
			Rational.Test.Ft.Sys.Graphical.TopLevelWindow tlw =
				new Rational.Test.Ft.Sys.Graphical.TopLevelWindow(GetTopLevelCtrl(theTestObject).HWND.ToInt64());
			tlw.Activate();
		}

		/// <summary>
		/// Carries the control and key string across a channel switch. The window is resolved only
		/// when Send runs, and an UnableToPerformActionException is thrown if the resolved handle
		/// is a null window.
		/// </summary>
		private class InputKeysMessage : ChannelRunnable {
			private IWinControl ctrl;
			private String keys;

			public InputKeysMessage(IWinControl ctrl, String keys) {
				this.ctrl = ctrl;
				this.keys = keys;
			}

			public override object Send() {
				Rational.Test.Ft.Sys.Graphical.TopLevelWindow ourWindow =
					new Rational.Test.Ft.Sys.Graphical.TopLevelWindow(GetTopLevelCtrl(ctrl).HWND.ToInt64());
				if (!ourWindow.IsNullWindow()) {
					ourWindow.KeyEmit(keys);
				} else {
					throw new UnableToPerformActionException(Message.Fmt("net.toplevelwindow.unable_to_send_keys"));
				}
				return null;
			}
		}

		private class InputCharsMessage : ChannelRunnable {
			private IWinControl ctrl;
			private String chars;

			public InputCharsMessage(IWinControl ctrl, String chars) {
				this.ctrl = ctrl;
				this.chars = chars;
			}

			public override object Send() {
				Rational.Test.Ft.Sys.Graphical.TopLevelWindow ourWindow = 
					new Rational.Test.Ft.Sys.Graphical.TopLevelWindow(GetTopLevelCtrl(ctrl).HWND.ToInt64());
				if (!ourWindow.IsNullWindow()) {
					// Differs from InputKeysMessage only in calling KeyEmitUninterpreted instead
					// of KeyEmit.
					ourWindow.KeyEmitUninterpreted(chars);
				} else {
					throw new UnableToPerformActionException(Message.Fmt("net.toplevelwindow.unable_to_send_keys"));
				}
				return null;
			}
		}

		/// <summary>
		/// Any non-null control whose class is not "Static" comes back unchanged. A "Static"
		/// control climbs Parent links until it reaches class IEFrame, MozillaUIWindowClass or
		/// MozillaWindowClass; if none is found, the original control is returned. A null input
		/// yields null.
		/// </summary>
		public static IWinControl GetTopLevelCtrl(IWinControl topControl) {
			//Since we do not expect a frame/document to be
			//at the top level, and deal only with toplevel windows,
			//we need to walk up the hierarchy until we find a control
			//with a class of "IEFrame"
			if ((topControl != null) && (((String) topControl.ClassName) != "Static")) {
				return topControl;
			}

			IWinControl frame = topControl;
			while (frame != null) {
				String className = (String) frame.ClassName;
				if (className == "IEFrame" ||
					className == "MozillaUIWindowClass" ||
					className == "MozillaWindowClass") {
					break;
				} else {
					frame = frame.Parent;
				}
			}

			if (frame == null) {
				return topControl;
			} else {
				return frame;
			}
		}

		////////////////////////////////////////////////////////////////////////
		//
		// end getSupport part of PdfWinProxy, begin functionality specific to
		// PdfWindowProxy
		//
		////////////////////////////////////////////////////////////////////////

		public override System.Collections.Hashtable GetProperties() {
			// Class is removed before it is re-added because Hashtable.Add throws on a duplicate
			// key. The process name is added without a removal, so the base table must not already
			// hold that key.
			System.Collections.Hashtable props = base.GetProperties();
			
			props.Add(PropertyNames.PROPERTY_PROCESSNAME, GetProperty(PropertyNames.PROPERTY_PROCESSNAME));

			//replace "PdfToplevelWindow" with "PdfTopLevelWindow"
			props.Remove(PropertyNames.PROPERTY_CLASS);
			props.Add(PropertyNames.PROPERTY_CLASS, (String)GetProperty(PropertyNames.PROPERTY_CLASS));

			return props;
		}

		public override object GetProperty(String propertyName) {
			
			//replace "PdfToplevelWindow" with "PdfTopLevelWindow"
			if (FtDebug.DEBUG) {
				WinProxy.debug.debug("PDF TLW: GetProperty called " + propertyName);
			}
			// PDF mode is "Browser" when this proxy's own control has class "Static" (embedded in
			// IE) and "Standalone" otherwise.
			if (propertyName.Equals(PropertyNames.PROPERTY_PROCESSNAME)) {

				return GetProcessName();

			} else if (propertyName.Equals(Test.Ft.Object.Interfaces.Pdf.PropertyNames.PROPERTY_CLASS)) {
				return "PdfTopLevelWindow";
			} else if (propertyName.Equals(Test.Ft.Object.Interfaces.Pdf.PropertyNames.PROPERTY_PDFMODE)) {
				IWinControl tmp = (IWinControl) GetObject();
				String myClassName = (String)tmp.ClassName;
				if (myClassName == "Static") {
					return "Browser";  //IE Built-in mode. *don't* support Netscape
				} else {
					return "Standalone";
				}
			} else if (propertyName.Equals(PropertyNames.PROPERTY_TITLE)) {
				IWinControl tmp = (IWinControl) GetObject();
				// A title containing a .pdf path is cut to its lower-cased last segment. For
				// example, "C:\Docs\A.PDF - Reader" becomes "a.pdf - reader". A title with no
				// ".pdf", no separator, or an empty last segment is returned raw.
				String title = tmp.Name;
				String finalTitle = TrimPath(title);
				if ((finalTitle != null) && (!finalTitle.Equals(""))) {
					return finalTitle;
				} else {
					return title;
				}
			} 
			
			return base.GetProperty(propertyName);
		}

		public override String GetObjectClassName() {
			return "PdfTopLevelWindow";
		}

		public override String GetDescriptiveName() {
			return "PdfReader";
		}

		public ProcessName GetProcessName() {
			// Names the process this code runs in, through Process.GetCurrentProcess, rather than
			// a process found from the window handle.
			string procName = System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName;

			return new ProcessName(procName);
		}

		private String TrimPath(String file) {
			// A null input is treated as empty and so yields null, as does text with no ".pdf" or
			// no slash or backslash.
			String pdfFile = (file == null ? "" : file.ToLower());
			if (pdfFile.IndexOf(".pdf") == -1) {
				return null;
			}
			pdfFile = pdfFile.Replace("\\", "/");
			int inx = pdfFile.LastIndexOf("/");
			if (inx == -1) {
				return null;
			} else {
				return pdfFile.Substring(inx + 1); 
			}
		}

		public override ProxyTestObject [] GetVisualMappableChildren() {
			// Drops PageProxy children. The result is an empty array, never null, when there are
			// no children or all of them are pages; the copy loop turns the ArrayList's untyped
			// array into a ProxyTestObject array.
			ProxyTestObject[] children = GetMappableChildren();
			ArrayList nonPageChildren = new ArrayList();
			int count = -1;
			if ((children != null) && (children.Length > 0)) {
				count = children.Length;
				for (int i = 0; i < count; i++) {
					if (!(children[i] is PageProxy)) {
						nonPageChildren.Add(children[i]);	
					}
				}
			}
			
			count = nonPageChildren.Count;
			Array nonPageArray = nonPageChildren.ToArray();
			children = new ProxyTestObject[count];
			for (int i = 0; i < count; i++) {
				children[i] = (ProxyTestObject) nonPageArray.GetValue(i);
			}
			return children;
		}
	}
}
