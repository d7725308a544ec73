using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary> 
    /// A test object proxy class for a generic <see cref="IWinControl"/>.
    /// </summary>
    public class GenericProxy : MappableProxy
    {
        #region Hashtable testObjectRole for maping the accessibility roles
        /// <summary>
        /// Keys are accessible role names with a leading dot, and values are the role strings
        /// reported to scripts.
        /// </summary>
        private static Hashtable testObjectRole;

        static GenericProxy()
        {
            // Hashtable.Add throws on a duplicate key, so a repeated role here fails type
            // initialisation of GenericProxy.
            testObjectRole = new Hashtable(250);
            testObjectRole.Add(".Titlebar", "Win");
            testObjectRole.Add(".Menubar", "MenuBar");
            testObjectRole.Add(".Scrollbar", "ScrollBar");
            testObjectRole.Add(".Grip", "Win");
            testObjectRole.Add(".Sound", "Win");
            testObjectRole.Add(".Cursor", "Win");
            testObjectRole.Add(".Caret", "Win");
            testObjectRole.Add(".Alert", "Win");
            testObjectRole.Add(".Window", "Window");
            testObjectRole.Add(".Client", "Win");
            testObjectRole.Add(".Menupopup", "Menu");
            testObjectRole.Add(".Menuitem", "MenuItem");
            testObjectRole.Add(".Tooltip", "Tooltip");
            testObjectRole.Add(".Application", "Win");
            testObjectRole.Add(".Document", "Document");
            testObjectRole.Add(".Pane", "Panel");
            testObjectRole.Add(".Chart", "Object");
            testObjectRole.Add(".Dialog", "Dialog");
            testObjectRole.Add(".Border", "Frame");
            testObjectRole.Add(".Grouping", "Win");
            testObjectRole.Add(".Separator", "Separator");
            testObjectRole.Add(".Toolbar", "ToolBar");
            testObjectRole.Add(".Statusbar", "Win");
            testObjectRole.Add(".Table", "Table");
            testObjectRole.Add(".Columnheader", "TableHeader");
            testObjectRole.Add(".Rowheader", "Win");
            testObjectRole.Add(".Column", "Win");
            testObjectRole.Add(".Row", "Win");
            testObjectRole.Add(".Cell", "Win");
            testObjectRole.Add(".Link", "Link");
            testObjectRole.Add(".Helpballoon", "Win");
            testObjectRole.Add(".Character", "Win");
            testObjectRole.Add(".List", "List");
            testObjectRole.Add(".Listitem", "Text");
            testObjectRole.Add(".Outline", "Tree");
            testObjectRole.Add(".Outlineitem", "Text");
            testObjectRole.Add(".Pagetab", "PageTab");
            testObjectRole.Add(".Propertypage", "Win");
            testObjectRole.Add(".Graphic", "Win");
            testObjectRole.Add(".Statictext", "Label");
            testObjectRole.Add(".Text", "Text");
            testObjectRole.Add(".Pushbutton", "Button");
            testObjectRole.Add(".Checkbutton", "CheckBox");
            testObjectRole.Add(".Radiobutton", "RadioButton");
            testObjectRole.Add(".Combobox", "ComboBox");
            testObjectRole.Add(".Droplist", "ComboListBox");
            testObjectRole.Add(".Progressbar", "ProgressBar");
            testObjectRole.Add(".Dial", "Object");
            testObjectRole.Add(".Hotkeyfield", "Hotkeyfield");
            testObjectRole.Add(".Slider", "Slider");
            testObjectRole.Add(".Spinbutton", "Button");
            testObjectRole.Add(".Diagram", "Object");
            testObjectRole.Add(".Animation", "Object");
            testObjectRole.Add(".Equation", "Object");
            testObjectRole.Add(".Buttondropdown", "Button");
            testObjectRole.Add(".Buttonmenu", "Menu");
            testObjectRole.Add(".Buttondropdowngrid", "Grid");
            testObjectRole.Add(".Whitespace", "Win");
            testObjectRole.Add(".Pagetablist", "PageTabList");
            testObjectRole.Add(".Clock", "Object");
        }
        #endregion Hashtable for Accessibility roles mapping

        /// <summary>
        /// Creates a  generic proxy for a <see cref="IWinControl"/>
        /// </summary>
        public GenericProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        /// <summary>
        /// Gets the automation name for the object instead of the name attribute.
        /// </summary>
        /// <returns>The automation name for the test object.</returns>
        public override string GetDescriptiveName()
        {
            string classname = theTestObject.ClassName.ToString(); ;
            if (null != classname)
            {
                // A combo box reports a fixed descriptive name, compared without regard to case.
                // All other controls use their usable name.
                if (classname.ToLower().Equals(".Combobox".ToLower()))
                    return "ComboListBox";
            }
            return ProxyUtilities.GetIdentifier(theTestObject.GetUsableName(), 128);
        }

        /// <summary>
        /// Return the Xrole for the test object based on the accessibility role for the winobject.
        /// </summary>
        /// <returns>Xrole for the test object </returns>
        public override string GetRole()
        {
            // A role missing from the table gives null, because the Hashtable indexer returns null
            // for unknown keys.
            return (string)testObjectRole[((IWinControl)GetObject()).AccessibleRole];
        }

        /// <summary>
        /// Gets the property hashtable
        /// </summary>
        /// <returns>A Hashtable containing the test object's properties</returns>
        public override Hashtable GetProperties()
        {
            Hashtable hashtable = base.GetProperties();
            int numOfChars = 0;
            // Any failure reading the value is swallowed, so the character count stays 0. A null
            // or empty value also counts as 0.
            try
            {
                //We need to use GetProperty here to ensure we retrieve the correct property for subclasses (like TextboxProxy)
                string value = (string)GetProperty(PropertyNames.PROPERTY_VALUE);
                if (value != null && !value.Equals(""))
                {
                    numOfChars = value.Length;
                }
            }
            catch (Exception)
            {
            }
            // Add throws if the base properties already hold this key.
            hashtable.Add(PropertyNames.PROPERTY_NUMBER_OF_CHARS, numOfChars);
            return hashtable;
        }

        /// <summary>
        /// Get the Action Arguments.
        /// </summary>
        /// <param name="point">Screen coordinate point object.</param>
        /// <returns></returns>
        protected override ArrayList GetActionArgs(Point point)
        {
            ArrayList args = null;
            // Win32Object is tested first. A test object of neither type gets null arguments.
            if (theTestObject is Win32Object)
            {
                args = GetWin32ActionArgs(point);
            }
            else if (theTestObject is AccessibilityObject)
            {
                args = GetAccessibleActionArgs(point);
            }
            return args;
        }

        /// <summary>
        /// Actions Arguments for Win32Objects.
        /// </summary>
        /// <param name="point">Screen coordinate point object.</param>
        /// <returns></returns>
        private ArrayList GetWin32ActionArgs(Point point)
        {
            ArrayList args = new ArrayList(3);
            args.Add(GetObjectRelativePoint(this, point));
            return args;
        }

        /// <summary>
        /// Gets the object relative point for the local proxy. 
        /// This Point will be used in method specification when the mouse action specification is created.
        /// </summary>
        /// <param name="proxy">proxy object</param>
        /// <param name="screenPt">screen point.</param>
        /// <returns>object relative point.</returns>
        private Point GetObjectRelativePoint(GuiProxy proxy, Point screenPt)
        {
            Rectangle rect = proxy.GetScreenRectangle();
            // For example, a screen rect at left 100, top 40 and screen point (130, 55) give (30,
            // 15).
            Point objectPt = new Point(screenPt.X - rect.Left, screenPt.Y - rect.Top);
            return objectPt;
        }

        /// <summary>
        /// Actions Arguments for AccessibilityObjects.
        /// </summary>
        /// <param name="point">Screen coordinate point object.</param>
        /// <returns></returns>
        private ArrayList GetAccessibleActionArgs(Point point)
        {
            ProxyTestObject proxy = (ProxyTestObject)GetChildAtPointInternal(point);
            ArrayList args = null;
            Point rltvPt = Point.Empty;
            Rectangle rect;
            bool contained = false;

            if (proxy != null)
            {
                rect = ((GuiProxy)proxy).GetScreenRectangle();
                rltvPt = new Point(point.X - rect.Left, point.Y - rect.Top);
                // A child returned for the point still has to contain it. Otherwise the
                // container's own Win32-style arguments are used.
                contained = rect.Contains(point);
            }

            // If we found a child indeed within this container.
            if (proxy != null && contained != false)
            {
                args = new ArrayList(10);
                IWinControl realChildTestObject = (IWinControl)proxy.GetObject();

                // Name, along with ordinal, will only be used if this is an accessibility based container.
                string childName = realChildTestObject.Name;
                Rational.Test.Ft.Script.Subitem subitem = null; // default to no subItem

                // Only add the name:ordinal subitem if we have a name for the child.
                if (childName == null || childName.Length == 0)
                {
                    // Index is zero-based among GuiProxy children. The first child (ordinal 0)
                    // also gets an index subitem along with its child-relative point.
                    int ordinal = GetChildIndex(point);
                    if (ordinal >= 0)
                    {
                        subitem = new Rational.Test.Ft.Script.Index(ordinal);
                        args.Add(subitem);
                    }
                }
                else
                {
                    int ordinal = GetChildIndexByName(childName, point);
                    // An ordinal is attached only when earlier children share the same name. For
                    // example, the second child named "OK" gives Name("OK", 1).
                    subitem = (ordinal > 0) ? new Rational.Test.Ft.Script.Name(childName, ordinal) : new Rational.Test.Ft.Script.Name(childName);
                    args.Add(subitem);
                }

                // The point is made relative to the child's screen rectangle, not to this
                // container.
                args.Add(GetObjectRelativePoint((GuiProxy)proxy, point));
            }
            else
            {
                args = GetWin32ActionArgs(point);
            }

            return args;
        }

        /// <summary>
        /// Gets the name only <see cref="Rational.Test.Ft.Script.Subitem"/> for a given point containing that child.
        /// </summary>
        /// <param name="point"> is the location you are checking for children</param>
        /// <returns></returns>		
        private int GetChildIndexByName(string name, Point point)
        {
            ProxyTestObject[] proxies = GetChildren();
            int ordinal = -1;
            // Counts same-named children up to and including the one containing the point. Returns
            // -1 when no name matches, and the last match's ordinal when none contains the point.
            for (int ii = 0; ii < proxies.Length; ii++)
            {
                if (((IWinControl)proxies[ii].GetObject()).Name == name)
                {
                    ordinal++;
                    if (proxies[ii] is GuiProxy && ((GuiProxy)proxies[ii]).IsPointInObject(point))
                    {
                        break;
                    }
                }
            }
            return ordinal;
        }

        /// <summary>
        /// Gets the index only <see cref="Rational.Test.Ft.Script.Subitem"/> for a given point containing that child.
        /// </summary>
        /// <param name="point"> is the location you are checking for children</param>		
        private int GetChildIndex(Point point)
        {
            ProxyTestObject[] proxies = GetChildren();
            int ordinal = -1;
            // Only GuiProxy children are counted, so other children do not shift the index.
            for (int ii = 0; ii < proxies.Length; ii++)
            {
                if (proxies[ii] is GuiProxy)
                {
                    ordinal++;
                    if (((GuiProxy)proxies[ii]).IsPointInObject(point))
                    {
                        break;
                    }
                }
            }
            return ordinal;
        }

        /// <summary>
        /// Gets the visible text from the object model
        /// </summary>
        /// <returns> The visible text.</returns>
        public override string GetVisibleText()
        {
            string text = base.GetVisibleText();
            // Falls back to the window's accessibility object when the base text is null or empty.
            if (text == null || text == "")
                text = GetVisibleTextThruAssociatedHwnd();

            return text;
        }

        /// <summary>
        /// Gets the visible text associated with a test object that is not referenced via an AccessibleName attribute.
        /// </summary>
        /// <returns>The visible text.</returns>
        public virtual string GetVisibleTextThruAssociatedHwnd()
        {
            IWinControl w32obj = theTestObject;
            string visibleText = null;

            // Get the AccessibilityObject for this window
            IntPtr hwnd = w32obj.GetWindow();
            IWinControl accObject = AccessibilityObject.GetAccessibilityObject(hwnd);

            if (accObject == null)
                return null;

            // Fallback order is Text, then ".value", then Name. Only null moves on, so an empty
            // Text is returned as is.
            visibleText = accObject.Text;
            if (visibleText == null)
                visibleText = (string)accObject.GetProperty(".value");
            if (visibleText == null)
                visibleText = accObject.Name;

            return visibleText;
        }

        /// <summary>
        /// Returns the value of the test object, one of the properties associated with the test object.
        /// This getProperty implementation is to allow GuiTestObjects to be backed my MSAA objects
        /// where the attribute named name is not supported.
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>The property value</returns>        
        public override object GetProperty(string propertyName)
        {
            // The text property goes through GetVisibleText so that the handle-based fallback
            // applies.
            if (propertyName != null && propertyName.Equals(PropertyNames.PROPERTY_TEXT))
                return GetVisibleText();
            return base.GetProperty(propertyName);
        }
    }
}
