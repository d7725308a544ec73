using System;
using Rational.Test.Ft.Sys.Graphical;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Win32Object.cs
	///
	/// Represents a Win32 object in a desktop application.
	/// </summary>
	public class Win32Object : IWinControl
	{
	
		private IntPtr hwnd;  // window handle in the case of win32 control

		/// <summary>
		/// currently supported properties
		/// </summary>
		static private readonly string[] supportedProperties = 
		{ 
			PropertyNames.PROPERTY_VISIBLE,
			PropertyNames.PROPERTY_CLASS,
			PropertyNames.PROPERTY_CLIENTRECT,
			PropertyNames.PROPERTY_ENABLED,
			PropertyNames.PROPERTY_TEXT,
			PropertyNames.PROPERTY_PROCESSID,
			PropertyNames.PROPERTY_HWND,
			PropertyNames.PROPERTY_ID,
			PropertyNames.PROPERTY_BACKGROUND_COLOR,
            PropertyNames.PROPERTY_TEXT_COLOR,
			PropertyNames.PROPERTY_STYLE,
		    PropertyNames.PROPERTY_EXSTYLE,
		    PropertyNames.PROPERTY_CLASSSTYLE,
			PropertyNames.PROPERTY_WINDOWEDCTRL
		};

		/// <summary>
		/// Supported Properties proper for IAccessible controls
		/// </summary>
		static private readonly string[] supportedSetProperties = 
		{ 
			PropertyNames.PROPERTY_STYLE,
			PropertyNames.PROPERTY_EXSTYLE,
			PropertyNames.PROPERTY_CLASSSTYLE
		};

		/// <summary>
		/// lookup for finding method delegates for GetProperty requests
		/// </summary>
		static private Hashtable getPropertyLookup;

		/// <summary>
		/// lookup for finding method delegates for SetProperty requests
		/// </summary>
		static private Hashtable setPropertyLookup;

		/// <summary>
		/// debug output
		/// </summary>
		static private FtDebug debug = new FtDebug("Win32Object");

		/// <summary>
		/// class initializer
		/// builds lookup table for methods implementing property requests
		/// </summary>
		static Win32Object()
		{
			// The get table is sized to the supported list, and every name in that list must have
			// a matching static method or the type initializer throws.
			getPropertyLookup = new Hashtable(supportedProperties.Length);
			// The set table stays null if the settable list is ever emptied, and SetProperty would
			// then throw on its first lookup.
			if (supportedSetProperties.Length > 0)
			{
				setPropertyLookup = new Hashtable(supportedSetProperties.Length);
			}

			for(int i = 0; i < supportedProperties.Length; i++)
			{
				// The handler name is built from the property name with dots removed, its first
				// letter upper-cased and "Property" appended, so "a.b" maps to "AbProperty".
				StringBuilder propName = new StringBuilder(
					supportedProperties[i].Replace(".", ""));
				char c = Char.ToUpper(propName[0]);
				propName[0] = c;
				String methodName = propName.ToString() + "Property";
                
				Type myType = System.Type.GetType(
					"Rational.Test.Ft.Domain.Pdf.Win32Object");
				Type d1 = System.Type.GetType(
					"Rational.Test.Ft.Domain.Pdf.Win32GetPropertyDelegate");
 
				// Only private static methods are found here, so a handler that is public or an
				// instance method leaves mi null and CreateDelegate throws.
				System.Reflection.MethodInfo mi = myType.GetMethod(methodName,  
					System.Reflection.BindingFlags.NonPublic | 
					System.Reflection.BindingFlags.Static);

				Win32GetPropertyDelegate func = 
					(Win32GetPropertyDelegate) 
					Delegate.CreateDelegate(d1, mi);

				// Hashtable.Add throws on a duplicate key, so each property name may appear only
				// once in the list.
				getPropertyLookup.Add(supportedProperties[i], func);
			}

			for(int i = 0; i < supportedSetProperties.Length; i++)
			{
				StringBuilder propName = new StringBuilder(
					supportedSetProperties[i].Replace(".", ""));
				Char c = Char.ToUpper(propName[0]);
				propName[0] = c;
				// Setters follow the same naming rule with a "SetProperty" suffix instead.
				String methodName = propName.ToString() + "SetProperty";

				Type myType = System.Type.GetType(
					"Rational.Test.Ft.Domain.Pdf.Win32Object");
				Type d1 = System.Type.GetType(
					"Rational.Test.Ft.Domain.Pdf.Win32SetPropertyDelegate");

				System.Reflection.MethodInfo mi = myType.GetMethod(methodName, 
					System.Reflection.BindingFlags.NonPublic | 
					System.Reflection.BindingFlags.Static);

				Win32SetPropertyDelegate func =
					(Win32SetPropertyDelegate)
					Delegate.CreateDelegate(d1, mi);
    
				setPropertyLookup.Add(supportedSetProperties[i], func);
			}
		}

		/// <summary>
		/// Object exposes an IWinControl interface representing the 
		/// control represented by this window handle
		/// </summary>
		/// <param name="window">A valid Win32 window handle</param>
		static public IWinControl GetWin32Object(IntPtr window)
		{
			return new Win32Object(window);
		}
		
		/// <summary>
		/// ctor - initializes with a window handle.
		/// </summary>
		public Win32Object(IntPtr window) 
		{
			this.hwnd = window;
			// The class name and text are captured while the window still exists, so ClassName can
			// fall back to the saved value after the window is gone.
			this.savedClassName = (String)ClassName;
            this.savedText = Name;
		}

		/// <summary> Returns the parent or owner of this container
		/// (ex: window, toolbar, etc).
		/// </summary>
		public IWinControl Parent
		{
			get
			{
				IWinControl parent = null;
				IntPtr ptrParent = Win32Layer.GetAncestor(hwnd, 
					Ft.Sys.Graphical.Win32Layer.GA_PARENT);

				// The desktop window is not reported as a parent, so top-level windows get null.
				bool parentIsDesktopWin = Win32Layer.IsDesktopWindow(ptrParent);

				parent = (ptrParent != IntPtr.Zero && !parentIsDesktopWin) ? 
					new Win32Object(ptrParent) : null;

				return parent;
			}
		}

		/// <value>See IWinControl.Rectangle</value>
		public System.Drawing.Rectangle Rectangle 
		{
			get 
			{
				Rect rect = new Rect();
				System.Drawing.Rectangle r = System.Drawing.Rectangle.Empty;
				if(Win32Layer.GetWindowRect(hwnd, ref rect))
				{
					// The Win32 rectangle holds edges, so width and height are differences; left
					// 10 and right 110 give a width of 100.
					r = new System.Drawing.Rectangle(rect.left, rect.top, rect.right - rect.left,
						rect.bottom - rect.top);
				}

				return r;
			}
		}

		/// <value>See IWinControl.ClientRectangle</value>
		public System.Drawing.Rectangle ClientRectangle 
		{
			get 
			{
				Rect rect = new Rect();
				System.Drawing.Rectangle r = System.Drawing.Rectangle.Empty;
				// GetClientRect is relative to the client area, so the result normally starts at
				// 0,0. On failure it stays Empty.
				if(Win32Layer.GetClientRect(hwnd, ref rect))
				{
					r = new System.Drawing.Rectangle(rect.left, rect.top, rect.right - rect.left,
						rect.bottom - rect.top);
				}

				return r;
			}
		}
		/// <value>See IWinControl.Enabled</value>
		public bool Enabled 
		{
			get 
			{
				return Win32Layer.IsWindowEnabled(hwnd);
			}
		}

		/// <value>See IWinControl.Visible</value>
		public bool Visible 
		{
			get 
			{
				return Win32Layer.IsWindowVisible(hwnd);
			}
		}

		/// <value>See IWinControl.HasFocus</value>
		public bool HasFocus 
		{
			get 
			{
				// Compares the window with the foreground window only, so a child control with
				// keyboard focus still reports false.
				return Win32Layer.GetForegroundWindow() == hwnd;
			}
		}

		/// <value>See IWinControl.HWND</value>
		public IntPtr HWND 
		{
			get 
			{
				return hwnd;
			}
		}
 
		/// <value>See IWinControl.Id</value>
		public long Id
		{
			get 
			{
				return	Win32Layer.GetCtrlId(hwnd);
			}
		}

		/// <value>See IWinControl.HasWindow</value>
		public bool HasWindow 
		{
			get 
			{
				return hwnd != IntPtr.Zero;
			}
		}

		/// <summary>Returns IWinControl which lies at given point if and
		/// only if control has a valid window handle
		/// </summary>
		/// <param name="pt">screen coordinate point</param>
		/// <returns>The windowed control at the point in a Z-Order
		/// topmost to bottommost view or null if none otherwise</returns>
		public IWinControl GetChildAtPoint (System.Drawing.Point pt)
		{

			IWinControl child = null;
			// Every visible child window whose screen rectangle contains the point is collected by
			// handle value.
			ArrayList children = Win32Layer.GetChildren(this.hwnd);

			ArrayList highestWindow = new ArrayList(5);
			int iSize = children.Count;

			//Assume we must search all child windows rectangles to find which
			//ones fall within pt

			for(int i = 0; i < iSize; i++)
			{
				Rect rect = new Rect();
				Rectangle r1 = Rectangle.Empty;
				if(Win32Layer.GetWindowRect((IntPtr)children[i], ref rect))
				{
					r1 = new System.Drawing.Rectangle(rect.left, rect.top, rect.right - rect.left,
						rect.bottom - rect.top);

					if (r1.Contains(pt) && Win32Layer.IsWindowVisible((IntPtr)children[i]))
					{
						highestWindow.Add(((IntPtr)children[i]).ToInt64());
					}
				}
			}

		    // With more than one hit, the sibling z-order list is walked from the top, and the
		    // first hit found wins.
		    if (highestWindow.Count > 1)
			{
				//Get the topmost window
				highestWindow.Sort();
	
				if (highestWindow.Count > 0) 
				{
					for (System.IntPtr windowPtr = Win32Layer.GetWindow(new System.IntPtr((long)highestWindow[0]), 
                              Ft.Sys.Graphical.Win32Layer.GW_HWNDFIRST); windowPtr != System.IntPtr.Zero;
					    windowPtr = Win32Layer.GetWindow(windowPtr, Ft.Sys.Graphical.Win32Layer.GW_HWNDNEXT)) 
					{
						int index = highestWindow.BinarySearch(windowPtr.ToInt64());
	
						if (index >= 0) 
						{
							child = Win32Object.GetWin32Object(new System.IntPtr((long)highestWindow[index]));

 					        // process groupbox's subsumed children 
							// consistent with 8.5
							if (!IsGroupBox(new System.IntPtr((long)highestWindow[index]))) 
							{
								break;
							}
						}
					}
				}
			}
			else if (highestWindow.Count == 1)
			{	
				child = Win32Object.GetWin32Object((System.IntPtr)((long)highestWindow[0]));
			}

			AccessibilityObject acc = (AccessibilityObject)
				AccessibilityObject.GetAccessibilityObject(this.HWND);

			IWinControl aChild = (acc != null) ? acc.GetChildAtPoint(pt) : null;
			// An accessible child without a window replaces the windowed hit only when it belongs
			// to this window and no windowed child lies under the point.
			if (aChild != null && 
				!aChild.HasWindow &&
				aChild.GetWindow() == this.HWND && 
				HasNoWindowedChild(aChild, pt))
			{
				child = aChild;
			}

			return child;
		}

    	/// <summary>
		/// helper to determine whether or not this win32object is of type 
		/// groupbox
		/// </summary>
		private bool IsGroupBox(IntPtr window) 
		{
			string windowClassName = Win32Layer.GetClassName(window);
			int style = Win32Layer.GetWindowLongPtr(window, 
                GetWindowLong.GWL_STYLE);
			
			windowClassName = windowClassName.ToLower();
		    return ((windowClassName.Equals("button")) && 
		        ((style & (long)ButtonStyles.BS_GROUPBOX) 
                        == (long)ButtonStyles.BS_GROUPBOX));
		}

		/// <summary>
		/// helper to support setting mouse to this coordinate accounting for
		/// window handles.
		/// </summary>
		/// <returns>point in screen coordinates</returns>
		public System.Drawing.Point PointToScreen (System.Drawing.Point pt)
		{
			Ft.Sys.Graphical.Point p = new Ft.Sys.Graphical.Point();
			p.x = pt.X;
			p.y = pt.Y;
			// When the conversion fails, the caller gets Point.Empty rather than an exception.
			if (!Win32Layer.ClientToScreen(this.HWND, ref p))
			{
				return System.Drawing.Point.Empty;
			}

			return new System.Drawing.Point(p.x, p.y);
		}

		/// <value>Children of a given window</value>
		public IWinControl[] Children
		{
			get
			{
				// The result is null, not an empty array, when there are neither window nor
				// accessible children.
				IWinControl[] windows = null;
				ArrayList children = Win32Layer.GetChildren(this.HWND);
				ArrayList aggregateChildren = new ArrayList(20);

				if (children.Count > 0)
				{
					for (int i = 0; i < children.Count; i++) 
					{
						if ( children[i] is IWinControl)
						{
							aggregateChildren.Add(children[i]);
						}
						else
						{
							aggregateChildren.Add(new Win32Object((IntPtr)children[i]));
						}
					}
				}

				AccessibilityObject acc = (AccessibilityObject)
						AccessibilityObject.GetAccessibilityObject(this.HWND);
				
				if (acc != null)
				{
					IWinControl[] a11yChildren = acc.Children;
			
					// Accessible children are appended after the window children, so the same
					// control may appear in both parts.
					aggregateChildren.AddRange(a11yChildren);
				}

				if (aggregateChildren.Count > 0)
				{
					windows = (IWinControl[])aggregateChildren.ToArray(typeof(IWinControl));
				}
					
				return windows;
			}

		}

		/// <value>Retrieves the IWinControl object corresponding to the
		/// ownder in Win32 for this control if the owner's window handle
		/// is available.
		/// </value>
		public IWinControl Owner
		{
			get
			{
				IntPtr hOwner = Win32Layer.GetWindow(hwnd, Win32Layer.GW_OWNER);

				if (hOwner == IntPtr.Zero) 
					return null;

				return 	new Win32Object(hOwner);
			}
		}

		/// <value>See: IWinControl.ClassName</value>
		public object ClassName
		{
			get 
			{
				string name = Win32Layer.GetClassName(hwnd);
				// A null class name, as for a destroyed window, keeps the last known value.
				savedClassName = (name != null) ? name : savedClassName;
				return savedClassName;
			}
		}
				
		/// <value>See: IWinControl.Text</value>
		public string Text {
			get {
				return Win32Layer.GetWindowText(hwnd);
			}
		}

		/// <value>See: IWinControl.Name</value>
		public string Name {
			get 
			{
				return Win32Layer.GetWindowText(hwnd);
			}
		}

		/// <summary>See IWinControl.BringToFront</summary>
		public void BringToFront()
		{
			Win32Layer.BringWindowToTop(hwnd);
		}

		/// <summary>See IWinControl.Close</summary>
		public void  Close() 
		{
			// The message is posted, so the call returns before the window has handled the close.
			Win32Layer.PostMessage(hwnd, Messages.WM_SYSCOMMAND, SysCommands.SC_CLOSE, 0);
		}

		/// <summary>
		/// See IWinControl.Maximize - genuine support for top level win32 
		/// windows with a message passthru to the win32 bit so that it 
		/// notifies the native C++ object otherwise
		/// </summary>
		public void  Maximize()
		{
			// Support the legacy member WindowMaximize
		    if (IsTopLevelControl)
            {
                // Top level window
			    Win32Layer.ShowWindow(hwnd, Ft.Sys.Graphical.Win32Layer.SW_SHOWMAXIMIZED);
                return;
            }
            
            // control within top level window
			Win32Layer.SendMessage(this.HWND, Messages.WM_SYSCOMMAND, SysCommands.SC_MAXIMIZE, 0);

		}

		/// <summary>
		/// See IWinControl.Minimize - genuine support for win32 top level
		/// windows passing minimize messages to win32 bit otherwise
		/// </summary>
		public void  Minimize() 
		{
			// Support the legacy member WindowMinimize
			if (IsTopLevelControl)
            {
                // Top level window
			    Win32Layer.ShowWindow(hwnd, Ft.Sys.Graphical.Win32Layer.SW_MINIMIZE);
                return;
            }
            
            // control within top level window
			Win32Layer.SendMessage(this.HWND, Messages.WM_SYSCOMMAND, SysCommands.SC_MINIMIZE, 0);
		}


		/// <summary>
		/// See IWinControl.Restore - genuine support for win32 top level
		/// windows passing restore messages to win32 bit otherwise
		/// </summary>
		public void  Restore() 
		{
			// Support the legacy member WindowRestore
			if (IsTopLevelControl)
            {
                // Top level window
			    Win32Layer.ShowWindow(hwnd, Ft.Sys.Graphical.Win32Layer.SW_RESTORE);
                return;
            }
            
            // control within top level window
			Win32Layer.SendMessage(this.HWND, Messages.WM_SYSCOMMAND, SysCommands.SC_RESTORE, 0);
		}

		/// <value>See: IWinControl.IsIconified</value>
		public bool IsIconified
		{
            get 
            {
                return Win32Layer.IsIconic(hwnd);
            }
		}

		/// <value>See: IWinControl.IsMaximized</value>
		public bool IsMaximized
		{
			get 
			{
				return Win32Layer.IsZoomed(hwnd);
			}
		}

		/// <summary>
		/// Returns a list of all supported property names.
		/// </summary>
		/// <returns>array of property names</returns>
		public string[] GetSupportedProperties() 
		{
			string[] merged = MergeAccessibleProperties();

			return merged;
		}

		/// <summary>
		/// Provides a delegation mechanism which supports requests to
		/// return accessibility properties 
		/// </summary>
		/// <param name="propertyName">Requested property i.e. Caption, Text,
		/// Name etc. </param>
		public object GetProperty(string propertyName)
		{
			object prop = null;

			// Names that are not in the Win32 table fall through to the accessibility object, and
			// the result is null when no accessibility object exists.
			if (getPropertyLookup.Contains(propertyName))
			{
				prop = ((Win32GetPropertyDelegate)
					getPropertyLookup[propertyName])(this);
			}
			else 
			{
				AccessibilityObject acc = (AccessibilityObject)
					AccessibilityObject.GetAccessibilityObject(this.HWND);

				prop = (acc != null) ? acc.GetProperty(propertyName) : null;
			}

			return prop;
		}

		/// <summary> attempts to set a property which is supported in the 
		/// the win32 interface --- support additional properties by
		/// delegating to the accessibility object
		/// </summary>
		/// <param name="propertyName">The name of the 
		/// property to set.</param>
		/// <param name="propertyValue">The new property value.</param>
		public void SetProperty(string propertyName, object propertyValue) 
		{
			// Unknown names go to the accessibility object, and nothing is set when no
			// accessibility object exists.
			if (setPropertyLookup.Contains(propertyName))
			{
				((Win32SetPropertyDelegate)setPropertyLookup[propertyName])
					(this, propertyValue);
			}
			else
			{
				AccessibilityObject acc = (AccessibilityObject)
					AccessibilityObject.GetAccessibilityObject(this.HWND);

				if (acc != null)
				{
					acc.SetProperty(propertyName, propertyValue);
				}
			}
		}

		/// <summary>
		/// See IWinControl.IsTopLevelControl
		/// support public exposure of isTopLevelControl
		/// </summary>
		public bool IsTopLevelControl
		{
			get
			{
				// The result is computed once and cached for the life of the instance, so later
				// changes to the parent or style are not seen.
				if (!isTopLevelControlSet)
				{
					IWinControl parent = Parent;
					// Under an accessible parent the popup style decides. Otherwise the window is
					// top level when it has no real parent.
					this.isTopLevelControl = (parent is AccessibilityObject) ? 
						this.IsPopup :
						(parent == null || parent.HWND == IntPtr.Zero ||
						Win32Layer.IsDesktopWindow(parent.HWND));
				    
				    isTopLevelControlSet = true;
				}
				
				return isTopLevelControl;
			}
		}

		/// <summary>
		/// support public exposure of controlTypeName
		/// </summary>
		/// <returns>A string which composes the controlType common identifier</returns>
		public String ControlTypeName
		{
			get
			{				
				// The control type is built as the class name and the GWL_STYLE value, joined by
				// the shared delimiters.
				string ctrlRoleValue = this.ClassName + Ft.Domain.Delimiters.classAndstyleDelimiter +
                    Win32Layer.GetWindowLongPtr(this.HWND, GetWindowLong.GWL_STYLE).ToString();

				String typeName = Ft.Domain.Delimiters.roleAndClassDelimiter + ctrlRoleValue;
				return typeName;
			}
		}
		/// <summary>
		/// Determine if two controls are the equal by comparing window ptrs and classname
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>TRUE if equal</returns>
		public override bool Equals(object obj) 
		{
			if(obj is Win32Object)
			{
				debug.Debug("Equals: " + this.ToString() + " and " + obj.ToString());

				Win32Object check = (Win32Object)obj;
				
				// Instances are equal when their handles match and, if the other instance has a
				// class name, the class names match too.
				string className = (string)check.ClassName; 

				if(check.HWND.Equals(this.HWND))
				{					
					if(className == null)
						return true;
					else
					{ 
						if(check.ClassName.Equals(this.ClassName)) 
							return true;
						else 
							return false;
					}
				}
				else 
					return false;
			}
			else
				return false;
		}

		/// <value>See: Win32Object.IsSubitem</value>
		public bool IsSubitem
		{
			get
			{
				return false;
			}
		}

		/// <value>See: Win32Object.ProcessID</value>
		public int ProcessID
		{
			get
			{
				int procId = 0;
				Win32Layer.GetWindowThreadProcessId(this.HWND, out procId);
				return procId;
			}
		}
        
        static private object NameProperty (Win32Object obj)
        {
    		AccessibilityObject acc = (AccessibilityObject)
    			AccessibilityObject.GetAccessibilityObject(obj.HWND);

    		return (acc != null) ? acc.Name : null;
        }

		/// <summary> Returns the value of the item which is the Text of the window</summary>
		static private object ValueProperty (Win32Object obj) 
		{
			return Win32Layer.GetWindowText(obj.HWND);
		}

		/// <summary>Returns the visibility of this win32 item</summary>
		static private object VisibleProperty(Win32Object obj)
		{
			return Win32Layer.IsWindowVisible(obj.HWND);
		}

		/// <summary>Returns the classname of this win32 item</summary>
		static private object ClassProperty(Win32Object obj)
		{
			return obj.ClassName;
		}

		/// <summary>Returns the screen rect for this win32 item</summary>
		static private object ScreenRectangleProperty(Win32Object obj)
		{
			return obj.Rectangle;
		}

		/// <summary>Returns the client rect for this win32 item</summary>
		static private object ClientRectangleProperty(Win32Object obj)
		{
			return obj.ClientRectangle;
		}

		/// <summary>Returns the enabled status for this win32 item</summary>
		static private object EnabledProperty(Win32Object obj)
		{
			return obj.Enabled;
		}

		/// <summary>Returns the item text for this win32 item</summary>
		static private object TextProperty(Win32Object obj)
		{
            // 8.6 - legacy returns a11y name to support pre-8.6 behavior
            return NameProperty(obj);
		}

		/// <summary>Returns the caption for this win32 item</summary>
		static private object CaptionProperty(Win32Object obj)
		{
			string v = (string)ValueProperty(obj);

			return (v != null && v.Length > 0) ? v : NameProperty(obj);
		}

		/// <summary>Returns the process id for this win32 item</summary>
		static private object ProcessIdProperty(Win32Object obj)
		{
			return obj.ProcessID;
		}

		/// <summary>Returns the hwnd of this win32 item</summary>
		static private object HwndProperty(Win32Object obj)
		{
			// The handle is truncated to 32 bits, which can throw for a 64-bit handle value
			// outside the int range.
			return obj.HWND.ToInt32();
		}

		/// <summary>Returns the ctrlID for this win32 item</summary>
		static private object IdProperty(Win32Object obj)
		{
			return obj.Id;
		}

		/// <summary>Returns the control the background color of the caller.
		/// </summary> 
		static private object BackgroundColorProperty(Win32Object obj)
		{
			return GDILayer.GetBackGroundColor(obj.HWND);
		}

		/// <summary>Returns the control the text color of the caller.
		/// </summary> 
		static private object TextColorProperty(Win32Object obj)
		{
			return GDILayer.GetDisplayedTextColor(obj.HWND);
		}

		/// <summary>
		/// Returns the GWL_STYLE for this Win32Object
		/// </summary>
		static private object StyleProperty(Win32Object obj)
		{			
		    return Win32Layer.GetWindowLongPtr(	obj.HWND, 
								GetWindowLong.GWL_STYLE);
			
		}

		/// <summary>
		/// Returns the GWL_EXSTYLE for this Win32Object
		/// </summary>
		static private object ExstyleProperty(Win32Object obj)
		{			
		    return Win32Layer.GetWindowLongPtr(obj.HWND, 
			    GetWindowLong.GWL_EXSTYLE);
		}

		/// <summary>
		/// Sets the GWL_STYLE for this window.
		// special notes:
		// no validation is performed, invalid values may leave the application in an unstable state.
		/// </summary>
		static private void StyleSetProperty(Win32Object obj, object propertyValue)
		{			
		    // The value must be an int, boxed, or the unboxing cast throws InvalidCastException.
		    Win32Layer.SetWindowLongPtr(obj.HWND, 
				GetWindowLong.GWL_STYLE, (int)propertyValue);
		}

		/// <summary>
		/// Sets the GWL_EXSTYLE for this window.
		// special notes:
		// no validation is performed, invalid values may leave the application in an unstable state.
		/// </summary>
		static private void ExstyleSetProperty(Win32Object obj, object propertyValue)
		{			
			Win32Layer.SetWindowLongPtr(obj.HWND, 
				GetWindowLong.GWL_EXSTYLE, (int)propertyValue);
		}
		/// <summary>
		/// Returns the GCL_STYLE for this Win32Object
		/// </summary>
		static private object ClassstyleProperty(Win32Object obj)
		{			
		    return Win32Layer.GetClassLongPtr(obj.HWND, 
			    ClassLongIndex.GCL_STYLE);
		}

		/// <summary>
		/// Sets the GCL_STYLE for this window.
		// special notes:
		// no validation is performed, invalid values may leave the application in an unstable state.
		/// </summary>
		static private void ClassstyleSetProperty(Win32Object obj, object propertyValue)
		{			
			Win32Layer.SetClassLongPtr(obj.HWND, 
				ClassLongIndex.GCL_STYLE, (int)propertyValue);
		}

		/// <summary>Returns whether the win32 control is actually windowed</summary> 
		static private object WindowedcontrolProperty(Win32Object obj)
		{
			return true; 
		}

		/// <summary>
		/// A value of -1 marks the hash code as not yet computed, so a genuine hash of -1 is
		/// recomputed on every call.
		/// </summary>
		private int hashcode = -1;

		/// <summary>
		/// used for hash lookups in the object map.  hash value needs to be
		/// consistent throughout windows session, necessary to have
		/// multiple instances compare as equal using hash equals method.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode() 
		{		
			if (hashcode == -1)
			{
				IntPtr key = this.HWND;
				int pid = 0;
				String className;
				// The thread id, handle and class name are mixed so that separate instances for
				// the same window hash alike, as Equals needs.
				int result = Win32Layer.GetWindowThreadProcessId(key, out pid) +
                    HWND.ToInt32();
				className = (string)this.ClassName;

				// Need to use Object.GetHashCode to avoid same hashcodes
				hashcode = result.GetHashCode() + 
					((className != null) ? (className.GetHashCode())  : 0);
			}

			return hashcode;
		}

		/// <summary>
		/// saved on construction to for days when window is not around - 
		/// window does not support RTTI
		/// </summary>
		private string savedClassName = null;

		/// <summary>
		/// saved on construction to for days when window is not around - 
		/// window does not support RTTI
		/// </summary>
		private string savedText = null;

		/// <summary>
		/// whether isTopLevelControl has been computed
		/// </summary>
		private bool isTopLevelControlSet = false;

		/// <summary>
		/// cached result of IsTopLevelControl
		/// </summary>
		private bool isTopLevelControl = false;

		/// <value>See IWinControl.AccessibleRole</value>
		public string AccessibleRole 
		{
			get 
			{
				IWinControl acc = 
					AccessibilityObject.GetAccessibilityObject(this.HWND);

				return (acc != null) ? acc.AccessibleRole : null;
			}
		}

		/// <value>See IWinControl.IsPopup</value>
		public bool IsPopup 
		{
			get 
			{
				// The style is cast to uint so the WS_POPUP high bit can be tested.
				uint style = (uint)Win32Layer.GetWindowLongPtr(HWND, GetWindowLong.GWL_STYLE);
    
				return (WindowStyles.WS_POPUP & style) == WindowStyles.WS_POPUP;
			}
		}
		
		/// <value>See IWinControl.UniqueId</value>
		public string UniqueId 
		{
			get 
			{
				return HWND.ToString() + ClassName + NameProperty(this);
			}
		}

		/// <value>See IWinControl.IsWin32ParentTheDesktop</value>
		public bool IsWin32ParentTheDesktop
		{
			get 
			{
				IntPtr ptr = Win32Layer.GetAncestor(HWND, 
					Ft.Sys.Graphical.Win32Layer.GA_PARENT);
				
				// A window without any parent is not treated as a child of the desktop.
				if (ptr == IntPtr.Zero) 
				{
					return false;
				}

				return Win32Layer.IsDesktopWindow(ptr);
			}

		}

		/// <summary>
		/// support accumulation of ALL supported properties in calculating
		/// GetSupportedProperties
		/// </summary>
		private string[] MergeAccessibleProperties()
		{
			ArrayList merged = new ArrayList();

			merged.AddRange(supportedProperties);
			// Accessibility property names are appended only when they are not already present, so
			// Win32 names keep their place first in the list.
			for (int a = 0; a < AccessibilityObject.supportedProperties.Length; a++)
			{	
				if (!merged.Contains(AccessibilityObject.supportedProperties[a])) 
				{
					merged.Add(AccessibilityObject.supportedProperties[a]);
				}
			} 

			string[] ret = new string[ merged.Count ];

			merged.CopyTo(ret);

			return ret;
		}

		/// <summary>
		/// debug representation of win32 control in {.hwnd, .className} format
		/// </summary>
		public override String ToString ()
		{
			string c = (string)this.ClassName;
			c = (c != null) ? c : "<no class>";
			return "{" + this.HWND.ToString() + ", " + c + "}";
		}

		/// <value>See IWinControl.AccessibleParent</value>
		public IWinControl AccessibleParent
		{
			get 
			{
			    IWinControl acc = 
			        	AccessibilityObject.GetAccessibilityObject(this.HWND);
                
				return (acc != null) ? acc.AccessibleParent : null;
			}

		}

		/// <value>See IWinControl.WindowHandle</value>
		public IntPtr WindowHandle
		{
			get 
			{
				return HWND;
			}
		}

		/// <value>See IWinControl.AccessibleChildren</value>
		public IWinControl[] AccessibleChildren
		{
			get
			{				
				IWinControl acc =
					AccessibilityObject.GetAccessibilityObject(this.HWND);
            
				return (acc != null) ? acc.AccessibleChildren : null;
			}
		}

		/// <value>See IWinControl.IsReallyVisible</value>
		public bool IsReallyVisible
		{
			get 
			{
				return Visible;
			}
		}

		/// <summary> Returns a name for this instance suitable for use in
		/// error reporting.
		/// </summary>
		public String GetUsableName()
		{
			string m = Name;
			// An empty window text falls back to the class name with dots removed.
			if (m == null || m.Length == 0)
			{
				m = (string)ClassName;
				if (m != null)
					m = m.Replace(".", "");
				else
					debug.Debug("GetUsableName: Win Domain: No Descriptive name");
			}
			debug.Debug("GetUsableName: Win Domain: {0}", m);
			return m;
		}

		/// <value>See: IWinControl.Index</value>
		public int Index 
		{
			get 
			{
				return 0;	
			}
		}
		/// <value>See: IWinControl.AccessibilityId</value>
		public object AccessibilityId
		{
			get 
			{
				return 0;
			}
		}

		/// <value>See IWinControl.TID</value>
		public int TID
		{
			get 
			{
				int dwProcId = 0;

				return Win32Layer.GetWindowThreadProcessId(HWND, out dwProcId);
			}
		}

		/// <summary>
		/// Return the Windows window handle for this control
		/// </summary>
		/// <returns>IntPtr the Windows Windows window handle</returns>
		public IntPtr GetWindow() 
		{
			return HWND;
		}

		/// <value>See: IWinControl.Role</value>
		public object Role 
		{
			get
			{
				IWinControl acc = 
					AccessibilityObject.GetAccessibilityObject(this.HWND);

				// Like the other accessibility getters, this returns null when no accessibility
				// object exists.
				return (acc != null) ? acc.Role : null;
            }
		}

		/// <value>See IWinControl.Invalid</value>
		public bool Invalid
		{
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// support logic which determines whether or not a point has mouse
		/// hit-type windowed control, current logic does not guarantee that
		/// a no-window node is the highest hit test because we could not
		/// determine panel-dialog object model and popup-dialog visibility.
		/// </summary>
		private bool HasNoWindowedChild(IWinControl ctrl, System.Drawing.Point pt) 
		{
			// This is false for any control that is not an AccessibilityObject.
			return 
				(ctrl is AccessibilityObject &&
				!(((AccessibilityObject)ctrl).DoesAnyChildAtPointHaveWindow(pt)));
		}
	}
}
