/*
 * Presents one named object inside a DataWindow as an IWinControl, answering queries from a
 * DataWindowObject and that object's DataWindow handle. A static constructor uses reflection to
 * build a table from property names to private static getters. GetProperty looks there first, then
 * falls back to role, edit style and class index taken from the DataWindowObject. Screen geometry
 * and the focus test ask PBUtils for the object's rectangle by handle and object name, and the
 * focus test also reads the focused window through the user32 calls declared in Interop. Several
 * members return fixed answers, and many others throw a plain Exception.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain.Pdf;

namespace Rational.Test.Ft.Domain.PBWin32
{
    /// <summary>
    /// A child object of a DataWindow exposed as a Win32 control.
    /// </summary>
    public class DataWindowItem : IWinControl
    {
        /// <summary>
        /// Assigned first in the static constructor, so that constructor's exception handler can
        /// already log through it.
        /// </summary>
        protected static Util.FtDebug debug;

        // Supported properties, as defined as a constant to this class.
        private static readonly String[] supportedProperties = {
			Rational.Test.Ft.Domain.Pdf.PropertyNames.PROPERTY_VISIBLE,
			Rational.Test.Ft.Domain.Pdf.PropertyNames.PROPERTY_CLASS,
			Rational.Test.Ft.Domain.Pdf.PropertyNames.PROPERTY_NAME,
		};

        /// <summary>
        /// Empty, so the setter loop in the static constructor never runs and setPropertyLookup
        /// stays null.
        /// </summary>
        private static readonly String[] supportedSetProperties = { };

        /// <summary>
        /// Maps each name in supportedProperties to a DWItemGetPropertyDelegate bound to its static
        /// getter; GetProperty looks names up here by exact match.
        /// </summary>
        private static Hashtable getPropertyLookup;
        private static Hashtable setPropertyLookup;
        /// <summary>
        /// The DataWindow's handle, copied from dwo at construction; Rectangle, HWND, UniqueId and
        /// Parent all use it.
        /// </summary>
        private IntPtr hWnd;

        //Contains all the info required by this obej to get the data
        private DataWindowObject dwo;
        // This creates all the need static properties, finding the methods that 
        // implement Win32Control properties, and putting them in a Hashtable which
        // can be looked up via the property name.
        static DataWindowItem()
        {
            debug = new Util.FtDebug("DataWindowItem");

            try
            {

                // Resolves this class by its full name so the getter methods can be found by
                // reflection below.
                Type objectType = Type.GetType("Rational.Test.Ft.Domain.PBWin32.DataWindowItem");

                debug.Debug("ObjectType = " + objectType);

                // Using a static initializer, we create a hash of static methods that deal
                // with getting and setting properties
                getPropertyLookup = new Hashtable(supportedProperties.Length);

                // The set table is built only when there are settable names; with the empty list
                // above, this branch is skipped.
                if (supportedSetProperties.Length != 0)
                {
                    setPropertyLookup = new Hashtable(supportedSetProperties.Length);
                }

                // Delegate types resolved by name and passed to Delegate.CreateDelegate, which
                // binds each static method found below.
                Type getProperty = Type.GetType("Rational.Test.Ft.Domain.PBWin32.DWItemGetPropertyDelegate");
                Type setProperty = Type.GetType("Rational.Test.Ft.Domain.PBWin32.DWItemSetPropertyDelegate");

                // iterate over the supportedProperties, and find the appropriate static method
                // cache it, so we can use it during runtime without reflection
                for (int i = 0; i < supportedProperties.Length; i++)
                {
                    // Derives the getter name: dots are removed, the first letter is uppercased
                    // and Property is appended, so a name such as .class becomes ClassProperty.
                    StringBuilder propNameDot = new StringBuilder(supportedProperties[i].Replace(".", ""));
                    char upperChar = Char.ToUpper(propNameDot[0]);
                    propNameDot[0] = upperChar;

                    String propertyFunctionName = propNameDot.ToString() + "Property";

                    if (FtDebug.DEBUG)
                        debug.Debug("propertyFunctionName = " + propertyFunctionName);

                    // NonPublic and Static limit the search to private static methods such as
                    // VisibleProperty. A name with no matching method gives null here, and
                    // CreateDelegate then throws.
                    System.Reflection.MethodInfo info = objectType.GetMethod(propertyFunctionName,
                                                                      System.Reflection.BindingFlags.NonPublic |
                                                                      System.Reflection.BindingFlags.Static);

                    // Create an instance method delegate for the method we want to use for this
                    // property
                    DWItemGetPropertyDelegate del = (DWItemGetPropertyDelegate)Delegate.CreateDelegate(getProperty,
                                                                                                    info);

                    if (FtDebug.DEBUG)
                        debug.Debug("delegate method = " + del.Method);
                    // Hashtable.Add throws on a repeated name, which would also jump to the
                    // handler below.
                    getPropertyLookup.Add(supportedProperties[i], del);
                }


                for (int i = 0; i < supportedSetProperties.Length; i++)
                {
                    StringBuilder propNameDot = new StringBuilder(supportedSetProperties[i].Replace(".", ""));
                    char upperChar = Char.ToUpper(propNameDot[0]);
                    propNameDot[0] = upperChar;

                    String propertyFunctionName = propNameDot.ToString() + "SetProperty";

                    System.Reflection.MethodInfo info = objectType.GetMethod(propertyFunctionName,
                                                                      System.Reflection.BindingFlags.NonPublic |
                                                                      System.Reflection.BindingFlags.Static);

                    // Create an instance method delegate for the method we want to use for this
                    // property
                    DWItemSetPropertyDelegate del = (DWItemSetPropertyDelegate)Delegate.CreateDelegate(setProperty,
                                                                                                    info);

                    setPropertyLookup.Add(supportedSetProperties[i], del);
                }

            }
            catch (Exception e)
            {
                // Any failure stops table building at that point: entries already added stay,
                // later ones are skipped, and only a debug message records it.
                if ( FtDebug.DEBUG ) debug.Debug("Exception in static construct " + e.Message);
            }
        }


        /// <summary>
        /// The getters are static and receive the item as their argument, matching the delegate
        /// signature that returns an object for a DataWindowItem.
        /// </summary>
        private static object VisibleProperty(DataWindowItem obj)
        {

            if ( FtDebug.DEBUG ) debug.Debug("VisibleProperty.. TODO.. Is it visible Always????");
            return (true);
        }

        /// <summary>
        /// Returns the object's name, the same string that Name returns.
        /// </summary>
        private static object ClassProperty(DataWindowItem obj)
        {
            if ( FtDebug.DEBUG ) debug.Debug("ClassProperty " + obj.ClassName);
            return (obj.ClassName);
        }

        private static object NameProperty(DataWindowItem obj)
        {
            if ( FtDebug.DEBUG ) debug.Debug("static NameProperty " + obj.Name);
            return (obj.Name);
        }

        //Properties 
        public Rectangle Rectangle
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_Rectangle");
                // Asks PBUtils for the object's screen rectangle by DataWindow handle and object
                // name on every read, so nothing is cached.
                Rectangle r = PBUtils.GetScreenRectangleofDataWindowObject(hWnd, Name);
                return (r);

            }
        }

        public bool Visible
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_Visible ... Should I return True always ?????");
                return true;
            }
        }
        /// <summary>
        /// Only logs; nothing is freed here.
        /// </summary>
        public void Release()
        {
            if ( FtDebug.DEBUG ) debug.Debug("release me--------------------------------------");
        }

        public bool Enabled
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_Enabled.... Should I return True always ?????");
                return (true);
            }
        }

        /// <summary>
        /// Copies the handle from the object and calls RefreshAll with it once; later reads go
        /// through dwo without refreshing again.
        /// </summary>
        public DataWindowItem(DataWindowObject dwo)
        {
            if ( FtDebug.DEBUG ) debug.Debug("Construct with DWO");
            this.dwo = dwo;
            this.hWnd = dwo.Handle;

            dwo.RefreshAll(hWnd);
        }

        /// <summary>
        /// This allows the user to query for information about the
        /// Win32 objects. 
        /// </summary>
        /// <param name="propertyName"> The name of the property to query</param>
        public object GetProperty(String propertyName)
        {

            object returnValue = null;

            // Names in the reflection table take priority; only names absent from it reach the
            // fixed checks below.
            if (getPropertyLookup.Contains(propertyName))
            {
                if ( FtDebug.DEBUG ) debug.Debug("GOING TO INVOKE PROPERTY DELEGATE");
                returnValue = ((DWItemGetPropertyDelegate)getPropertyLookup[propertyName])(this);
            }
            else
            {
                // These three names are answered directly from dwo, and each needs an exact,
                // case-sensitive match.
                if (propertyName.Equals(".role"))
                {
                    returnValue = dwo.Role;
                }
                else if ( propertyName.Equals(".editstyle") )
                {
                    returnValue = dwo.EditStyleName;
                }
                else if (propertyName.Equals(".classindex"))
                {
                    returnValue = dwo.ClassIndex;
                }
                else
                {
                    // An unknown name returns null rather than throwing.
                    if ( FtDebug.DEBUG ) debug.Debug("PropertyNotFound");
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Is the current wObject the topLevelControl.
        /// </summary>
        public bool IsTopLevelControl
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_IsTopLevelControl... always false");
                return (false);
            }
        }


        public IWinControl Owner
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_Owner should be null always .. TODO.. check it for DropDownDW");
                return (null);
            }
        }

        /// <summary>
        /// Return the parent of the current object.
        /// </summary>
        public IWinControl Parent
        {
            get
            {
                IWinControl win = null;
                // Wraps the DataWindow handle in a new Win32Object on every read, so the item's
                // parent is the DataWindow window itself.
                win = new Win32Object(hWnd);

                if ( FtDebug.DEBUG ) debug.Debug("get_Parent = " + win);
                return (win);
            }
        }


        /// <summary>
        /// Return an identifier that uniquely identifies the object
        /// </summary>
        public String UniqueId
        {
            get
            {
                // Joins the handle's decimal text with the object name; handle 0x1A2B and name
                // emp_id give 6699emp_id, so items in one DataWindow differ only by name.
                String s = HWND.ToString() + ClassName;
                if ( FtDebug.DEBUG ) debug.Debug("get_UniqueId = " + s);
                return (s);
            }
        }

        /// <summary>
        /// The window handle of the underlying Win32 object.
        /// </summary>
        public IntPtr HWND
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_HWND = " + String.Format("{0:X}", hWnd.ToInt32()));
                return (hWnd);
            }
        }

        /// <summary>
        /// Return the class name of the window
        /// </summary>
        public object ClassName
        {
            get
            {
                // Returns the DataWindowObject's name, so ClassName and Name yield the same
                // string.
                String wc = dwo.Name;
                if ( FtDebug.DEBUG ) debug.Debug("get_ClassName = " + wc);
                return (wc);
            }
        }

        /// <summary>
        /// Returns the name of the Current Datawindow
        /// </summary>
        public String Name
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_Name");
                return (dwo.Name);
            }
        }

        public object AccessibilityId
        {
            get
            {
                debug.Debug("get_AccessibilityId");
                // Throws a plain Exception on every read, so callers that probe this property must
                // catch it.
                throw new Exception("The method or operation is not implemented.");
            }
        }


        public IWinControl[] AccessibleChildren
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_AccessibleChildren return null");
                // Returns null rather than an empty array, so callers must check for null before
                // iterating.
                return (null);
            }
        }

        public IWinControl AccessibleParent
        {
            get
            {
                debug.Debug("get_AccessibleParent");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public String AccessibleRole
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("get_AccessibleRole");
                return (null);
            }
        }

        public void BringToFront()
        {
            if ( FtDebug.DEBUG ) debug.Debug("BringToFront");
            throw new Exception("The method or operation is not implemented.");
        }

        public IWinControl[] Children
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("Children.. Nochildren for a dwitem");
                // Also null rather than an empty array; the item reports no children.
                return (null);
            }
        }

        public void Close()
        {
            if ( FtDebug.DEBUG ) debug.Debug("Close");
            throw new Exception("The method or operation is not implemented.");
        }

        public string ControlTypeName
        {
            get
            {
                debug.Debug("get_ControlTypeName");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public IWinControl GetChildAtPoint(Point pt)
        {
            if ( FtDebug.DEBUG ) debug.Debug("GetChildAtPoint... Should I return Null always ?????");
            return (null);
        }

        /// <summary>
        /// Method to return the supported properties of the current WinControl
        /// </summary>
        public String[] GetSupportedProperties()
        {
            if ( FtDebug.DEBUG ) debug.Debug("GetSupportedProperties... Should I return Null always ?????");
            // Returns null, not the supportedProperties array; GetProperty still serves the names
            // in getPropertyLookup and the three dot-names it checks.
            return (null);
        }


        public string GetUsableName()
        {
            if ( FtDebug.DEBUG ) debug.Debug("GetUsableName");
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Method to return the window handle of the top parent control
        /// </summary>
        /// <returns></returns>
        public IntPtr GetWindow()
        {
            if ( FtDebug.DEBUG ) debug.Debug("GetWindow");
            throw new Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// This property allows the user to know if an object is able to contain
        /// the focus.
        /// </summary>
        public bool HasFocus
        {
            get
            {
                if ( FtDebug.DEBUG ) debug.Debug("Edit Style Name: " + dwo.EditStyleName);
                Point ptFocus = new Point(0, 0);

                // GetFocus reports the focus window of the calling thread's queue. The item counts
                // as focused when the center of that window falls inside the item's rectangle.
                System.IntPtr hFocusWnd = Interop.GetFocus();
                // GetWindowRect writes a Win32 RECT of left, top, right and bottom into this
                // struct, whose fields are laid out as X, Y, Width, Height, so Width and Height
                // end up holding right and bottom.
                Rectangle hFocusWndRect = new Rectangle(0, 0, 0, 0);

                //To get the co-ords of the focus
                Interop.GetWindowRect(hFocusWnd, ref hFocusWndRect);

                //center of hFocusedWnd
                ptFocus.X = hFocusWndRect.X + (hFocusWndRect.Width - hFocusWndRect.X) / 2;
                // With right in Width and bottom in Height, subtracting X and Y gives the true
                // size. For left 100, top 50, right 300 and bottom 150, the center comes out at
                // (200, 100).
                ptFocus.Y = hFocusWndRect.Y + (hFocusWndRect.Height - hFocusWndRect.Y) / 2;
                // Unlike the Rectangle property, this uses PBUtils.GetScreenRectangle, and the
                // test below treats its Width and Height as sizes.
                Rectangle THIS_RECT = PBUtils.GetScreenRectangle(dwo.Handle, dwo.Name);
                // The left and top edges are inclusive and the right and bottom edges exclusive,
                // so a center lying exactly on the right edge counts as outside.
                if ((THIS_RECT.X <= ptFocus.X &&
                    THIS_RECT.Y <= ptFocus.Y) &&
                    (THIS_RECT.X + THIS_RECT.Width) > ptFocus.X &&
                    (THIS_RECT.Y + THIS_RECT.Height) > ptFocus.Y)
                    return true;
                else
                    return false;
            }
        }

        public bool HasWindow
        {
            get
            {
                debug.Debug("get_HasWindow");
                // Like most window-level queries below, this throws on every read instead of
                // answering.
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public long Id
        {
            get
            {
                debug.Debug("get_Id");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public int Index
        {
            get
            {
                debug.Debug("get_Index");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool Invalid
        {
            get
            {
                debug.Debug("");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsIconified
        {
            get
            {
                debug.Debug("get_IsIconified");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsMaximized
        {
            get
            {
                debug.Debug("get_IsMaximized");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsPopup
        {
            get
            {
                debug.Debug("get_IsPopup");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsReallyVisible
        {
            get
            {
                debug.Debug("get_IsReallyVisible");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsSubitem
        {
            get
            {
                debug.Debug("get_IsSubitem");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsWin32ParentTheDesktop
        {
            get
            {
                debug.Debug("get_IsWin32ParentTheDesktop");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Window-state operations here throw, so nothing about the DataWindow's own window changes
        /// through this item.
        /// </summary>
        public void Maximize()
        {
            debug.Debug("Maximize");
            throw new Exception("The method or operation is not implemented.");
        }

        public void Minimize()
        {
            debug.Debug("Minimize");
            throw new Exception("The method or operation is not implemented.");
        }

        public Point PointToScreen(Point pt)
        {
            debug.Debug("PointToScreen");
            throw new Exception("The method or operation is not implemented.");
        }

        public int ProcessID
        {
            get
            {
                debug.Debug("get_ProcessID");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void Restore()
        {
            debug.Debug("Restore");
            throw new Exception("The method or operation is not implemented.");
        }

        public object Role
        {
            get
            {
                debug.Debug("get_Role");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Throws for every name, which matches the empty supportedSetProperties list.
        /// </summary>
        public void SetProperty(String propertyName, object propertyValue)
        {
            debug.Debug("SetProperty");
            throw new Exception("The method or operation is not implemented.");
        }

        public int TID
        {
            get
            {
                debug.Debug("get_TID");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Visible method to get the text in the control
        /// </summary>
        public String Text
        {
            get
            {
                debug.Debug("get_Text");
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public IntPtr WindowHandle
        {
            get
            {
                debug.Debug("get_WindowHandle");
                throw new Exception("The method or operation is not implemented.");
            }
        }
    }

    /// <summary>
    /// Declares the two user32 functions that HasFocus uses to find the focused window and its
    /// screen bounds.
    /// </summary>
    internal class Interop
    {
        /// <summary>
        /// The Rectangle is passed by reference and filled in place with the four RECT values.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetWindowRect")]
        public static extern int GetWindowRect(IntPtr hWnd, ref Rectangle rect);

        [DllImport("user32", EntryPoint = "GetFocus")]
        public static extern IntPtr GetFocus();

        public Interop()
        {
        }
    }

}
