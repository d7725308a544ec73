using System;
using System.Reflection;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Accessibility;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Screen = Rational.Test.Ft.Sys.Graphical.Screen;

//This class is a platform specific class it make heavy use of Accessibility.IAccessible interface

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Handles creating and managing the Accessibility.IAccessible interface for a given cursor position or a window associated with the Accessibility.IAccessible interface.
	/// </summary>
	public class AccessibilityObject: IWinControl
	{
		public enum ObjectType
		{
			Container   = 1,
			RealObject  = 2,
			SimpleElement = 3,
			NotSimple = 4,
		}

		/// <summary>
		/// Types of information that can be requested from an IAccessible
		/// </summary>
		private enum InfoType
		{
			INFO_ROLE = 1,
			INFO_STATE = 2,
			INFO_NAME = 3,
			INFO_VALUE = 4,
			INFO_CHILDCOUNT = 5,
			INFO_RECTANGLE = 6,
			INFO_PARENT = 7,
			INFO_CHILD = 8,
			INFO_HITTEST = 9,
			INFO_DESCRIPTION = 10,
			INFO_HELP = 11,
			INFO_HELPFILE = 12,
			INFO_HELPTOPICID = 13,
			INFO_KEYSHORTCUT = 14, 
			INFO_DEFAULTACTION = 15
		}

		private class Key
		{
			private IAccessible accessor;
			private object id;

			public Key(IAccessible acc, object objId)
			{
				accessor = acc;
				id = objId;
			}
			public IAccessible Accessor {get{ return this.accessor;}}
			public object Id     {get {return this.id; }}
		}

		private class ParentLookup
		{
			private IntPtr window;
			private int tid;
			private string name;
			private object accessibilityId;
			private int objectIndex;
			private object classname;

			public IntPtr Window {get{return window;} set{window = value;}}
			public int TID { get{ return tid;} set{ tid = value;}}
            public string Name { get{ return name;} set{ name = value;}}
			public object AccessibilityId { get{return accessibilityId;} set{accessibilityId = value;}}
            public int ObjectIndex { get{ return objectIndex;} set{ objectIndex = value;}}
			public object ClassName { get{ return classname;} set{ classname = value;}}
			
		}

		// Class instance variables
		private object role;
		private bool isInvalid;
		private bool controlOwnsHwnd;
		private bool isWindowedControl;
		private IntPtr hWnd;
		private IntPtr associatedHWND;
		
		// Set if the underlying COM accessibility object is a SimpleElement [UIAC term]
		private object simpleChild;
		private static FtDebug debug = new FtDebug ("AccessibilityObject");
		private ObjectType type;
		private Key lookupKey;

		// Save off the accessible parent for optimization/reuse
		private IAccessible aParent = null;

		// Don't look for windows unless specifically required
		private bool getWindowForChild = false;
        private bool findWindow = false;

		private int hashcode = -1;
		private int objectIndex = 0;
		private string savedName = null;
		// These are the properties that can be requested
		public static readonly string[] supportedProperties = new string[]{
                PropertyNames.PROPERTY_NAME, PropertyNames.PROPERTY_VALUE, PropertyNames.PROPERTY_STATE,
                PropertyNames.PROPERTY_ROLE, PropertyNames.PROPERTY_SCREENRECT, PropertyNames.PROPERTY_CLIENTRECT,
                PropertyNames.PROPERTY_HASFOCUS, PropertyNames.PROPERTY_DESCRIPTION, PropertyNames.PROPERTY_HELP, 
				PropertyNames.PROPERTY_CHILDCOUNT, PropertyNames.PROPERTY_CLASS, PropertyNames.PROPERTY_VISIBLE,
                PropertyNames.PROPERTY_ENABLED, PropertyNames.PROPERTY_TEXT, PropertyNames.PROPERTY_DEFACTION,
                PropertyNames.PROPERTY_HELPTOPIC, PropertyNames.PROPERTY_KEYSHORTCUT, PropertyNames.PROPERTY_HELPFILE,
                PropertyNames.PROPERTY_PROCESSID, PropertyNames.PROPERTY_FONT, PropertyNames.PROPERTY_HWND,
                PropertyNames.PROPERTY_ID, PropertyNames.PROPERTY_STYLE, PropertyNames.PROPERTY_EXSTYLE,
                PropertyNames.PROPERTY_CLASSSTYLE, PropertyNames.PROPERTY_WINDOWEDCTRL, PropertyNames.PROPERTY_ASSOCIATEDID
		};

		// These are the properties that can be set
		private static readonly string[] supportedSetProperties = new string[]{
			PropertyNames.PROPERTY_NAME, PropertyNames.PROPERTY_VALUE, PropertyNames.PROPERTY_STYLE,
			 PropertyNames.PROPERTY_EXSTYLE, PropertyNames.PROPERTY_CLASSSTYLE
		};

		// The lookups for the properties that can be set
		private static Hashtable getPropertyLookup = new Hashtable(supportedProperties.Length);
		private static Hashtable setPropertyLookup = new Hashtable(supportedSetProperties.Length);

		// Name of the property and the corresponding method name (just the property name with the Property suffix)
		private static Hashtable roleLookup = new Hashtable(250);
        
		// Reverse lookup from the role string to the role id
		private static Hashtable roleLookupByString = new Hashtable(250);

		// Lookup to see if the accessible objects are equal
        private Hashtable equalsLookup;

		// Handles tracking of the exceptions to be thrown in the event accessiblity 
		// is turned off
		private static bool accessibilityOn = true;

		// Cache off the TID when we have it to reduce the number of OS calls
		private int tid;

		/// <summary>
		/// Static constructor to handle setting up information about the AccessibilityObject including pre-creating delegates
		/// </summary>
		static AccessibilityObject()
		{
			// The property getters and setters are bound by name through reflection. A supported
			// property name has its dots removed, its first letter upper-cased, and "Property" or
			// "SetProperty" appended. For example, ".screenrect" would map to
			// "ScreenrectProperty". If a private static method with that exact name and signature
			// is missing, GetMethod returns null and CreateDelegate throws, so the type
			// initializer fails for the whole class.
			Type t = Type.GetType("Rational.Test.Ft.Domain.Pdf.AccessibilityObject");

			Type getType = Type.GetType("Rational.Test.Ft.Domain.Pdf.AccGetPropertyDelegate"), 
				setType = Type.GetType("Rational.Test.Ft.Domain.Pdf.AccSetPropertyDelegate"); 
			for(int i = 0; i < supportedProperties.Length; ++i)
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder(supportedProperties[i].Replace(".", ""));
				char capLetter = char.ToUpper(builder[0]);
				builder[0] = capLetter;
				string methodName = builder.ToString() + "Property";

				MethodInfo getMethod = t.GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Static);
				AccGetPropertyDelegate getDelegate = (AccGetPropertyDelegate)Delegate.CreateDelegate(getType, getMethod);
				
				getPropertyLookup.Add(supportedProperties[i], getDelegate);
			}

			for(int i = 0; i < supportedSetProperties.Length; ++i) 
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder(supportedSetProperties[i].Replace(".", ""));
				char capLetter = char.ToUpper(builder[0]);
				builder[0] = capLetter;
				string methodName = builder.ToString() + "SetProperty";

				MethodInfo getMethod = t.GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Static);
				AccSetPropertyDelegate getDelegate = (AccSetPropertyDelegate)Delegate.CreateDelegate(setType, getMethod);
				
				setPropertyLookup.Add(supportedSetProperties[i], getDelegate);
			}	   

			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_TITLEBAR, ".Titlebar");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_MENUBAR, ".Menubar");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_SCROLLBAR, ".Scrollbar");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_GRIP, ".Grip");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_SOUND, ".Sound");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_CURSOR, ".Cursor");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_CARET, ".Caret");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_ALERT, ".Alert");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_WINDOW, ".Window");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_CLIENT, ".Client");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_MENUPOPUP, ".Menupopup");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_MENUITEM, ".Menuitem");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_TOOLTIP, ".Tooltip");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_APPLICATION, ".Application");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_DOCUMENT, ".Document");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_PANE, ".Pane");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_CHART, ".Chart");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_DIALOG, ".Dialog");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_BORDER, ".Border");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_GROUPING, ".Grouping");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_SEPARATOR, ".Separator");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_TOOLBAR, ".Toolbar");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_STATUSBAR, ".Statusbar");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_TABLE, ".Table");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_COLUMNHEADER, ".Columnheader");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_ROWHEADER, ".Rowheader");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_COLUMN, ".Column");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_ROW, ".Row");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_CELL, ".Cell");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_LINK, ".Link");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_HELPBALLOON, ".Helpballoon");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_CHARACTER, ".Character");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_LIST, ".List");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_LISTITEM, ".Listitem");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_OUTLINE, ".Outline");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_OUTLINEITEM, ".Outlineitem");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_PAGETAB, ".Pagetab");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_PROPERTYPAGE, ".Propertypage");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_INDICATOR, ".Indicator");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_GRAPHIC, ".Graphic");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_STATICTEXT, ".Statictext");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_TEXT, ".Text");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_PUSHBUTTON, ".Pushbutton");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_CHECKBUTTON, ".Checkbutton");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_RADIOBUTTON, ".Radiobutton");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_COMBOBOX, ".Combobox");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_DROPLIST, ".Droplist");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_PROGRESSBAR, ".Progressbar");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_DIAL, ".Dial");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_HOTKEYFIELD, ".Hotkeyfield");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_SLIDER, ".Slider");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_SPINBUTTON, ".Spinbutton");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_DIAGRAM, ".Diagram");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_ANIMATION, ".Animation");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_EQUATION, ".Equation");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_BUTTONDROPDOWN, ".Buttondropdown");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_BUTTONMENU, ".Buttonmenu");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_BUTTONDROPDOWNGRID, ".Buttondropdowngrid");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_WHITESPACE, ".Whitespace");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_PAGETABLIST, ".Pagetablist");
			roleLookup.Add(AccessibilityLayer.ROLE_SYSTEM_CLOCK, ".Clock");

			// This reverse table must stay in step with roleLookup. Each role string here must map
			// back to the same role id that roleLookup maps to it.
			roleLookupByString.Add(".Titlebar", AccessibilityLayer.ROLE_SYSTEM_TITLEBAR);
			roleLookupByString.Add(".Menubar", AccessibilityLayer.ROLE_SYSTEM_MENUBAR);
			roleLookupByString.Add(".Scrollbar", AccessibilityLayer.ROLE_SYSTEM_SCROLLBAR);
			roleLookupByString.Add(".Grip", AccessibilityLayer.ROLE_SYSTEM_GRIP);
			roleLookupByString.Add(".Sound", AccessibilityLayer.ROLE_SYSTEM_SOUND);
			roleLookupByString.Add(".Cursor", AccessibilityLayer.ROLE_SYSTEM_CURSOR);
			roleLookupByString.Add(".Caret", AccessibilityLayer.ROLE_SYSTEM_CARET);
			roleLookupByString.Add(".Alert", AccessibilityLayer.ROLE_SYSTEM_ALERT);
			roleLookupByString.Add(".Window", AccessibilityLayer.ROLE_SYSTEM_WINDOW);
			roleLookupByString.Add(".Client", AccessibilityLayer.ROLE_SYSTEM_CLIENT);
			roleLookupByString.Add(".Menupopup", AccessibilityLayer.ROLE_SYSTEM_MENUPOPUP);
			roleLookupByString.Add(".Menuitem", AccessibilityLayer.ROLE_SYSTEM_MENUITEM);
			roleLookupByString.Add(".Tooltip", AccessibilityLayer.ROLE_SYSTEM_TOOLTIP);
			roleLookupByString.Add(".Application", AccessibilityLayer.ROLE_SYSTEM_APPLICATION);
			roleLookupByString.Add(".Document", AccessibilityLayer.ROLE_SYSTEM_DOCUMENT);
			roleLookupByString.Add(".Pane", AccessibilityLayer.ROLE_SYSTEM_PANE);
			roleLookupByString.Add(".Chart", AccessibilityLayer.ROLE_SYSTEM_CHART);
			roleLookupByString.Add(".Dialog", AccessibilityLayer.ROLE_SYSTEM_DIALOG);
			roleLookupByString.Add(".Border", AccessibilityLayer.ROLE_SYSTEM_BORDER);
			roleLookupByString.Add(".Grouping", AccessibilityLayer.ROLE_SYSTEM_GROUPING);
			roleLookupByString.Add(".Separator", AccessibilityLayer.ROLE_SYSTEM_SEPARATOR);
			roleLookupByString.Add(".Toolbar", AccessibilityLayer.ROLE_SYSTEM_TOOLBAR);
			roleLookupByString.Add(".Statusbar", AccessibilityLayer.ROLE_SYSTEM_STATUSBAR);
			roleLookupByString.Add(".Table", AccessibilityLayer.ROLE_SYSTEM_TABLE);
			roleLookupByString.Add(".Columnheader", AccessibilityLayer.ROLE_SYSTEM_COLUMNHEADER);
			roleLookupByString.Add(".Rowheader", AccessibilityLayer.ROLE_SYSTEM_ROWHEADER);
			roleLookupByString.Add(".Column", AccessibilityLayer.ROLE_SYSTEM_COLUMN);
			roleLookupByString.Add(".Row", AccessibilityLayer.ROLE_SYSTEM_ROW);
			roleLookupByString.Add(".Cell", AccessibilityLayer.ROLE_SYSTEM_CELL);
			roleLookupByString.Add(".Link", AccessibilityLayer.ROLE_SYSTEM_LINK);
			roleLookupByString.Add(".Helpballoon", AccessibilityLayer.ROLE_SYSTEM_HELPBALLOON);
			roleLookupByString.Add(".Character", AccessibilityLayer.ROLE_SYSTEM_CHARACTER);
			roleLookupByString.Add(".List", AccessibilityLayer.ROLE_SYSTEM_LIST);
			roleLookupByString.Add(".Listitem", AccessibilityLayer.ROLE_SYSTEM_LISTITEM);
			roleLookupByString.Add(".Outline", AccessibilityLayer.ROLE_SYSTEM_OUTLINE);
			roleLookupByString.Add(".Outlineitem", AccessibilityLayer.ROLE_SYSTEM_OUTLINEITEM);
			roleLookupByString.Add(".Pagetab", AccessibilityLayer.ROLE_SYSTEM_PAGETAB);
			roleLookupByString.Add(".Propertypage", AccessibilityLayer.ROLE_SYSTEM_PROPERTYPAGE);
			roleLookupByString.Add(".Indicator", AccessibilityLayer.ROLE_SYSTEM_INDICATOR);
			roleLookupByString.Add(".Graphic", AccessibilityLayer.ROLE_SYSTEM_GRAPHIC);
			roleLookupByString.Add(".Statictext", AccessibilityLayer.ROLE_SYSTEM_STATICTEXT);
			roleLookupByString.Add(".Text", AccessibilityLayer.ROLE_SYSTEM_TEXT);
			roleLookupByString.Add(".Pushbutton", AccessibilityLayer.ROLE_SYSTEM_PUSHBUTTON);
			roleLookupByString.Add(".Checkbutton", AccessibilityLayer.ROLE_SYSTEM_CHECKBUTTON);
			roleLookupByString.Add(".Radiobutton", AccessibilityLayer.ROLE_SYSTEM_RADIOBUTTON);
			roleLookupByString.Add(".Combobox", AccessibilityLayer.ROLE_SYSTEM_COMBOBOX);
			roleLookupByString.Add(".Droplist", AccessibilityLayer.ROLE_SYSTEM_DROPLIST);
			roleLookupByString.Add(".Progressbar", AccessibilityLayer.ROLE_SYSTEM_PROGRESSBAR);
			roleLookupByString.Add(".Dial", AccessibilityLayer.ROLE_SYSTEM_DIAL);
			roleLookupByString.Add(".Hotkeyfield", AccessibilityLayer.ROLE_SYSTEM_HOTKEYFIELD);
			roleLookupByString.Add(".Slider", AccessibilityLayer.ROLE_SYSTEM_SLIDER);
			roleLookupByString.Add(".Spinbutton", AccessibilityLayer.ROLE_SYSTEM_SPINBUTTON);
			roleLookupByString.Add(".Diagram", AccessibilityLayer.ROLE_SYSTEM_DIAGRAM);
			roleLookupByString.Add(".Animation", AccessibilityLayer.ROLE_SYSTEM_ANIMATION);
			roleLookupByString.Add(".Equation", AccessibilityLayer.ROLE_SYSTEM_EQUATION);
			roleLookupByString.Add(".Buttondropdown", AccessibilityLayer.ROLE_SYSTEM_BUTTONDROPDOWN);
			roleLookupByString.Add(".Buttonmenu", AccessibilityLayer.ROLE_SYSTEM_BUTTONMENU);
			roleLookupByString.Add(".Buttondropdowngrid", AccessibilityLayer.ROLE_SYSTEM_BUTTONDROPDOWNGRID);
			roleLookupByString.Add(".Whitespace", AccessibilityLayer.ROLE_SYSTEM_WHITESPACE);
			roleLookupByString.Add(".Pagetablist", AccessibilityLayer.ROLE_SYSTEM_PAGETABLIST);
			roleLookupByString.Add(".Clock", AccessibilityLayer.ROLE_SYSTEM_CLOCK);

		}

		/// <summary>
		/// Create a new accessibility object using the parent IAccessible, child Id or IAccesssible and a window if it is known
		/// </summary>
		/// <param name="window">The Win32 window (hWnd) owning the parent, child, or both</param>
		/// <returns>New AccessibilityObject or null if the accessibility object could not be created</returns>
		public static IWinControl GetAccessibilityObject(IntPtr window)
		{
			try
			{
				IAccessible accessor;

				// Checking for accessibilityOn here gets an exception thrown if accessibility is not set up
				if(AccessibilityLayer.AccessibleObjectFromWindow(window, 0, ref AccessibilityLayer.IAccessibleGuid, out accessor) == AccessibilityLayer.S_OK && accessibilityOn)
				{
					// See if we can get the parent accessible object
					object parent = GetInformation(accessor, 0, AccessibilityObject.InfoType.INFO_PARENT, null, null);
					// A null parent is accepted because a root object has no accessible parent.
					// Any other non-IAccessible result is only logged, and the method returns
					// null.
					if(parent == null || parent is IAccessible)
					{
						AccessibilityObject result = new AccessibilityObject((IAccessible)parent, accessor, window, IntPtr.Zero);
						// Construction can mark the object invalid, for example when it has no
						// role. Callers get null instead of an unusable wrapper.
						return result.Invalid ? null : result;
					}
					else
						debug.Warning("INFO_PARENT of accessible object returned " + parent.GetType().FullName + " instead of Acessibiility.IAccessible");
				}
			}
			catch(System.InvalidCastException cast)
			{
				debug.Warning(Util.Message.Fmt("accessibility.unabletoperformaction", cast.Message));
				throw new UnableToPerformActionException(Util.Message.Fmt("accessibility.unabletoperformaction", cast.Message));
			}

			return null;
		}

		/// <summary>
		/// Create an accessibility object using the parent IAccesible and a child id and or IAccessible and possibly the window
		/// </summary>
		/// <param name="parent">The parent IAccessible</param>
		/// <param name="child">The Child Id in an Integer or SAFEARRAY or the child IAccessible object</param>
        /// <param name="hwnd">window associated with the parent</param>
        /// <param name="parentHwnd">hWnd of the parent</param>
        /// <param name="getAccWindow">do you need to look at hwnd's</param>
		private AccessibilityObject (IAccessible parent, object child, IntPtr hwnd, IntPtr parentHwnd, bool getAccWindow)
		{
			isInvalid = false ;
			findWindow = true;
			// The getAccWindow argument is not used here. This overload always asks
			// ConstructRequirements to build the equals lookup, just like the public constructor
			// does.
			ConstructRequirements(parent, child, hwnd, parentHwnd, true);
		}

		/// <summary>
		/// Create an accessibility object using the parent IAccesible and a child id and or IAccessible and possibly the window
		/// </summary>
		/// <param name="child">The child IAccessible object</param>
		private AccessibilityObject (IAccessible child)
		{
			isInvalid = false ;
            findWindow = false;
			// The window is resolved before ConstructRequirements runs, because findWindow is
			// false and GetAccessibilityInformation will not look it up again. The equals lookup
			// is skipped here. SetupEqualsLookup builds parents through this constructor, so
			// building the lookup here would recurse up the whole parent chain for every level.
			IntPtr win = AccessibilityLayer.WindowFromAccessibleObject(child, ref isInvalid);
			ConstructRequirements(null, child, win, IntPtr.Zero, false);
		}

		/// <summary>
		/// Create an accessibility object using the parent IAccesible and a child id and or IAccessible and possibly the window
		/// </summary>
		/// <param name="parent">The parent IAccessible</param>
		/// <param name="child">The Child Id in an Integer or SAFEARRAY or the child IAccessible object</param>
		/// <param name="window">The hWnd window that can be supplied if it is known for this object</param>
		/// <param name="parentHwnd">The window of the parent, typically this step is faster then the operating system call not having this</param>
		public AccessibilityObject (IAccessible parent, object child, IntPtr hwnd, IntPtr parentHwnd)
		{
			isInvalid = false ;
			findWindow = true;
			ConstructRequirements(parent, child, hwnd, parentHwnd, true);
		}

		/// <summary>
		/// Sets up all necessary data for the accessibility object
		/// </summary>
		/// <param name="parent">The parent IAccesible</param>
		/// <param name="child">The Child Id in an Integer or SAFEARRAY or the child IAccessible object</param>
		/// <param name="window">The hWnd window that can be supplied if it is known for this object</param>
		/// <param name="parentHwnd">The window of the parent, typically this step is faster then the operating system call not having this</param>
		/// <returns></returns>
		private void ConstructRequirements(IAccessible parent, object child, IntPtr hwnd, IntPtr parentHwnd, bool setupEqualslookup)
		{
			isWindowedControl = false;

			// Save off the parent Accessor for later reuse
			aParent = parent;
			
			// Clear out any information
			simpleChild = null;
			// These fields are reset first because every path below may leave them untouched.
			// Stale values from a previous construction must not leak through.
			tid = 0;

			if(child is IAccessible)
			{
				IAccessible accChild = (IAccessible)child;
				GetAccessibilityInformation(accChild, 0, parent, hwnd);
			}
			else
			{
				if(parent != null )
				{
					object result = GetInformation(parent, child, AccessibilityObject.InfoType.INFO_CHILD, null, null);
					if (result != null && result is IAccessible)
					{
						IAccessible returnedChild = (IAccessible)result;
						GetAccessibilityInformation(returnedChild, 0, parent, hwnd);

					} 
					else
					{
						// The parent did not hand back an IAccessible for this child id, so the
						// child is a simple element. It is addressed as (parent, id) rather than
						// as an object in its own right.
						simpleChild = child;
						GetAccessibilityInformation(parent, child, parent, hwnd);

						// Hack to communicate the type of this child
						type = ObjectType.SimpleElement;
					}
					
				}
				else
					throw new BadArgumentException("Input parameters do not correctly specify an IAccessible object");
			}

			if(!isInvalid)
			{
				// The associated window is kept even when the control does not own it. GetWindow,
				// Enabled and the font and caption code read associatedHWND, while hWnd is cleared
				// below for windowless objects.
				associatedHWND = hWnd;
				isWindowedControl = false;
				if(hWnd != IntPtr.Zero)
				{
					this.tid = Win32Layer.GetWindowThreadProcessId(hWnd, out int processId);
					if (controlOwnsHwnd)
						isWindowedControl = true;
				}
	
				// Only objects that own their window keep hWnd. Close, Maximize and the style
				// setters act on hWnd, so a windowless child must never reach its host window
				// through them.
				if(!controlOwnsHwnd)
					hWnd = IntPtr.Zero;

				// See if this accessibility object does NOT have a window
				// In that case the equals here needs to compare attributes of the current accessibility
				// object and all parents to verify whether they are the same
				if(setupEqualslookup)
					SetupEqualsLookup();
			}
		}

		/// <summary>
		/// Setup the lookup equals table for the window. This will be populated with
		/// accessibility informaton about the current object and every parent 
		/// </summary>
		private void SetupEqualsLookup()
		{
			equalsLookup = new Hashtable(20);
			AccessibilityObject parentObject = this;

			// Collect all parent names into a hashtable and use it for lookups
			for(int i = 0; (parentObject = parentObject.GetParent()) != null ; ++i)
			{
				ParentLookup lookup = new ParentLookup();
				lookup.Name = parentObject.Name;
				lookup.AccessibilityId = parentObject.AccessibilityId;
				lookup.TID = parentObject.TID;
				lookup.ObjectIndex = parentObject.Index;
				lookup.Window = parentObject.GetWindow();
				lookup.ClassName = parentObject.ClassName;
				equalsLookup.Add(i, lookup);
			}
 		}

		public Hashtable EqualsLookup
		{
			get{ return equalsLookup; }
		}

		/// <summary>
		/// Gets the Parent of this accessibility object.
		/// </summary>
		/// <returns>If there is a Valid Parent accessibility object is returned, otherwise null is returned.</returns>
		public IWinControl Parent
		{
			get
			{
				IWinControl parentControl = this.BaseAccessibleParent();
				if( parentControl is AccessibilityObject)
				{
					AccessibilityObject parent = (AccessibilityObject)parentControl;
					// A parent that owns a window is returned as a Win32Object for that handle
					// rather than as an accessibility wrapper.
					if( parent.HasWindow)
						parentControl = new Win32Object( parent.HWND );
				}
				return parentControl;
			}
		}

		/// <summary>
		/// Allow retrieving properties without set/reinitializing aParent like Parent would
		/// </summary>
		public IWinControl AccessibleParent
		{
			get
			{
				// Set the parent of this to null so that
				//	cached version not used and refreshed
				aParent = null;

				IWinControl parentControl = this.BaseAccessibleParent();
				if( parentControl is AccessibilityObject)
				{
					AccessibilityObject parent = (AccessibilityObject)parentControl;
					if(parent.HasWindow)
						parentControl = new Win32Object( parent.HWND );
				}
				return parentControl;
			}
		}

		/// <summary>
		/// Returns the root accessiblity window
		/// </summary>
		/// <returns></returns>
		private IWinControl BaseAccessibleParent()
		{
			IWinControl parentControl = null;

			IAccessible parentAccObj = null;
			switch(type)
			{
				case ObjectType.SimpleElement:
					// For a simple element the accessor already is the parent object, because the
					// element is only an id inside it.
					parentAccObj = lookupKey.Accessor;
				break;
				
				case ObjectType.Container:
				case ObjectType.RealObject:
				case ObjectType.NotSimple:
					parentAccObj = (IAccessible)GetInformation(lookupKey.Accessor, 0, AccessibilityObject.InfoType.INFO_PARENT, null, this);
				break;
			}

			if(parentAccObj != null)
			{
				// If we have the desktop handle, not need to go further
				if( ! IsDesktopObject(parentAccObj) )
				{
					IAccessible nextParent = (IAccessible)GetInformation(parentAccObj, 0, AccessibilityObject.InfoType.INFO_PARENT, null, null);
					parentControl = new AccessibilityObject(nextParent, parentAccObj, IntPtr.Zero, IntPtr.Zero);
					// The parent is built without a window, so the desktop check is repeated on
					// the wrapper after construction has resolved its window.
					if( IsDesktopObject( (AccessibilityObject)parentControl) )
						parentControl = null;
					else if(parentControl.Invalid)
						parentControl = null;
				}
			}
			else if(!role.Equals(AccessibilityLayer.ROLE_SYSTEM_WINDOW))
			{
				// ok to assume this is a window
				IntPtr win = this.GetWindow();
				return new Win32Object(win);
			}

			if( parentControl != null && !parentControl.Invalid)
				return parentControl;

			return null;
		}

		/// <summary>
		/// Check to see if the specified accessibility object represents the Desktop
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		private bool IsDesktopObject(AccessibilityObject obj)
		{
			IntPtr window = obj.GetWindow();
			if( window != IntPtr.Zero && Win32Layer.IsDesktopWindow(window))
				return true;

			return false;
		}

		/// <summary>
		/// Check to see if the accessibility object is the desktop
		/// </summary>
		/// <param name="obj">An IAccessible COM object</param>
		/// <returns>true if this is the desktop</returns>
		private bool IsDesktopObject(IAccessible obj)
		{
			// We know that accessibility objects happen to either be controls
			//	or embedded in controls. In this case, we should find the window
			//	of this object, and if it correspond to the desktop then this
			//  is the desktop

			bool isInvalid = false;
			IntPtr window = AccessibilityLayer.WindowFromAccessibleObject(obj, ref isInvalid);
			if( window != IntPtr.Zero && Win32Layer.IsDesktopWindow(window))
				return true;

			return false;
		}

		/// <summary>
		/// Gets this accessibility object screen rectangle
		/// </summary>
		/// <returns></returns>
		public Rectangle Rectangle
		{
			get{ 
				return GetRectangle(lookupKey.Accessor, lookupKey.Id);
			}
		}

		/// <summary>
		/// Gets whether or not the accessibility object is enabled
		/// </summary>
		/// <returns>true if the value is enabled, false otherwise</returns>
		public bool Enabled
		{
			get
			{
				// Windowed controls ask Win32 directly. Windowless ones borrow the enabled state
				// of their host window. If there is no host at all, the object counts as enabled
				// only when it is visible.
				if(IsWindowedControl() && Win32Layer.IsWindow(hWnd))
					return Win32Layer.IsWindowEnabled(hWnd);
				else if(!IsWindowedControl() && associatedHWND != IntPtr.Zero)
					return Win32Layer.IsWindowEnabled(associatedHWND);
				else if(!IsWindowedControl() && Visible)
					return true; // if not associated with a window, then consider it enabled

				return false;
			}
		}

		/// <summary>
		/// Gets whether or not this accessibility object represents a visible control
		/// </summary>
		/// <returns>true if the object is visible, false otherwise</returns>
		public bool Visible
		{
			get
			{
				if(IsWindowedControl() && Win32Layer.IsWindow(hWnd) )
					return Win32Layer.IsWindowVisible(hWnd);
				else if(!IsWindowedControl())
				{
					object state = GetInformation(lookupKey.Accessor, lookupKey.Id, AccessibilityObject.InfoType.INFO_STATE, null, this);
					if (state != null)
					{
						// Check for any visible state
						int stateAsInt = (int)state;
						// An object flagged invisible, offscreen or unavailable still counts as
						// visible if its rectangle touches the screen. Any other state counts as
						// visible outright.
						bool onScreen = Screen.Get().GetScreenRectangle().IntersectsWith(this.Rectangle);
						if(	(stateAsInt & AccessibilityLayer.STATE_SYSTEM_INVISIBLE) == AccessibilityLayer.STATE_SYSTEM_INVISIBLE ||
							(stateAsInt & AccessibilityLayer.STATE_SYSTEM_OFFSCREEN) == AccessibilityLayer.STATE_SYSTEM_OFFSCREEN ||
							(stateAsInt & AccessibilityLayer.STATE_SYSTEM_UNAVAILABLE) == AccessibilityLayer.STATE_SYSTEM_UNAVAILABLE)
							return onScreen;
						else 
							return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Gets whether or not the accessibility object has focus
		/// </summary>
		/// <returns>true if object is focusable and has it, false otherwise</returns>
		public bool HasFocus
		{
			get
			{
				// The cast throws a NullReferenceException if GetInformation returns null after a
				// COM failure, so stale objects throw here instead of reporting false.
				int state = (int)GetInformation(lookupKey.Accessor, lookupKey.Id, AccessibilityObject.InfoType.INFO_STATE, null, this);
				return (state & AccessibilityLayer.STATE_SYSTEM_FOCUSED) == AccessibilityLayer.STATE_SYSTEM_FOCUSED;
			}
		}

		/// <summary>
		/// Lists all children at a point returning a new accessibility object for each child at that point.
		/// </summary>
		/// <param name="pt">Point in the window to search for child accessibility objects. 
		/// This must be in the logical coordinates of the window owning this object (use PointToScreen)</param>
		/// <returns>New Accessibility object with child at specified point.</returns>
		public IWinControl GetChildAtPoint(Point pt)
		{
			// Pull the IAccessible child
			object realChild = this.GetAccChildAtPoint(pt);

			debug.Debug("GetChildAtPoint: Parent > " + this);
			IWinControl child = null;
			if(realChild != null)
			{
				// The wrapper is built from the hit-test result. A child that owns its own window
				// is dropped, so only windowless children come back from this method.
				child = new AccessibilityObject(lookupKey.Accessor, realChild, IntPtr.Zero, this.GetWindow());
                if (child.HasWindow)
                    child = null;

			}

			if( child != null && !child.Invalid )
				return child;

			return null;
		}

		/// <summary>
		/// Lists the child at a point returning a new accessibility object for the child at that po9int.
		/// </summary>
		/// <param name="pt">Point in the window to search for child accessibility objects.</param>
		/// <returns>New Accessibility object with child at specified point.</returns>
		public IWinControl GetChildAtPoint1(Point pt)
		{
			// This walks down level by level, taking the first child whose rectangle contains the
			// point. It stops when no child matches and returns the deepest control reached, which
			// can be this object itself.
			IWinControl parent = this;
			IWinControl result = null;
			
			while(parent != null)
			{
				result = getControl(parent, pt);
				if(result == null)
					break;

				parent = result;
			}
			
			return parent;
		}

		/// <summary>
		/// Helper method to look through one level of children control and see if any child contains point 
		/// </summary>
		/// <param name="control">Control to look through</param>
		/// <param name="pt">Point to test for</param>
		/// <returns>The child control containing point, or null if not found</returns>
		private IWinControl getControl(IWinControl control, Point pt)
		{
			IWinControl[] children = control.AccessibleChildren;
			for(int i = 0; i < children.Length; ++i)
			{
				if(children[i].Rectangle.Contains(pt))
					return children[i];
			}

			return null;
		}

		/// <summary>
		/// Get IAccessible child at point
		/// </summary>
		/// <param name="pt">Point in child</param>
		/// <returns>IAccessible child</returns>
		private object GetAccChildAtPoint(Point pt)
		{
			object realChild = null;
			switch(type)
			{
				case ObjectType.Container:
				case ObjectType.RealObject:
				case ObjectType.NotSimple:
					// The hit test takes the point in screen coordinates. A hit-test result of 0
					// (CHILDID_SELF) means the point is on this object itself, so it is not
					// returned as a child. Simple elements never hit-test and always return null.
					realChild = GetInformation(lookupKey.Accessor, null, AccessibilityObject.InfoType.INFO_HITTEST, pt, this);
					if(realChild is int)
					{
						int i = (int)realChild;
						if(i == 0)
							realChild = null;
					}
					break;
			}

			return realChild;
		}

		/// <summary>
		/// Specifies whether or not this accessibility object is a title bar
		/// </summary>
		/// <returns>true if the object is a title bar, false otherwise</returns>
		private bool IsTitleBar 
		{
			get{
				return role.Equals(AccessibilityLayer.ROLE_SYSTEM_TITLEBAR);
			}
		}

		/// <summary>
		/// Converts a point from local coordinate system to screen coordinate system.
		/// </summary>
		/// <param name="pt">A point in the coordinate system.</param>
		/// <returns>Returns the point in the screen coordinate system.</returns>
		public Point PointToScreen(Point pt)
		{
			// A windowless object has no client area of its own, so the conversion uses the
			// nearest ancestor that owns a window. If no such window exists, or ClientToScreen
			// fails, the result is Point.Empty.
			IntPtr window = FindWindowToUse();
			Point result = Point.Empty;
			Rational.Test.Ft.Sys.Graphical.Point realPoint = new Rational.Test.Ft.Sys.Graphical.Point();
			realPoint.x = pt.X;
			realPoint.y = pt.Y;

			if(window != IntPtr.Zero)
				if(Win32Layer.ClientToScreen(window, ref realPoint))
				{
					result.X = realPoint.x;
					result.Y = realPoint.y;
				}
			
			return result;
		}

		/// <summary>
		/// Get/Sets the Window (from the HWND window handle)
		/// </summary>
		/// <returns>HWND window handle this accessibility object belongs to</returns>
		public IntPtr HWND
		{
			get { return hWnd; }
			set { hWnd = value; }
		}

		/// <summary>
		/// Get the window id of the object
		/// </summary>
		/// <returns>Win32 window id or 0 if there is no window associated with this accessibility window</returns>
		public long Id
		{
			get{
				if( IsWindowedControl() )
					return Win32Layer.GetCtrlId(hWnd);
				else
					return 0;
			}
		}

		/// <summary>
		/// Get the associated window id of the object
		/// </summary>
		/// <returns>Win32 window id or 0 if there is no window associated with this accessibility window</returns>
		public long AssociatedId
		{
			get{
				if(associatedHWND != IntPtr.Zero)
					return Win32Layer.GetCtrlId(associatedHWND);
				else
					return 0;
			}
		}

		/// <summary>
		/// Does this Accessibility control have it's own window handle
		/// </summary>
		/// <returns>true if the accessibility object has an HWND false otherwise</returns>
		public bool HasWindow
		{
			get{ return IsWindowedControl();}
		}

		/// <summary>
		/// Returns an array of child controls that cannot be represented by a Win32Object (ie. have no window)
		/// If you wish to dynamically get all subitems using this method, then you won't get both Accessibility Object
		/// and Win32Object representations of the same control.
		/// </summary>
		/// <returns>An array of all child accessibility objects (not including any windowed children)</returns>
		public IWinControl[] Children
		{
			get{ 
				// We'll likely be dup'ing logic here, but we need list those controls
				//  without a hWnd, and those with a hWnd...
				getWindowForChild = true;
				IWinControl[] children = BaseAccessibleChildren;
				ArrayList winchildren = new ArrayList(20);
				int length = children == null ? 0 : children.Length ;
				for(int i = 0 ; i < length ; ++i)
					if( ! children[i].HasWindow )
						winchildren.Add(children[i]);

				getWindowForChild = false;
				return (IWinControl[])winchildren.ToArray(typeof(IWinControl));
			}
		}

		/// <summary>
		/// Lists all children returning new accessibility and win32 objects for each child.
		/// </summary>
		/// <returns>New Accessibility and Win32 objects for each child control.</returns>
		public IWinControl[] AccessibleChildren
		{
			get
			{
				// We'll likely be dup'ing logic here, but lets get all 
				//	children first and create objects for the ones
				//	with windows first, then add on ones not windowed
				// Done this way so debug messages are calculable
				IWinControl[] children = BaseAccessibleChildren;
				int length = children == null ? 0 : children.Length;
				ArrayList allChildren = new ArrayList(20);

				// add all windowed controls first
				for(int i = 0; i < length ; ++i)
					if(children[i].HasWindow)
						allChildren.Add(new Win32Object(children[i].HWND));
					else
						allChildren.Add(children[i]);

				IWinControl[] result = (IWinControl[])allChildren.ToArray(typeof(IWinControl));

				return result;
			}
		}

		/// <summary>
		/// Lists all children returning new accessibility objects for each child.
		/// </summary>
		/// <returns>New Accessibility objects for each child control.</returns>
		private IWinControl[] BaseAccessibleChildren
		{
			get
			{
				AccessibilityObject[] objChildren = null;
				if(type != AccessibilityObject.ObjectType.SimpleElement)
				{
					// For a simple element, or for any id other than 0, the count is 0 and the
					// result stays null.
					int numChildren = (int)GetInformation(lookupKey.Accessor, lookupKey.Id, AccessibilityObject.InfoType.INFO_CHILDCOUNT, null, this);
					int numChildrenFound = 0;

					if(numChildren > 0)
					{ 
						object[] children    = new object[numChildren];

						// Workaround for a bug in accessible Children where some applications return S_OK but numFound < numChildren
						// These applications are MS applications with embedded dialog boxes like MS Access Find dialog box
						// fetch 1 child at a time in that case
						int kResult = AccessibilityLayer.AccessibleChildren(lookupKey.Accessor, 0, numChildren, children, out numChildrenFound);
						// S_FALSE means fewer children came back than were asked for and is
						// handled further down. Any other failure retries one child at a time and
						// truncates the count at the first failing index. For example, if the call
						// fails at i = 3, only children 0 to 2 are kept and the result is treated
						// as S_OK.
						if (kResult != AccessibilityLayer.S_OK && kResult != AccessibilityLayer.S_FALSE)
						{	
							object[] newChild = new object[1] ;
							for (int i = 0; i < numChildren ; ++ i)
							{
								kResult = AccessibilityLayer.AccessibleChildren(lookupKey.Accessor, i, 1, newChild, out numChildrenFound);
								if (kResult != AccessibilityLayer.S_OK)
								{
									numChildrenFound = i;
									numChildren = numChildrenFound;
									kResult = AccessibilityLayer.S_OK;
									break;
								}			
								children[i] = newChild[0];
								numChildrenFound = i + 1;
							}						
						}

						if(kResult == AccessibilityLayer.S_OK || kResult == AccessibilityLayer.S_FALSE)
						{
							if(kResult == AccessibilityLayer.S_OK)
							{
								objChildren = new AccessibilityObject[numChildrenFound];
								ArrayList children2 = new ArrayList(numChildrenFound);
								Hashtable currentNames = new Hashtable();
								int numChildrenLessErrors = 0;
								for(int i = 0 ; i < numChildrenFound ; ++ i)
								{
									if(children[i] != null)
									{
										// According to MSDN, accChildren should return a simple element or an IDispatch.
										AccessibilityObject childObject = new AccessibilityObject(lookupKey.Accessor, children[i], IntPtr.Zero, this.GetWindow(), getWindowForChild);
										if(!childObject.Invalid)
										{
											children2.Add(childObject);											
											// children2 only ever gets valid children appended, so
											// numChildrenLessErrors is the index of the child just
											// added.
											AccessibilityObject child5 = (AccessibilityObject)children2[numChildrenLessErrors];;									
											// Siblings that share class, name, text and window are
											// numbered in order: 0 for the first, 1 for the
											// second, and so on. Equals and GetHashCode use this
											// index to tell duplicates apart.
											string checkValue = (string)child5.ClassName + child5.Name + child5.Text + child5.GetWindow().ToString();
											if(currentNames.Contains(checkValue))
												currentNames[checkValue] = (int)currentNames[checkValue] + 1;
											else
												currentNames.Add(checkValue, 0);

											child5.objectIndex = (int)currentNames[checkValue];
											numChildrenLessErrors ++;
										}
									}
								}
								objChildren = (AccessibilityObject[])children2.ToArray(typeof(AccessibilityObject));
							}
							else if(kResult == AccessibilityLayer.S_FALSE)
							{
								debug.Verbose("{0} children returned when {1} expected.", numChildrenFound, numChildren);

								int trueNumChildren = 0;
								for(int i = 0 ; i < numChildrenFound ; ++ i)
									if(children[i] != null)
										trueNumChildren++;

								// A short batch (S_FALSE) falls back to navigation, since the
								// reported count may include children that are only reachable
								// through accNavigate.
								objChildren = NavigateToGetChildren(numChildren, trueNumChildren, children);
							}
						}
					}
				}
				
				return objChildren;
			}
		}

		/// <summary>
		/// In cases where accChildCount reports no children but actually there are children to be found then use
		/// this method. For example buttondropdown has 1 child reported as none and 1 Buttonmenu located through navigation
		/// (false positives from SDK accessibility server)
		/// </summary>
		/// <param name="count">number of children that accChildCount reported</param>
		/// <param name="found">number of children that accSelect found</param>
		/// <returns>fixed list of children found using accNavigation</returns>
		private AccessibilityObject[] NavigateToGetChildren(int numChildrenExpected, int numFound, object[] children)
		{
			AccessibilityObject[] objChildren = null;

			// Navigation is only tried when fewer non-null children were found than were expected.
			if(numFound < numChildrenExpected)
			{
				try
				{
					object firstObject = lookupKey.Accessor.accNavigate(AccessibilityLayer.NAVDIR_FIRSTCHILD, 0);
					IAccessible firstAccessible = lookupKey.Accessor ;
					object id2 = firstObject ;
					bool useLastAccessible = false;
					if (firstObject is IAccessible)
					{
						firstAccessible = (IAccessible)firstObject;
						// When navigation returns a full IAccessible, the next step navigates from
						// that object using id 0 (self). An integer id instead means a step
						// relative to the current container.
						id2 = 0;
						useLastAccessible = true;
					}

					ArrayList kids = new ArrayList(numChildrenExpected);
					AccessibilityObject newKid = new AccessibilityObject(lookupKey.Accessor, firstObject, IntPtr.Zero, this.GetWindow(), getWindowForChild);
					if (!newKid.Invalid)
						kids.Add(newKid);				
					object id = null;
					try
					{
						// The loop starts at 1 because the first child has already been added, and
						// it stops early when navigation returns null.
						for(int i = 1 ; i < numChildrenExpected ;  ++ i)
						{
							id = firstAccessible.accNavigate(AccessibilityLayer.NAVDIR_NEXT, id2);
							
							if (id == null)
								break;
							
							newKid = new AccessibilityObject(lookupKey.Accessor, id, IntPtr.Zero, this.GetWindow(), getWindowForChild);
							
							if (!newKid.Invalid )
							{	
								kids.Add(newKid);
								id2 = id;

								if (id is IAccessible)
								{
									firstAccessible = (IAccessible)id;
									id2 = 0;
									useLastAccessible = true;
								}
								else if (id is int)
								{
									// This may not be valid if we navigated off a ROLE_SYSTEM_PROPERTYPAGE, which return an integer child.
									// In this case take the parent to get an accessible interface for the child
									IAccessible parent = firstAccessible;

									if (useLastAccessible)
										parent = (IAccessible)firstAccessible.accParent;

									useLastAccessible = false;
									firstAccessible = (IAccessible)parent.get_accChild(id);

									// Fix a problem where the above call is a page tab list and returns no accessible interface for the child
									// Ignore this child and continue on (typically rare because this is an error in the app being tested)
									if (firstAccessible == null)
										firstAccessible = parent;								

									id2 = id;
								}									
							}
						}
		
					}
					catch (COMException comex)					
					{
						debug.Verbose("A COM exception occurred with the following information: code = {0}, message = {1}", comex.ErrorCode, comex.Message);
					}

					objChildren = (AccessibilityObject []) kids.ToArray(typeof(AccessibilityObject));
				}
				catch (COMException comex)
				{
					debug.Verbose("A COM exception occurred with the following information: code = {0}, message = {1}", comex.ErrorCode, comex.Message);
				}
			}

			// If navigation found fewer objects than the raw batch held, the first numFound
			// entries of the batch are wrapped instead. Null entries in that range become invalid
			// wrappers and are skipped.
			if(objChildren == null || objChildren.Length < numFound)
			{
				ArrayList list = new ArrayList(numFound);
				for(int i = 0 ; i < numFound ; ++i)
				{
					AccessibilityObject childObject = new AccessibilityObject(lookupKey.Accessor, children[i], IntPtr.Zero, this.GetWindow(), getWindowForChild);							
					if(!childObject.Invalid)
						list.Add(childObject);
				}

				objChildren = (AccessibilityObject[])list.ToArray(typeof(AccessibilityObject)); 
			}

			return objChildren;
		}

		/// <summary>
		/// Get the top level window (launched window)
		/// </summary>
		/// <returns>null all the time!</returns>
		public IWinControl Owner
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the name of the class for this accessibility object.. Currently this is the same as the role with an underscore.
		/// </summary>
		/// <returns>Accessibility class name (ie. _separator)</returns>
		public object ClassName
		{
			get{ 
				string myRoleString = "";
				if(role is int)
				{
					// Hack to get around TeeChart returning ROLE_SYSTEM_CLIENT instead of ComboBox
					if((int)role == AccessibilityLayer.ROLE_SYSTEM_CLIENT)
					{
						string className = Win32Layer.GetClassName(this.GetWindow());
						if(className != null && className.ToLower().IndexOf("combo") != -1)
							return className;
					}

					if(roleLookup.Contains((int)role))
						myRoleString = (string)roleLookup[((int)role)];
				}
				else if(role is string)
				{
					// have to place the _ in front of the string
					string newRole = (string)role;
					// String roles that start with a dot get an underscore in front of them. For
					// example, ".Foo" becomes "_.Foo". Integer roles without a table entry give an
					// empty string, and an empty string role makes newRole[0] throw.
					if(newRole[0] == '.')
						myRoleString = "_" + newRole;
					else
						myRoleString = newRole;
				}

				return myRoleString;
			}
		}

		/// <summary>
		/// Get the text (value) of the accessibility object
		/// </summary>
		/// <returns>The value of this accessibility object, if no value is available null is returned</returns>
		public string Text
		{
			get {
				return (string)GetInformation(lookupKey.Accessor, lookupKey.Id, AccessibilityObject.InfoType.INFO_VALUE, null, this);
			}
		}
        /// <summary>
        /// Gets the name of this accessibility object
        /// </summary>
        /// <returns>Name of accessibility object otherwise null if no name is available.</returns>
        public string Name
        {
            get
            {
                IntPtr currentWindow = GetWindow();

				// Owner-drawn buttons take their name from the window text instead of from
				// accessibility.
				int result = Win32Layer.GetWindowLongPtr(currentWindow, GetWindowLong.GWL_STYLE);
				if( (result & (long)ButtonStyles.BS_OWNERDRAW) == (long)ButtonStyles.BS_OWNERDRAW)
					return Win32Layer.GetWindowText(currentWindow);
				else
				{
					string realName = (string)GetInformation(lookupKey.Accessor, lookupKey.Id, AccessibilityObject.InfoType.INFO_NAME, null, this);
					// The last non-null name is kept, so an object that stops answering still
					// reports the name it had before.
					savedName = realName != null ? realName : savedName;
					return savedName;
				}
				

			}
		}

		/// <summary>
		/// Determines whether or not this is an accessibility subitem
		/// </summary>
		/// <returns>true when this object is a simple element of its parent.</returns>
		public bool IsSubitem
		{
			get{
				return type == ObjectType.SimpleElement;
			}
		}
		
		/// <summary>
		/// Bring the Accessibility Control to the front of all controls.
		/// </summary>
		public void BringToFront()
		{
			IntPtr window = FindWindowToUse();
			if(window != IntPtr.Zero)
				Win32Layer.BringWindowToTop(window);
		}

		/// <summary>
		/// Send WM_SYSCOMMAND message to window to close it
		/// </summary>
		public void Close()
		{
			if(HasWindow)
				Rational.Test.Ft.Sys.Graphical.Win32Layer.PostMessage(hWnd, (int)GeneralWindowMessages.WM_SYSCOMMAND, SysCommands.SC_CLOSE, 0);
		}

		/// <summary>
		/// Maximize the control.  If the control is not a top level control, send WM_SYSCOMMAND message to window to maximize it,
		/// otherwise call ShowMaximized
		/// </summary>
		public void Maximize()
		{
			if(HasWindow)
				if(IsTopLevelControl)
					Win32Layer.ShowWindow(hWnd, (int)ShowWindowStyles.SW_SHOWMAXIMIZED);
				else
					Win32Layer.SendMessage(hWnd, (int)GeneralWindowMessages.WM_SYSCOMMAND, SysCommands.SC_MAXIMIZE, 0);
		}

		/// <summary>
		/// Minimize the control.  If the control is not a top level control, send WM_SYSCOMMAND message to window to minimize it,
		/// otherwise call Minimize
		/// </summary>
		public void Minimize()
		{
			if(HasWindow)
				if(IsTopLevelControl)
					Win32Layer.ShowWindow(hWnd, (int)ShowWindowStyles.SW_MINIMIZE);
				else
					Win32Layer.SendMessage(hWnd, (int)GeneralWindowMessages.WM_SYSCOMMAND, SysCommands.SC_MINIMIZE, 0);
		}

		/// <summary>
		/// Restore the control.  If the control is not a top level control, send WM_SYSCOMMAND message to window to restore it,
		/// otherwise call ShowNormal
		/// </summary>
		public void Restore()
		{
			if(HasWindow)
				if(IsTopLevelControl)
                    Win32Layer.ShowWindow(hWnd, (int)ShowWindowStyles.SW_RESTORE);
				else
					Win32Layer.SendMessage(hWnd, (int)GeneralWindowMessages.WM_SYSCOMMAND, SysCommands.SC_RESTORE, 0);
		}

		/// <summary>
		/// Checks to see if the control is currently iconified.
		/// </summary>
		/// <returns>true when the control is currently iconified (minimized)</returns>
		/// <throws>
		/// Throws exception when the window is not a top level control
		/// </throws>
		public bool IsIconified
		{
			get{ 
				if(!HasWindow)
					throw new System.InvalidOperationException("Invalid check for minimization on non-toplevel window");

				return Win32Layer.IsIconic(hWnd);
			}
		}

		/// <summary>
		/// Checks to see if the control is currently maximized.
		/// </summary>
		/// <returns>true when the control is currently maximized</returns>
		/// <throws>
		/// Throws exception when the window is not a top level control
		/// </throws>
		public bool IsMaximized
		{
			get{ 
				if(!HasWindow)
					throw new System.InvalidOperationException("Invalid check for maximization on non-toplevel window");

				return Win32Layer.IsZoomed(hWnd);
			}
		}

		/// <summary>
		/// Get the supported properties that can be requested on this WinObject
		/// </summary>
		/// <returns></returns>
		public string[] GetSupportedProperties()
		{
			return supportedProperties;
		}

		/// <summary>
		/// Gets the value of the specified property.
		/// </summary>
		/// <param name="propertyName">Name of the property (ie. role)</param>
		/// <returns>Value of the property or null if property is not valid</returns>
		public object GetProperty(string propertyName)
		{
			// Unknown property names throw, whereas SetProperty below ignores unknown names
			// silently.
			if(getPropertyLookup.Contains(propertyName))
			{
				AccGetPropertyDelegate del = (AccGetPropertyDelegate)getPropertyLookup[propertyName];
				return del(this);
			
			}
			else
				throw new PropertyNotFoundException(propertyName);
		}

		/// <summary>
		/// Sets the value of the specified property if it can be set, otherwise does nothing
		/// </summary>
		/// <param name="propertyName">Name of the win object map entry</param>
		/// <param name="propertyValue">Value of the property</param>
		public void SetProperty(string propertyName, object propertyValue)
		{
			if(setPropertyLookup.Contains(propertyName))
			{
				AccSetPropertyDelegate del = (AccSetPropertyDelegate)setPropertyLookup[propertyName];
				del(this, propertyValue);
			}
		}

		/// <summary>
		/// Check to see if the accessibility object is a top level control
		/// </summary>
		/// <returns>true if the control is a top level control</returns>
		public bool IsTopLevelControl
		{
			get
			{
				if(!HasWindow)
					return false;

				// A windowed parent comes back as a Win32Object with its handle, and the
				// desktop as no parent at all.
				IWinControl parent = Parent;
				return parent == null || parent.HWND == IntPtr.Zero || Win32Layer.IsDesktopWindow(parent.HWND);
			}
		}

		public string ControlTypeName
		{
			get
			{
				return (ClassName + (HasWindow ? Delimiters.roleAndClassDelimiter + Win32Layer.GetClassName(HWND) + Delimiters.classAndstyleDelimiter + Win32Layer.GetWindowLongPtr(HWND, GetWindowLong.GWL_STYLE).ToString() : "") );
			}
		}
		/// <summary>
		/// Checks to see if the object parameter is equal to this object
		/// </summary>
		/// <param name="obj">the object to compare</param>
		/// <returns>true if equal, false otherwise</returns>
		public override bool Equals(object obj)
		{
			if(obj is AccessibilityObject)
			{
				AccessibilityObject fCarObj = (AccessibilityObject)obj;
				string Name = fCarObj.Name;
                string Text = fCarObj.Text;
                IntPtr Window = fCarObj.GetWindow();
                IntPtr thisWindow = this.GetWindow();
                 
				//Check if this accessibility object is a Text Value
				//Do a special comparison since text does not store parents(in order to save time) and the comparison needs to be modified
				try
				{
					// Two read-only text objects are equal when they share a value and a window,
					// whatever their parents or ids.
					if((string)ClassName == ".Text" && fCarObj != null && (string)fCarObj.ClassName == ".Text")
					{
						int CarClipState = (int)fCarObj.GetProperty(".state");
						int ClipState = (int) this.GetProperty(".state");
						if (CarClipState == AccessibilityLayer.STATE_SYSTEM_READONLY && CarClipState == ClipState && Text == this.Text && Window == thisWindow )
							return true;
					}
					// Only do the above if the objects are not Unique, if they are Unique it will be a simple windows accessibility object
				}
				catch(Exception)
				{
					// Cannot reach the property anymore
				}
				
				bool bResult = false;

				// The general rule: id, class, thread, window, name, sibling index, parent-chain
				// length and value must all match, and then every saved ancestor must match too.
				if(fCarObj.lookupKey.Id.Equals(this.lookupKey.Id) && fCarObj.ClassName.Equals(this.ClassName))
				{
					int newTid = fCarObj.TID;
					if(newTid.Equals(this.TID) && Window.Equals(thisWindow)) 
					{
                        if ((Name != null ? Name.Equals(this.Name) : Name == this.Name) &&
                            this.Index == fCarObj.Index && this.equalsLookup.Count == fCarObj.EqualsLookup.Count)
							bResult = Text != null ? Text.Equals(this.Text) : Text == this.Text;
					}
					else
						bResult = false;
				}
				else
					bResult = false;

				// Now loop through all the parent attributes and see if the target matches
				int i;
				if(bResult == true)
				{
					i = 0;
					// Both chains have the same length here, so indexing the other object's lookup
					// by the same key always finds an entry.
					while(bResult && equalsLookup.ContainsKey(i))
					{
						ParentLookup thisLookup = (ParentLookup)equalsLookup[i];
						ParentLookup targetLookup = (ParentLookup)fCarObj.EqualsLookup[i];
						if(thisLookup.AccessibilityId.Equals(targetLookup.AccessibilityId) && thisLookup.ClassName.Equals(targetLookup.ClassName) &&
							(thisLookup.Name != null ? thisLookup.Name.Equals(targetLookup.Name) : thisLookup.Name == targetLookup.Name) &&
							thisLookup.ObjectIndex == targetLookup.ObjectIndex)
						{
							int ourTid = thisLookup.TID;
							if(ourTid.Equals(targetLookup.TID))
							{
								IntPtr ourWindow = thisLookup.Window;
								bResult = ourWindow.Equals(targetLookup.Window);
							}
							else
								bResult = false;
						}
						else
							bResult = false;

						i++;
					}
				}

				debug.Verbose("Equality of " + this.ToString() + " and " + fCarObj.ToString() + " is " + bResult);

                return bResult;	
			}
			else
				return false;
		}

		/// <summary>
		/// Gets the rectangle of a given accessibility id and parent accessor
		/// </summary>
		/// <param name="accObj">the parent acccessor</param>
		/// <param name="id">the Child id integer or safearray</param>
		/// <returns>Rectangle of the given accessibility object</returns>
		private Rectangle GetRectangle(IAccessible accObj, object id)
		{
			Rectangle result = Rectangle.Empty;

			object info = GetInformation(accObj, id, InfoType.INFO_RECTANGLE, null, null);
			if(info != null && info is Rectangle)
				result = (Rectangle)info;
			
			return result;
		}

		/// <summary>
		/// Keeps track of objects accessibility information returned (and if an HWND object is returned in isWindowedControl)
		/// </summary>
		/// <param name="accObj">The returned accessibility object based on the parent/child/object</param>
		/// <param name="id">The object Id (same as passed in)</param>
		/// <param name="isWindow">specifies whether or not the generated accessibility object has a window handle</param>
        /// <param name="parent">The parent accessibility object</param>
		private void GetAccessibilityInformation(IAccessible accObj, object id, IAccessible parent, IntPtr theWindow)
		{
			lookupKey = new Key(accObj, id);
			// A window passed in wins over any existing hWnd. Only when there is none and
			// findWindow is set is the window asked of COM, which may mark the object invalid.
			hWnd = (theWindow != IntPtr.Zero) ? theWindow : hWnd;

			// CrossContainerSearch (ie dialog inside an application) would not have window passed in, 
			// but also would need find window set to not find a window right now
			if( hWnd == IntPtr.Zero && findWindow)
				hWnd = AccessibilityLayer.WindowFromAccessibleObject(lookupKey.Accessor, ref isInvalid);	
		
			if(!isInvalid)
			{
				// The Mozilla browser for some reason wil NOT return a valid role
				// in this case, simply mark the accessibility object as invalid (both roleless, and without a window should not be around)
				role = GetInformation(accObj, id, InfoType.INFO_ROLE, null, null);		
				if(role == null)
				{
					debug.Debug("This Accessibility Object is invalid.");
					isInvalid = true;
					return;
				}

				// Otherwise, we have a valid object, setup the other information here
				type = AccessibilityObject.ObjectType.NotSimple;
				controlOwnsHwnd = false;

				// Check to see if this control owns a hWnd... [Mozilla for example doesn't and will return everything
				//  with the same hWnd]
                if (theWindow == IntPtr.Zero && findWindow) // was passed in if process is cross container
				{
					if(this.DoesObjectHaveOwnWindow(accObj, hWnd, parent))
                    {
						controlOwnsHwnd = true;
                        return;
                    }
				}

				else if(theWindow != IntPtr.Zero)
					controlOwnsHwnd = true;
			}
		}

		/// <summary>
		/// Figure out if this object has its own window
		/// </summary>
		/// <param name="accObj">The accessiblity object</param>
		/// <param name="window">returned Win32 window</param>
		/// <param name="parent">the parent of the accessiblity object</param>
		/// <returns>true if this object has its own window, false otherwise</returns>
		private bool DoesObjectHaveOwnWindow(IAccessible accObj, IntPtr window, IAccessible parent)
		{
			object parent2 = parent != null ? parent : GetInformation(accObj, 0, InfoType.INFO_PARENT, null, null);
			bool result = true;

			bool isAWindow = role.Equals(AccessibilityLayer.ROLE_SYSTEM_WINDOW);
			// An unparented non-window object owns the window unless the window's own accessible
			// object reports a different role.
			if(parent2 == null && !isAWindow)
			{
				// We have an unparented object, as such is may not be a window
				
				// Check that the window returned is the same as the role for this accessible object
				IAccessible windowObj = null;
				// This is for many MS controls. Caption bars are owned by their parent (window) but are not associated with it, so 
				// there is no parent window of the dialog, the caption bar etc..
				// If this codeit, ALL top level dialoged will fail to operate because the 
				// title bars contain window handles associated with the dialog. THIS IS NOT A GOOD THING
                // The hack is that we check that the roles are the same
                if (AccessibilityLayer.AccessibleObjectFromWindow(window, 0, ref AccessibilityLayer.IAccessibleGuid,
					 out windowObj) == AccessibilityLayer.S_OK) 
				{
					object windowRole = GetInformation(windowObj, 0, InfoType.INFO_ROLE, null, null);
					if(windowRole != null && !windowRole.Equals(role))
						result = false;
				}
			}
			else
			{
				// A windowed object OR a windowless object with a parent
				IAccessible win;

				// Windowed objects should NEVER return invalid, windowless objects should
				if(AccessibilityLayer.AccessibleObjectFromWindow(window, 0, ref AccessibilityLayer.IAccessibleGuid, out win) == AccessibilityLayer.S_OK)
				{
					// Make sure the rhole is the same
                    object winRole = GetInformation(win, 0, InfoType.INFO_ROLE, null, null);
					// A parented or window-role object owns the window only if the window's
					// accessible object has the same role.
					result = winRole != null ? role.Equals(winRole) : false;
				}
				else
				{
					// This was expecting the window to return something valid, instead it returned invalid
					// In many cases this is OK, apparently it seems after a while this information is not kept
					// after the parent has been retrieved above.

					// So, determine if this object is invalid, and if is is ASSUME YOU HAVE TO BE A TOP LEVEL APP
					bool isInvalidparent = false;
					IntPtr tester = parent2 != null ? AccessibilityLayer.WindowFromAccessibleObject((IAccessible)parent2, ref isInvalidparent) : IntPtr.Zero;
					// When the window has no accessible object, ownership is assumed if there is
					// no parent, or if the parent resolves to a different, non-zero window.
					result = parent2 == null || (window != IntPtr.Zero && tester != window);
				}			
			}

			return result;
		}

		/// <summary>
		/// Determines which window handle to use for operations like screen-to-client translation
		/// </summary>
		/// <returns>The window handle to use</returns>
		private IntPtr FindWindowToUse()
		{
			IWinControl o = this;

			// This climbs through Parent until it reaches a control that owns a window. Each step
			// builds new parent objects, so deep chains cost one COM round trip per level.
			while(o != null && !o.HasWindow)
				o = o.Parent;

			if(o == null)
				return IntPtr.Zero;

			return o.HWND;
		}
	
		/// <summary>
		/// Gets the accessibility information associated with the type
		/// </summary>
		/// <param name="accObj">the parent accessiblity object</param>
		/// <param name="id">the id of the object to find information for either integer or safearray</param>
		/// <param name="typeOfInfo">The enum type of property to retrieve</param>
		/// <param name="arg">If the calling method requested extra information.</param>
		/// <param name='objectAccIsOn'>The accessibility object that called this method, just to check the states of the calling object</param>
		/// <returns>Null if no data could be returned for the specified parent and child id, otherwise an object specified 
		/// by the IAccessible interface</returns>
		private static object GetInformation(IAccessible accObj, object id, InfoType typeOfInfo, object arg, AccessibilityObject objectAccIsOn)
		{
			try
			{
				switch(typeOfInfo)
				{
					case InfoType.INFO_ROLE:
					{
						return accObj.get_accRole(id);
					}
					case InfoType.INFO_STATE:
					{
						return accObj.get_accState(id);
					}
					case InfoType.INFO_NAME:
					{
						string accName = accObj.get_accName(id);
						return accName;
					}
					case InfoType.INFO_VALUE:
					{
						string accValue = accObj.get_accValue(id);
						return accValue;
					}
					case InfoType.INFO_CHILDCOUNT:
					{
						// Only the object itself (id 0) can have children. A simple element always
						// reports 0.
						return id.Equals(0) ? accObj.accChildCount : 0;
					}
					case InfoType.INFO_RECTANGLE:
					{
						int l, t, w, h;
						accObj.accLocation(out l, out t, out w, out h, id);
						
						return new Rectangle(l, t, w ,h);
					}
					case InfoType.INFO_PARENT:
					{
						// A WinForms ControlAccessibleObject is swapped for the raw IAccessible of
						// its handle before its parent is asked for. If that lookup fails, only a
						// message is logged.
						if (accObj is Control.ControlAccessibleObject)
						{
							if(AccessibilityLayer.AccessibleObjectFromWindow(((Control.ControlAccessibleObject)accObj).Handle, 0, ref AccessibilityLayer.IAccessibleGuid, out accObj) != AccessibilityLayer.S_OK)
								debug.Debug("Failure getting raw IAccessible interface for System.Windows.Forms.Control.ControlAccessibleObject");
						}

						return accObj.accParent;
					}
					case InfoType.INFO_CHILD:
					{
						return accObj.get_accChild(id);
					}
					case InfoType.INFO_HITTEST:
					{
						Point pt = (Point)arg;
						return accObj.accHitTest(pt.X, pt.Y);
					}
					case InfoType.INFO_DESCRIPTION:
					{
						return accObj.get_accDescription(id);
					}
					case InfoType.INFO_HELP:
					{
						return accObj.get_accHelp(id);
					}
					case InfoType.INFO_HELPFILE:
					case InfoType.INFO_HELPTOPICID:
					{
						string helpFile;
						int topicId = accObj.get_accHelpTopic(out helpFile, id);
						return  typeOfInfo == InfoType.INFO_HELPFILE ? helpFile : topicId;
					}
					case InfoType.INFO_KEYSHORTCUT:
					{
						return accObj.get_accKeyboardShortcut(id);
					}
					case InfoType.INFO_DEFAULTACTION:
					{
						return accObj.get_accDefaultAction(id);
					}
				}
			}
			// Throwed by controls that are not compatible with the required AccessibleObjectFromWindow and COM wrapping implementation (Acrobat Visual Reader among others)
			catch(COMException ex)
			{
				debug.Debug("Not able to retrieve data for type {0}, COM Error: {1}\n", typeOfInfo, ex.Message);
			}
			// Throwed by WPF controls if user attempts to access an auto-generated control that does not exist
			catch(ArgumentException e)
			{
				debug.Debug("Error accessing object: Possible stale object, {0}", e.Message);
			}
			catch (Exception e)
			{
				debug.Debug("Error accessing object: Possible stale object, {0}", e.Message);
			}

			// See if the object requested was the role, if so return it
			if(objectAccIsOn != null)
			{
				switch(typeOfInfo)
				{
					case InfoType.INFO_ROLE:
					{
						return objectAccIsOn.role;
					}
				}
			}

			return null;
		}

		private void SetInformation(IAccessible accObj, object id, InfoType typeOfInfo, object arg)
		{
			try
			{
				switch(typeOfInfo)
				{
					case InfoType.INFO_NAME:
					{
						accObj.set_accName(id, (string)arg);
						break;
					}
					case InfoType.INFO_VALUE:
					{
						accObj.set_accValue(id, (string)arg);
						break;
					}
					default:
						throw new System.ArgumentException("Property type cannot be set", "typeOfInfo"); 
				}
			}
				// Throwed by controls that are not compatible with the required AccessibleObjectFromWindow and COM wrapping implementation (Acrobat Visual Reader among others)
			catch(COMException ex)
			{
				debug.Debug("Not able to set data for type {0}, COM Error: {1}\n", typeOfInfo, ex.Message);
			}
		}

		private bool IsParentInSameProcess(AccessibilityObject parent)
		{
			return this.ProcessID == parent.ProcessID;
		}

		/// <summary>
		/// Gets the Process ID for this accessibility object
		/// </summary>
		/// <returns>process id for accessibility object, if not found returns 0</returns>
		public int ProcessID
		{
			get{ 
				// Figure out the window handle first then ask for the process/thread id of the owning window
				int processId = 0;
				Win32Layer.GetWindowThreadProcessId(FindWindowToUse(), out processId);
				return processId;
			}
		}

		/// <summary>
		/// Gets the name of this accessibility object and returns it as a string
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the name of</param>
		/// <returns>Name of accessibility object cast to System.String</returns>
		private static object NameProperty (AccessibilityObject obj)
		{
			return obj.Name;
		}

		/// <summary>
		/// Gets the value of this accessibility object and returns it as a string
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the value of</param>
		/// <returns>value of accessibility object cast to System.String</returns>
		private static object ValueProperty (AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_VALUE, null, obj);
		}

		/// <summary>
		/// Gets the state of this accessibility object and returns it as an int object
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the state of</param>
		/// <returns>state of accessibility object cast to System.object</returns>
		private static object StateProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_STATE, null, obj);
		}
		
		/// <summary>
		/// Gets the role of this accessibility object and returns it as an object
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the role of</param>
		/// <returns>role of accessibility object cast to System.int</returns>
		private static object RoleProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_ROLE, null, obj);
		}

		/// <summary>
		/// Gets the Rectangle of this accessibility object relative to the screen and returns it as a Rectangle object
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the bounds of in screen coordinates</param>
		/// <returns>Size of accessibility object cast to System.Rectangle</returns>
		private static object ScreenRectangleProperty(AccessibilityObject obj)
		{
			return obj.Rectangle;
		}

		/// <summary>
		/// Gets the Rectangle of this accessibility object's client area
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the bounds of in screen coordinates</param>
		/// <returns>Size of accessibility object cast to System.Rectangle</returns>
		private static object ClientRectangleProperty(AccessibilityObject obj)
		{
			Rectangle result = Rectangle.Empty;
			if(obj.HasWindow)
			{
				Rect clientSize;
    			clientSize = new Rect();

				Win32Layer.GetClientRect(obj.HWND, ref clientSize);
				result = new Rectangle(clientSize.left,
					clientSize.top,
					clientSize.right - clientSize.left,
					clientSize.bottom - clientSize.top);
			}
			else
			{
				// Client size is just the Screen Rectangle (top, left, to bottom, right) converted to win32 screen coordinates and returned
				IntPtr window = obj.FindWindowToUse();
				Rectangle scrRectangle = obj.Rectangle;

				Rational.Test.Ft.Sys.Graphical.Point topLeft = new Rational.Test.Ft.Sys.Graphical.Point();
				topLeft.x = scrRectangle.Left;
				topLeft.y = scrRectangle.Top;
				Rational.Test.Ft.Sys.Graphical.Point bottomRight = new Rational.Test.Ft.Sys.Graphical.Point();
				bottomRight.x = scrRectangle.Right;
				bottomRight.y = scrRectangle.Bottom;

				Win32Layer.ScreenToClient(window, ref topLeft);
				Win32Layer.ScreenToClient(window, ref bottomRight);

				result = new Rectangle(topLeft.x, topLeft.y, bottomRight.x - topLeft.x, bottomRight.y - topLeft.y);
			}
			

			return result;
		}

		/// <summary>
		/// Returns whether or not the accessibility object has the focus
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the focus of</param>
		/// <returns>true if the accessibility object has the focus, false otherwise</returns>
		private static object HasFocusProperty (AccessibilityObject obj)
		{
			return obj.HasFocus;
		}

		/// <summary>
		/// Gets the description of this accessibility object and returns it as a string
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the description of</param>
		/// <returns>Description of accessibility object cast to System.String</returns>
		private static object DescriptionProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_DESCRIPTION, null, obj);
		}

		/// <summary>
		/// Gets the help description of this button and returns it as a string
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the help description of</param>
		/// <returns>Help description of accessibility button cast to System.String</returns>
		private static object HelpProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_HELP, null, obj);
		}

		/// <summary>
		/// Gets the number of children for this accessibility object
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the number of children of</param>
		/// <returns>number of children cast to object (contains a boxed int)</returns>
		private static object NumChildrenProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_CHILDCOUNT, null, obj);
		}

		/// <summary>
		/// Gets the Process ID of the application for this accessibility object. 
		/// </summary>
		/// <param name="accObj">The accessibility object to retrieve the process id for</param>
		/// <returns>Process id (may return IntPtr.Zero if not found)</returns>
		private static object ProcessIdProperty(AccessibilityObject obj)
		{
			return obj.ProcessID;
		}

		/// <summary>
		/// Gets the font as a FontInfo object
		/// </summary>
		/// <param name="obj">the acccessibility object to process</param>
		/// <returns>the font as a FontInfo object</returns>
		private static object FontProperty(AccessibilityObject obj)
		{
			// Font is not directly accessible. do a best effort
			IntPtr window = obj.GetWindow();
			IntPtr dc = Win32Layer.GetDC(window);
			FontInfo font = null;
			if(dc != IntPtr.Zero)
			{
				// For statics, the font returned is the font for the window, and it is more accurate
				// since it takes logical screen scalings into account. However for buttons, the font
				// returned is the dialog font scaled, so the true font must be retrieved from the DC
				IntPtr currentFont = (IntPtr)Win32Layer.SendMessage(window,
						(int)GeneralWindowMessages.WM_GETFONT, 0, 0);

				if(currentFont == IntPtr.Zero) //if the button has no specific font, get the dc font
					currentFont = GDILayer.GetCurrentObject(dc, ObjectDefinitions.OBJ_FONT); 

				if(currentFont != IntPtr.Zero)
				{
					LogFont logFont;
					FontStyles styles = 0;

					if(GDILayer.GetFontObject(currentFont, out logFont))
					{
						// Weights not listed here, such as 350, keep no weight style.
						switch(logFont.lfWeight)
						{
							case 0: 
								styles = FontStyles.ExtraLight;
								break;

							case 100:
							case 200:
							case 300:
								styles = FontStyles.Light;
								break; 
							
							case 400:
								styles = 0; 
								break;
							
							case 500:
							case 600:
							case 700:
							case 800:
							case 900:
								styles = FontStyles.Bold;
								break;
						}

						styles |= logFont.lfItalic != 0 ? FontStyles.Italic : 0;
						styles |= logFont.lfStrikeOut != 0 ? FontStyles.Strikethrough : 0;
						styles |= logFont.lfUnderline != 0 ? FontStyles.Underline : 0;
					
						// Negative heights are character heights in logical units. Under MM_TEXT
						// they become points: height × 72 ÷ dpi, so at 96 dpi, −16 gives 12.
						// Positive heights and other mapping modes pass through unchanged.
						if(logFont.lfHeight < 0)
							if(GDILayer.GetMapMode(dc) == GDILayer.MappingModes.MM_TEXT)
								logFont.lfHeight = (int)System.Math.Round(-logFont.lfHeight * 72d / GDILayer.GetDeviceCaps(dc, GDILayer.DeviceInfoType.LOGPIXELSY), 0);

						font = new FontInfo(logFont.lfFaceName, styles, logFont.lfHeight);
					}
				}
				
				// The DC must always be released once it was obtained, even when no font could be
				// read.
				Win32Layer.ReleaseDC(window, dc);
			}

			return font;
		}

		///<summary>
		/// For accessibility, can set other standard accessibility properties
		///</summary>
		/// <param name="propertyValue">the value to set for the property</param>
		private static void NameSetProperty(AccessibilityObject obj, object propertyValue)
		{
			obj.SetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, AccessibilityObject.InfoType.INFO_NAME, propertyValue);
		}

		///<summary>
		/// For accessibility, can set other standard accessibility properties
		///</summary>
		/// <param name="propertyValue">the value to set for the property</param>
		private static void ValueSetProperty(AccessibilityObject obj, object propertyValue)
		{
			obj.SetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, AccessibilityObject.InfoType.INFO_VALUE, propertyValue);
		}

		/// <summary>
		/// To speed up the hashing, we'll save it off
		/// </summary>
		/// <returns>hashed code for property containing hWnd, window class, TID, internal id, and object type</returns>
		public override int GetHashCode()
		{
			// Optimize for when a text control is included, because Text is not stored as part of the object's hierarchy
			// Some applications ".Text" controls are different if they have different parents
			try
			{
				// Read-only text objects hash on their value plus window, which matches the
				// special case in Equals. This hash is not cached.
				if((string)ClassName == ".Text")
				{
					int state = (int)GetProperty(".state");
					if(state == AccessibilityLayer.STATE_SYSTEM_READONLY)
					{
						string name = this.Text;
						if(name != null && name != "")
                            return (name + this.GetWindow().ToString()).GetHashCode();
					}
				}
			}
			catch(Exception)
			{
				// Cannot reach the property
			}
			
			// The hash is computed once and cached. The sentinel -1 means "not yet computed", so
			// an object whose real hash is -1 recomputes it every time. Mutable parts such as Name
			// are frozen at first use.
			if(hashcode == -1)
			{
				IntPtr hWnd = this.GetWindow();
				string tohash = ((string)ClassName + Name + lookupKey.Id.ToString());
				// ToInt32 throws on 64-bit handles that do not fit in 32 bits.
				int hashableint = tid + hWnd.ToInt32() + this.objectIndex;
				IWinControl parent = this.GetParent();
				int parentHashCode = 0;
				
				if(parent != null)
					parentHashCode = parent.GetHashCode();

				tohash += hashableint.ToString() + parentHashCode.ToString() + type.ToString();

				hashcode = tohash.GetHashCode();
			}

			return hashcode;
		}

		/// <summary>
		/// Gets the class of the accessibility object as a string
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the class of</param>
		/// <returns>Win32 Class of accessibility object cast to System.String</returns>
		private static object ClassProperty (AccessibilityObject obj)
		{
			return obj.ClassName;
		}

		/// <summary>
		/// Gets whether or not the accessibility object is enabled as a boolean
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the enabled state of</param>
		/// <returns>enabled state cast to System.bool</returns>
		private static object EnabledProperty(AccessibilityObject obj)
		{
			return obj.Enabled;
		}

		/// <summary>
		/// Gets the caption of the accessibility object as a string
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the caption of</param>
		/// <returns>Caption of accessibility object cast to System.String</returns>
		private static object CaptionProperty(AccessibilityObject obj)
		{
			IntPtr window = obj.associatedHWND;

			// The style is read from the associated window, so owner-drawn buttons report their
			// window text even when the object does not own the window.
			int result = Win32Layer.GetWindowLongPtr(window, GetWindowLong.GWL_STYLE);
			if( (result & (long)ButtonStyles.BS_OWNERDRAW) == (long)ButtonStyles.BS_OWNERDRAW)
				return Win32Layer.GetWindowText(window);
			else if(! obj.HasWindow )
			{
				// Client name, i.e. for button.. the Accessibility is the same info
				return obj.Name;
			}
			else
			{
				return Win32Layer.GetWindowText(obj.HWND);
			}
		}

		/// <summary>
		/// Gets the text of this accessibility object and returns it as a string
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the text of</param>
		/// <returns>text of accessibility object cast to System.String</returns>
		private static object TextProperty(AccessibilityObject obj)
		{
			return CaptionProperty(obj);
		}

		/// <summary>
		/// Gets whether or not the accessibility object is visible and returns it as a boolean
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the visible state of</param>
		/// <returns>visible state cast to System.bool</returns>
		private static object VisibleProperty(AccessibilityObject obj)
		{
			return obj.Visible;
		}

		/// <summary>
		/// Gets the default action of the accessibility object as a string
		/// </summary>
		/// <param name="accObj">The ActiveX wrapped accessibility object to retrieve the default  of</param>
		/// <returns>Caption of accessibility object cast to System.String</returns>
		private static object DefaultActionProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_DEFAULTACTION, null, obj);
		}

		/// <summary>
		/// Gets the keyboard shorcut of the accessibility object. 
		/// </summary>
		/// <param name="accObj">the accessibility object</param>
		/// <returns>the keyboard shortcut or null if not supported</returns>
		private static object KeyboardShortcutProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_KEYSHORTCUT, null, obj);
		}

		/// <summary>
		/// Gets the help topic of the accessibility object. 
		/// </summary>
		/// <param name="accObj">the accessibility object</param>
		/// <returns>the help topic id or null if not supported</returns>
		private static object HelpTopicProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_HELPTOPICID, null, obj);
		}

		/// <summary>
		/// This will retrieve the HWND associated with the IAccessible object 
		/// If there is no HWND associated, then it returns IntPtr.Zero.
		/// </summary>
		/// <param name="accObj">The accessibility object</param>
		/// <param name="windowParent">The Win32 window of the parent accessibility object for non-COM applicationas</param>
		/// <param name="index">Child index of this accessibility object (analyzed in IDispatch functions)</param>
		/// <returns>the HWND associated with the IAccessible object or IntPtr.Zero.</returns>
		private static object HwndProperty(AccessibilityObject obj)
		{
			return obj.GetWindow().ToInt32();
		}

		/// <summary>
		/// This will retrieve the child ID associated with the IAccessible object 
		/// If there is no HWND associated, then it returns IntPtr.Zero.
		/// </summary>
		/// <param name="accObj">The accessibility object</param>
		/// <param name="windowParent">The Win32 window of the parent accessibility object for non-COM applicationas</param>
		/// <param name="index">Child index of this accessibility object (analyzed in IDispatch functions)</param>
		/// <returns>the HWND associated with the IAccessible object otherwise null if there is no child id</returns>
		private static object IdProperty(AccessibilityObject obj)
		{
			return obj.Id;
		}

		/// <summary>
		/// Retrieves the window associated with the IAccessible object or null if one does not exist
		/// </summary>
		/// <param name="accObj">The accessibility object</param>
		/// <param name="windowParent">The Win32 window of the parent accessibility object for non-COM applicationas</param>
		/// <param name="index">Child index of this accessibility object (analyzed in IDispatch functions)</param>
		/// <returns>the id of the associated window or null if there is no associated widow</returns>
		private static object AssociatedIdProperty(AccessibilityObject obj)
		{
			// No necessary information, this function just brks up win32 check
			debug.Debug("Inside the accessibilityProperty method ");
			return obj.AssociatedId;
		}

		/// <summary>
		/// Gets the help file resource for this accessibility object
		/// </summary>
		/// <param name="accObj">The accessibility object to retrieve the help file from</param>
		/// <returns>help file resource of accessibility object or empty string if there is no help file</returns>
		private static object HelpFileProperty(AccessibilityObject obj)
		{
			return GetInformation(obj.lookupKey.Accessor, obj.lookupKey.Id, InfoType.INFO_HELPFILE, null, obj);
		}

		/// <summary>
		/// Returns the styles used to create the window, otherwise zero if there is no window associated with this object
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>the styles for this window acc object, zero otherwise</returns>
		private static object StyleProperty(AccessibilityObject obj)
		{
			if(obj.HasWindow)
				return Win32Layer.GetWindowLongPtr(obj.HWND, GetWindowLong.GWL_STYLE);
			else
				return 0;
		}

		/// <summary>
		/// Returns the extended styles used to create the window, otherwise zero if there is no window associated with this object
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>the styles for this window acc object, zero otherwise</returns>
		private static object ExstyleProperty(AccessibilityObject obj)
		{
			if(obj.HasWindow)
				return Win32Layer.GetWindowLongPtr(obj.HWND, GetWindowLong.GWL_EXSTYLE);
			else
				return 0;
		}

		///<summary>
		/// For accessibility, can set window styles
		///</summary>
		private static void StyleSetProperty(AccessibilityObject obj, object propertyValue)
		{
			if(obj.HasWindow)
				Win32Layer.SetWindowLongPtr(obj.HWND, GetWindowLong.GWL_STYLE, (int)propertyValue);
		}

		///<summary>
		/// For accessibility, can set extended window styles
		///</summary>
		private static void ExstyleSetProperty(AccessibilityObject obj, object propertyValue)
		{
			if(obj.HasWindow)
				Win32Layer.SetWindowLongPtr(obj.HWND, GetWindowLong.GWL_EXSTYLE, (int)propertyValue);
		}

		/// <summary>
		/// Returns the class styles used to create the class owning the window
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>0 if no window exists, class-styles otherwise</returns>
		private static object ClassstyleProperty(AccessibilityObject obj)
		{
			if(obj.HasWindow)
				return Win32Layer.GetClassLongPtr(obj.HWND, ClassLongIndex.GCL_STYLE);
			else
				return 0;
		}

		///<summary>
		/// For accessibility, can set class styles
		///</summary>
		private static void ClassstyleSetProperty(AccessibilityObject obj, object propertyValue)
		{
			if(obj.HasWindow)
				Win32Layer.SetClassLongPtr(obj.HWND, ClassLongIndex.GCL_STYLE, (int)propertyValue);
		}

		/// <summary>
		/// De we have our own window, or does our parent?
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		private static object WindowedcontrolProperty(AccessibilityObject obj)
		{
			return obj.HasWindow;
		}

		public string AccessibleRole 
		{
			get { return (string)this.ClassName; }
		}

		/// <summary>
		/// Get HWND (handle to window)
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>HWND (handle to window) or 0 is no window exists</returns>
		public IntPtr GetWindow()
		{
			return associatedHWND;
		}

		/// <summary>
		/// Is this a popup window
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>pop-up window state (true or false)</returns>
		public bool IsPopup
		{
			get { return false; }
		}

		public string UniqueId
		{
			get {
				// Marshal.GetComInterfaceForObject adds a COM reference each time, and that
				// reference is never released here.
				return Marshal.GetComInterfaceForObject(lookupKey.Accessor, typeof(Accessibility.IAccessible)).ToString() + ClassName + Name;
			}
		}

		/// <summary>
		/// Get whether the parent of this control is the desktop or not
		/// </summary>
		public bool IsWin32ParentTheDesktop
		{
			get{
				bool isAbsoluteFather = false;
				if(this.HasWindow)
				{
					IntPtr father = Win32Layer.GetAncestor(this.HWND, (uint)AncestorFlags.GA_PARENT);
					isAbsoluteFather = (father != IntPtr.Zero) ? Win32Layer.IsDesktopWindow(father) : false;
				}

				return isAbsoluteFather;
			}
		}

		/// <summary>
		/// String representation of the accessibility object
		/// </summary>
		/// <returns>{accessibility id, role, thread id, hwnd, name}</returns>
		public override string ToString()
		{
			string Name = this.Name;
			if(Name == null)
				Name = "<no name>";

			string Role = (string)ClassName;
			String str = HWND.ToString();
			return "{" + lookupKey.Id + ", " + Role + ", " + tid + ", " +  str + ", " + Name +  "}";
		}

		//Test whether the object is windowed
		private bool IsWindowedControl()
		{
			return isWindowedControl;
		}

		/// <summary>
		/// Get the window handle for this control
		/// </summary>
		/// <returns>the window handle for this control</returns>
		public IntPtr WindowHandle
		{
			get{ return GetWindow(); }
		}
	
		/// <summary>
		/// Get the visibility of the control
		/// </summary>
		/// <returns>true if the control is visible, false if the control is not visible</returns>
		public bool IsReallyVisible
		{
			get
			{
				bool result = false;

				// See if our middle is visible
				Rectangle screen = Rectangle;
				// The centre of the control is tested: first the top window at that point, then
				// hit tests drilling down until this object is reached. It is false if nothing at
				// the centre equals this object.
				Point middleOfControl = new Point(screen.X + screen.Width/2, screen.Y + screen.Height/2);
				IntPtr childWin = Win32Layer.WindowFromPoint( new Rational.Test.Ft.Sys.Graphical.Point { x = middleOfControl.X, y = middleOfControl.Y } );
				IWinControl childControl = AccessibilityObject.GetAccessibilityObject(childWin);

				while(childControl != null)
				{
					if(this.Equals(childControl))
					{
						result = true;
						break;
					}

					childControl = childControl.GetChildAtPoint(middleOfControl);
				}

				return result;
			}
		}
		
		/// <summary>
		/// Gets the accessibility Id (conastant) for this accessibility object
		/// </summary>
		public object AccessibilityId
		{
			get{ return lookupKey.Id; }
		}

		/// <summary>
		/// Gets the thread id for this accessibility object
		/// </summary>
		public int TID
		{
			get{ return tid;}
		}

		/// <summary>
		/// Gets the broad name of this accessibility object for replayability on non-pc platforms
		/// </summary>
		public string GetUsableName()
		{
			// No Name? try to use Class name
			string retName = Name;
			if (retName == null || retName.Length == 0 )
			{
				retName = (string)this.ClassName;  
				if (retName != null)
					retName = retName.Replace(".", "");
				else debug.Debug("GetUsableName: Win Domain: No Descriptive name");
			}

			debug.Debug("GetUsableName: Win Domain: {0}", retName);

			return retName;
		}

		/// <summary>
		/// Gets the index value for this accessibility object
		/// </summary>
		public int Index
		{
			get
			{ 
				return objectIndex;
			}
		}

		/// <summary>
		/// Gets the Access Object Role for this accessibility object
		/// </summary>
		public object Role
		{
			get
			{
				return this.role;
			}
		}

		/// <summary>
		/// Gets the accessibility object of the parent
		/// </summary>
		/// <returns>the parent accessibility object, or null if the parent is the desktop or there is none</returns>
		private AccessibilityObject GetParent()
		{
			IAccessible parentAccObj = null;
			switch(type)
			{
				case ObjectType.SimpleElement:
					parentAccObj = lookupKey.Accessor;
				break;
				
				case ObjectType.Container:
				case ObjectType.RealObject:
				case ObjectType.NotSimple:
					parentAccObj = (IAccessible)GetInformation(lookupKey.Accessor, 0, AccessibilityObject.InfoType.INFO_PARENT, null, this);
				break;
			}
			
			if(parentAccObj != null)
			{
				if(!this.IsDesktopObject(parentAccObj))
				{
					// The single-argument constructor resolves its own window and does not build
					// an equals lookup, which keeps SetupEqualsLookup from recursing.
					return new AccessibilityObject(parentAccObj);
				}
			}					
			
			return null;
		}

		/// <summary>
		///  Determine if this appaccessibility object is invalid (generally because the application crashed or QUIT.EXE)
		/// </summary>
		/// <returns>true if the accessibility object is invalid, false otherwise</returns>
		public bool Invalid
		{
			get
			{
				return isInvalid;
			}
		}

		/// <summary>
		/// Cycles through child tree beneath objects until all child layers with the hWnd are done
		///
		///  NOTE: Not as conservative as it could be because if there is another child window deeper
		///			in that child, this should be OK
		/// </summary>
		/// <param name="pt">The cursor point to scan</param>
		/// <returns>true if the parent has children below itself, false otherwise</returns>
		public bool DoesAnyChildAtPointHaveWindow(Point pt)
		{
			bool result = false;

			// Pull the IAccessible child
			object realChild = this.GetAccChildAtPoint(pt);			

			AccessibilityObject child = null;
			if(realChild != null)	
			{
				child = new AccessibilityObject(lookupKey.Accessor, realChild, IntPtr.Zero, this.GetWindow());			
				// This recurses down the hit-test chain until a child owns a window or nothing
				// more is found at the point.
				result = child.HasWindow || child.DoesAnyChildAtPointHaveWindow(pt);
			}
			
			return result;
		}
	}
}
