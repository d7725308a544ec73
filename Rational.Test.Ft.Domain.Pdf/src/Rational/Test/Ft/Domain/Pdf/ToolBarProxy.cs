/*
 * Proxy for native toolbar windows that turns clicks into subitem arguments and turns subitems
 * back into rectangles by sending TB_ messages to the toolbar. Buttons are numbered only among
 * "buttons of interest" (IsButtonOfInterest: certain styles, not hidden), and separators only
 * among visible separators, so Index, occurrence and Separator numbers are positions in those
 * filtered sequences, not raw item indexes. GetActionArgs records a click as a Text with an
 * occurrence, an Index, or a Separator, plus an offset inside the item; GetSubitemRectangle
 * reverses this and clips to the visible area. Tooltip lookup may hover the mouse over a button so
 * that its tooltip appears.
 */
using System;
using System.Collections;       // For the ArrayList class
using System.Drawing;
using System.Windows.Forms;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain;
using Message = Rational.Test.Ft.Util.Message;
using Win32Layer = Rational.Test.Ft.Sys.Graphical.Win32Layer;
using ToolBarLayer = Rational.Test.Ft.Sys.Graphical.ToolBarLayer;
using Win32Constants = Rational.Test.Ft.Sys.Win32Constants;
using ToolTipLayer = Rational.Test.Ft.Sys.Graphical.ToolTipLayer;
using Rect = Rational.Test.Ft.Sys.Graphical.Rect;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    [Supports((int)System.Windows.Forms.AccessibleRole.ToolBar)]
    public class ToolbarProxy : BaseProxy
    {
        /// <summary>
        /// Property key answered from TB_BUTTONCOUNT, which counts every item, including separators
        /// and hidden ones.
        /// </summary>
        protected const string PROPERTY_ITEMCOUNT = ".itemCount";
        public const string TESTDATA_STATE = "state";
        /// <summary>
        /// True only while a GetTooltipIndex call is running.
        /// </summary>
        private bool searchingTooltips = false;

        public ToolbarProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

      
        public override String GetRole()
        {
            return "ToolBar";
        }

        /// <summary>
        /// When the base hit is itself a toolbar, it is replaced by that toolbar's own hit at the
        /// point. The result becomes null if Supports accepts the inner hit's role as well, so a
        /// nested toolbar never resolves to a further toolbar.
        /// </summary>
        public override object GetChildAtPoint(Point pt)
        {
            object child = base.GetChildAtPoint(pt);

            if (child != null)
            {
                GuiProxy testObject = (GuiProxy)child;

                if ((int)testObject.GetProperty(PropertyNames.PROPERTY_ROLE) == (int)System.Windows.Forms.AccessibleRole.ToolBar)
                {
                    child = testObject.GetChildAtPoint(pt);

                    if (child != null
                        && Supports((int)((WinProxy)child).GetProperty(PropertyNames.PROPERTY_ROLE)))
                    {
                        child = null;
                    }
                }
            }

            return child;

        }

        /// <summary>
        /// Text, Index and ToolTipText go through the button lookup, and Separator goes through the
        /// separator lookup. Other kinds throw UnsupportedSubitemException, and a lookup that finds
        /// nothing, or nothing visible, throws SubitemNotFoundException.
        /// </summary>
        protected override object GetSubitemRectangle(Subitem item)
        {
            object rectObj = null;
            IntPtr hWnd = theTestObject.HWND;

            if (item is Text || item is Index || item is ToolTipText)
            {
                rectObj = GetItemRectangle(hWnd, item);
            }
            else if (item is Separator)
            {
                rectObj = GetSeparatorRectangle(hWnd, item);
            }
            else
                throw new UnsupportedSubitemException(item);

            if (rectObj == null)
            {
                throw new SubitemNotFoundException(item);
            }

            return rectObj;
        }

        /// <summary>
        /// Returns the button rectangle clipped to the visible area, or null when the button is not
        /// found, its rectangle cannot be read, or none of it is visible. For example, a button at
        /// (90,0,40,20) with a visible area of (0,0,100,30) gives (90,0,10,20).
        /// </summary>
        public object GetItemRectangle(IntPtr hWnd, Subitem item)
        {
            object rectObj = null;

            int index = GetButtonIndex(hWnd, item);

            if (index > -1)
            {
                System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;

                // A zero return is treated as failure, which leaves the result null.
                if (ToolBarLayer.GetButtonRectangle(hWnd, index, ref rect) != 0)
                {
                    System.Drawing.Rectangle clippedRectangle = GetClippedClientRectangle();

                    if (clippedRectangle.IntersectsWith(rect)) // Make sure the part of the button needed for the click actually is visible
                    {
                        rectObj = System.Drawing.Rectangle.Intersect(rect, clippedRectangle);
                    }
                }
            }

            return rectObj;
        }

        /// <summary>
        /// The separator number counts only visible separators. For raw items [button, sep, hidden
        /// sep, sep], Separator(1) skips item 2 and picks item 3. The result is then clipped like a
        /// button.
        /// </summary>
        public object GetSeparatorRectangle(IntPtr hWnd, Subitem item)
        {
            object rectObj = null;


            if (item is Separator)
            {
                int separator = ((Separator)item).GetSeparator();
                int separatorCounter = -1;
                int buttonCount = Win32Layer.SendMessage(hWnd, Win32Constants.TB_BUTTONCOUNT, 0, 0);
                // Stays -1 when there are fewer visible separators than the number asked for,
                // which makes the result null.
                int chosenSeparatorIndex = -1;

                for (int index = 0; index < buttonCount; index++)
                {
                    if (ToolBarLayer.hasStyle(hWnd, index, Win32Constants.TBSTYLE_SEP) &&
                        !ToolBarLayer.IsState(hWnd, index, Win32Constants.TBSTATE_HIDDEN))
                    {
                        separatorCounter++;

                        if (separatorCounter == separator)
                        {
                            chosenSeparatorIndex = index;
                            break;
                        }

                    }
                }

                if (chosenSeparatorIndex != -1)
                {
                    System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;

                    if (ToolBarLayer.GetButtonRectangle(hWnd, chosenSeparatorIndex, ref rect) != 0)
                    {
                        System.Drawing.Rectangle clippedRectangle = GetClippedClientRectangle();

                        if (clippedRectangle.IntersectsWith(rect)) // Make sure the part of the button needed for the click actually is visible
                        {
                            rectObj = System.Drawing.Rectangle.Intersect(rect, clippedRectangle);
                        }
                    }
                }
            }

            return rectObj;
        }

        /// <summary>
        /// GetClientRect gives client coordinates, so left and top are zero. The result is Empty if
        /// the call fails.
        /// </summary>
        private System.Drawing.Rectangle GetClientRectangle(IntPtr hWnd)
        {

            System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
            Rect win32Rect = new Rect();
            if (Win32Layer.GetClientRect(hWnd, ref win32Rect))
            {
                rect = new System.Drawing.Rectangle(win32Rect.left, win32Rect.top,
                    win32Rect.right - win32Rect.left, win32Rect.bottom - win32Rect.top);
            }

            return rect;
        }

        /// <summary>
        /// Both rectangles are in their own windows' client coordinates starting at 0,0, so the
        /// result is their common extent from the origin: for example, 300x30 and 200x400 give
        /// 200x30. The result is Empty when they do not intersect.
        /// </summary>
        private System.Drawing.Rectangle GetClippedClientRectangle()
        {
            System.Drawing.Rectangle resultRect = System.Drawing.Rectangle.Empty;
            IntPtr hWnd = theTestObject.HWND;
            System.Drawing.Rectangle rootClientRect = GetClientRectangle(hWnd);
            ProxyTestObject rootParent = GetTopMappableParent();
            System.Drawing.Rectangle rootParentClientRect = GetClientRectangle(((IWinControl)rootParent.GetObject()).HWND);

            if (rootParentClientRect.IntersectsWith(rootClientRect))
            {
                resultRect = System.Drawing.Rectangle.Intersect(rootParentClientRect, rootClientRect);
            }

            return resultRect;
        }

        /// <summary>
        /// Maps a subitem to a raw toolbar index, or -1 when it is not found or is of another kind,
        /// such as a Separator.
        /// </summary>
        private int GetButtonIndex(IntPtr hWnd, object objItem)
        {
            int buttonIndex = -1;
            int buttonCount = Win32Layer.SendMessage(hWnd, Win32Constants.TB_BUTTONCOUNT, 0, 0);

            if (objItem is Text)
            {
                buttonIndex = GetTextIndex(hWnd, (Text)objItem);
            }
            else if (objItem is ToolTipText)
            {
                buttonIndex = GetTooltipIndex(hWnd, (ToolTipText)objItem);
            }
            else if (objItem is Index)// element with a specific index requested - confine our search to this element
            {
                // Index N means the Nth button of interest: for raw items [sep, button, hidden
                // button, button], Index(1) gives raw index 3.
                int indexToSearch = ((Index)objItem).GetIndex();
                int indexCounter = -1;
                int buttonToClick = -1;

                for (int i = 0; i < buttonCount; i++)
                {
                    if (IsButtonOfInterest(i))
                    {
                        indexCounter++;

                        if (indexCounter == indexToSearch)
                        {
                            buttonToClick = i;
                            break;
                        }
                    }
                }

                buttonIndex = buttonToClick;
            }

            // Guards against any result beyond the current item count.
            if (buttonIndex != -1 && buttonIndex >= buttonCount)
            {
                buttonIndex = -1;
            }

            return buttonIndex;
        }

        /// <summary>
        /// Empty text gives -1. Matching buttons are counted in order, and the subitem's index
        /// chooses among them: for labels "Save", "Open", "Save", Text("Save", 1) gives raw index
        /// 2.
        /// </summary>
        private int GetTextIndex(IntPtr hWnd, Text text)
        {
            int buttonIndex = -1;

            if (!text.GetText().Equals(string.Empty))
            {

                int buttonCount = Win32Layer.SendMessage(hWnd, Win32Constants.TB_BUTTONCOUNT, 0, 0);

                int currentOccurrenceCount = 0;
                for (int i = 0; i < buttonCount; i++)
                {
                    if (IsButtonOfInterest(i))
                    {
                        string itemText = string.Empty;

                        object objItemText = GetButtonText(hWnd, i);
                        if (objItemText != null)
                        {
                            itemText = ((Text)objItemText).GetText();
                        }

                        // Do a case sensitive comparison
                        if (text.Equals(itemText))
                        {
                            if (text.GetIndex() == currentOccurrenceCount)
                            {
                                buttonIndex = i;
                                break;
                            }
                            currentOccurrenceCount++;
                        }
                    }
                }
            }

            return buttonIndex;
        }

        /// <summary>
        /// Finds a button by tooltip text in the same way, fetching each tooltip by its position
        /// among buttons of interest, which may hover the mouse. Occurrences count only among the
        /// buttons actually scanned. The flag is cleared at the end on every path.
        /// </summary>
        private int GetTooltipIndex(IntPtr hWnd, ToolTipText toolTipText)
        {
            int buttonIndex = -1;

            if (!toolTipText.GetToolTipText().Equals(string.Empty))
            {
                int buttonCount = Win32Layer.SendMessage(hWnd, Win32Constants.TB_BUTTONCOUNT, 0, 0);
                int hoverItemIndex = 0;

                // A call that begins while the flag is already set starts its scan at the button
                // under the cursor instead of at 0.
                if (!searchingTooltips)
                {
                    debug.Debug("GetTooltipIndex - New Search");
                    searchingTooltips = true;
                }
                else
                {
                    // Since we get a ToolTipNeeded message when someone hovers over a button,
                    // get the position and find which button is under the cursor, since that 
                    // tooltip must be displayed
                    Point cursorPos = GetClientPoint(Win32Layer.GetCursorPos());
                    Rational.Test.Ft.Sys.Graphical.Point point = new Rational.Test.Ft.Sys.Graphical.Point();
                    point.x = cursorPos.X;
                    point.y = cursorPos.Y;

                    // TB_HITTEST returns a negative value when the point is not inside a button;
                    // its absolute value is the index of a separator or of the nearest item, so
                    // either way it gives an item index. The cursor is passed through
                    // GetClientPoint first because TB_HITTEST takes toolbar client coordinates.
                    hoverItemIndex = Math.Abs(ToolBarLayer.SendMessageWithPoint(hWnd, Win32Constants.TB_HITTEST, 0, ref point));
                }
                debug.Debug("GetTooltipIndex - Starting with button - " + hoverItemIndex);


                // Counts every button of interest, even those before the starting button, so it
                // stays the filtered position that GetTooltipText expects.
                int toolTipCounter = -1;
                int currentOccurrenceCount = 0;
                for (int i = 0; i < buttonCount; i++)
                {
                    if (IsButtonOfInterest(i))
                    {
                        toolTipCounter++;
                        // Compare only tooltips from the hovered tooltip to the end
                        // (tooltips before the hover point have already been displayed)
                        if (i >= hoverItemIndex)
                        {
                            debug.Debug("GetTooltipIndex - Get tooltip for button - " + toolTipCounter);

                            string itemText = string.Empty;
                            object objItemText = GetTooltipText(hWnd, toolTipCounter);

                            if (objItemText != null)
                            {
                                itemText = ((ToolTipText)objItemText).GetToolTipText();
                            }

                            // Do a case sensitive comparison
                            if (toolTipText.Equals(itemText))
                            {
                                if (toolTipText.GetIndex() == currentOccurrenceCount)
                                {
                                    debug.Debug("GetTooltipIndex - Button found - " + i);

                                    buttonIndex = i;
                                    break;
                                }
                                currentOccurrenceCount++;
                            }
                        }
                    }
                }
            }
            debug.Debug("GetTooltipIndex - End Search");
            searchingTooltips = false;
            return buttonIndex;
        }

        /// <summary>
        /// The base arguments supply the point relative to the toolbar, and the final arguments are
        /// then rebuilt. A point in the scroll bar yields a scroll bar subitem. Otherwise a hit
        /// test gives a button subitem or a Separator, each followed by an offset inside the item
        /// unless the current method is "nClick", or the bare relative point when no item is hit.
        /// </summary>
        protected override System.Collections.ArrayList GetActionArgs(Point point)
        {
            debug.Debug("GetActionArgs - entered");

            IntPtr hWnd = theTestObject.HWND;
            ArrayList args = null;
            args = base.GetActionArgs(point);

            Point relativePoint = (Point)args[0];

            args = new ArrayList(); // Start out fresh with parameters - the base ones are intended for WinObjects

            if (IsPointWithinScrollBar(point))
            {
                // We are supposed to do something with the scroll bar
                Subitem objScrollbarSubitem = GetScrollbarSubitem(point);
                if (objScrollbarSubitem != null)
                {
                    args.Add(objScrollbarSubitem);
                }
            }
            else
            {
                // Clicking directly on a button. See if we are on a button or on a separator
                int buttonCount;
                Rational.Test.Ft.Sys.Graphical.Point point2 = new Rational.Test.Ft.Sys.Graphical.Point();
                point2.x = relativePoint.X;
                point2.y = relativePoint.Y;

                // Despite its name, this holds the hit-test result: a raw index when it is not
                // negative, and a separator or nearest item otherwise.
                buttonCount = ToolBarLayer.SendMessageWithPoint(hWnd, Win32Constants.TB_HITTEST, 0, ref point2);

                int totalItemCount = Win32Layer.SendMessage(hWnd, Win32Constants.TB_BUTTONCOUNT, 0, 0);
                if (buttonCount >= 0 && buttonCount < totalItemCount)
                {
                    object objItemText = GetButtonText(hWnd, buttonCount);

                    // This becomes the zero-based position among buttons of interest; buttons
                    // without text are recorded by it, text buttons use it to find their occurrence.
                    int itemClickedTextCountIndex = -1;
                    // Get the count only if we need to figure out the true index (count text)
                    if (objItemText == null || objItemText is Text)
                    {

                        // Counting up to and including the hit gives its position among buttons of
                        // interest: for raw items [button, sep, button], a hit at 2 gives 1.
                        for (int i = 0; i <= buttonCount; i++)
                        {
                            if (IsButtonOfInterest(i))
                            {
                                itemClickedTextCountIndex++;
                            }
                        }
                    }
                    // A button without text becomes an Index of that position, and a text button
                    // becomes a Text with its occurrence number.
                    args.Add(GetSubitemArg(itemClickedTextCountIndex, objItemText));

                    if (currentMethod != null && (currentMethod.ToString() != "nClick"))
                    {
                        System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;

                        if (ToolBarLayer.GetButtonRectangle(hWnd, buttonCount, ref rect) != 0)
                        {
                            args.Add(new Point(relativePoint.X - rect.X, relativePoint.Y - rect.Y));
                        }
                    }
                }
                else if (buttonCount < 0 && Math.Abs(buttonCount) < totalItemCount)
                {
                    System.Drawing.Rectangle rect = System.Drawing.Rectangle.Empty;
                    int separatorCounter = -1;
                    // Scans raw items up to the hit for visible separators and stops at the first
                    // whose rectangle holds the point, so the counter becomes that separator's
                    // position among visible separators.
                    for (int i = 0; i <= Math.Abs(buttonCount); i++)
                    {
                        if (ToolBarLayer.hasStyle(hWnd, i, Win32Constants.TBSTYLE_SEP) &&
                            !ToolBarLayer.IsState(hWnd, i, Win32Constants.TBSTATE_HIDDEN))
                        {
                            separatorCounter++;
                            if (ToolBarLayer.GetButtonRectangle(hWnd, i, ref rect) != 0)
                            {
                                if (rect.Contains(relativePoint))
                                {
                                    buttonCount = i;
                                    break;
                                }
                            }
                        }
                    }
                    // The rectangle is the last one read. If no visible separator contains the
                    // point, no argument is added.
                    if (rect.Contains(relativePoint))
                    {
                        args.Add(new Separator(separatorCounter));
                        if (currentMethod != null && (currentMethod.ToString() != "nClick"))
                        {
                            args.Add(new Point(relativePoint.X - rect.X, relativePoint.Y - rect.Y));
                        }
                    }

                }
                else
                {
                    // A point outside every item is passed on as the bare relative point.
                    args.Add(relativePoint);
                }

            }

            debug.Debug("GetActionArgs - exited");


            return args;
        }

        /// <summary>
        /// An item counts when it has any of the five listed style values and is not hidden. This
        /// filter defines all Index and occurrence numbering in the class.
        /// </summary>
        public bool IsButtonOfInterest(int index)
        {
            IntPtr hWnd = theTestObject.HWND;
            return (
                ToolBarLayer.hasStyle(hWnd, index, Win32Constants.TBSTYLE_BUTTON)
                || ToolBarLayer.hasStyle(hWnd, index, Win32Constants.TBSTYLE_CHECK)
                || ToolBarLayer.hasStyle(hWnd, index, Win32Constants.TBSTYLE_DROPDOWN)
                || ToolBarLayer.hasStyle(hWnd, index, 0x10u)
                || ToolBarLayer.hasStyle(hWnd, index, 0x80u)
                ) && !ToolBarLayer.IsState(hWnd, index, Win32Constants.TBSTATE_HIDDEN);
        }

        /// <summary>
        /// No text gives Index(itemIndex), a tooltip gives occurrence 0, Text gets its occurrence
        /// number, and anything else gives null.
        /// </summary>
        private object GetSubitemArg(int itemIndex, object objItemText)
        {
            IntPtr hWnd = theTestObject.HWND;

            debug.Debug("objItemText = " + objItemText);
            if (objItemText == null)
            {
                return new Index(itemIndex);
            }
            else if (objItemText is ToolTipText)
            {
                return new ToolTipText(((ToolTipText)objItemText).GetToolTipText(), 0);
            }
            else if (objItemText is Text)
            {
                return new Text(((Text)objItemText).GetText(), GetOccurrence(itemIndex, (Text)objItemText));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The tooltip overload leaves the count to ToolbarChannelActions.
        /// </summary>
        private int GetOccurrence(int itemIndex, ToolTipText toolTipText)
        {
            return ToolbarChannelActions.GetOccurrence(itemIndex, toolTipText, this);
        }

        /// <summary>
        /// Counts buttons of interest before position itemIndex that have the same text, which is
        /// the inverse of GetTextIndex. For "Save", "Open", "Save", itemIndex 2 gives 1.
        /// </summary>
        private int GetOccurrence(int itemIndex, Text text)
        {
            IntPtr hWnd = theTestObject.HWND;
            int occurrence = 0;
            int buttonCount = Win32Layer.SendMessage(hWnd, Win32Constants.TB_BUTTONCOUNT, 0, 0);
            int currSearchIndex = -1;
            for (int i = 0; i < buttonCount; i++)
            {
                if (IsButtonOfInterest(i))
                {

                    currSearchIndex++;

                    if (currSearchIndex >= itemIndex)
                    {
                        break;
                    }
                    string itemText = string.Empty;

                    object objItemText = GetButtonText(hWnd, i);
                    if (objItemText != null)
                    {
                        itemText = ((Text)objItemText).GetText();
                    }

                    // Case sensitive compare
                    if (itemText.Equals(text.GetText()))
                    {
                        occurrence++;
                    }
                }
            }
            return occurrence;
        }

        /// <summary>
        /// Negative indexes and empty labels give null, so buttons without text are recorded by
        /// Index.
        /// </summary>
        private object GetButtonText(IntPtr hWnd, int itemIndex)
        {
            object retValue = null;
            if (itemIndex >= 0)
            {
                string itemText = ToolBarLayer.GetButtonText(hWnd, itemIndex);
                if (!itemText.Equals(string.Empty))
                {
                    retValue = new Text(itemText);
                }
            }

            return retValue;
        }

        /// <summary>
        /// First asks the toolbar's own tooltip window. If that gives nothing, it hovers over the
        /// button and takes the descriptive name of a TooltipProxy owned by the top mappable
        /// parent. It returns null when no text is found.
        /// </summary>
        public object GetTooltipText(IntPtr hWnd, int itemIndex)
        {
            object retValue = null;
            if (itemIndex >= 0)
            {

                string itemText = string.Empty;

                // Try to find tooltip directly
                IntPtr toolTipWnd = (IntPtr)Win32Layer.SendMessage(hWnd, Win32Constants.TB_GETTOOLTIPS, 0, 0);
                if (toolTipWnd != IntPtr.Zero) // Comctl v4 with no tooltips has 0 hwnd
                {
                    itemText = ToolTipLayer.GetText(toolTipWnd, hWnd);
                }

                // Didn't get anything (because of common ctrl bug or because common ctrl version < v6) 
                // from comctl, so snatch it from the unmapped tool tip map
                if (itemText.Equals(string.Empty))
                {
                    ActivateTooltip(itemIndex);
                    ProxyTestObject rootParent = GetTopMappableParent();
                    if (rootParent != null)
                    {
                        ProxyTestObject[] ownedObjects = rootParent.GetOwnedObjects();
                        if (ownedObjects != null)
                        {
                            // The loop does not stop at a match, so a later TooltipProxy
                            // overwrites an earlier one, including with empty text.
                            for (int i = 0; i < ownedObjects.Length; i++)
                            {
                                if (ownedObjects[i] is TooltipProxy)
                                {
                                    itemText = ownedObjects[i].GetDescriptiveName();
                                    // If an overriden method decided to return the object class name, make
                                    // it appear that no tooltip was found.
                                    if (itemText.Equals(ownedObjects[i].GetObjectClassName()))
                                    {
                                        itemText = string.Empty;
                                    }
                                }
                            }
                        }
                    }
                }

                if (!itemText.Equals(string.Empty))
                {
                    retValue = new ToolTipText(itemText);
                }

            }

            return retValue;
        }

        /// <summary>
        /// Hovers only when the cursor is not already over the button, so repeated lookups for the
        /// same button do not hover again. buttonIndex is wrapped in an Index, the form
        /// GetSubitemRectangle treats as a position among buttons of interest.
        /// </summary>
        private void ActivateTooltip(int buttonIndex)
        {
            Point cursorPos = Win32Layer.GetCursorPos();
            if (!GetScreenRectangle(new Index(buttonIndex)).Contains(cursorPos))
            {
                debug.Debug("ActivateTooltip for button " + buttonIndex);
                BaseChannelScreen.Hover(1.0, GetScreenPoint(new Index(buttonIndex)), true);
                debug.Debug("Activated Tooltip for button " + buttonIndex);

            }
        }

        public override object GetProperty(string propertyName)
        {
            IntPtr hWnd = theTestObject.HWND;
            object objValue = null;
            if (propertyName.Equals(PROPERTY_ITEMCOUNT))
            {
                objValue = Win32Layer.SendMessage(hWnd, Win32Constants.TB_BUTTONCOUNT, 0, 0);
            }
            else
            {
                objValue = base.GetProperty(propertyName);
            }
            return objValue;
        }

        public override Hashtable GetProperties()
        {
            Hashtable properties = base.GetProperties();
            // Hashtable.Add throws on a duplicate key, so the base properties must not already
            // contain ".itemCount".
            properties.Add(PROPERTY_ITEMCOUNT, GetProperty(PROPERTY_ITEMCOUNT));
            return properties;
        }

        /// <summary>
        /// Get the set of testdata types supported by this object
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            // Only "state" is offered, although GetTestData passes other types to the base class.
            Hashtable toolbarTestData = new HashtableEx();
            toolbarTestData.Add(TESTDATA_STATE, "State");
            return toolbarTestData;
        }

        /// <summary>
        /// Get the specified type of test data for this object
        /// </summary>
        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = null;
            switch (testDataType)
            {
                case TESTDATA_STATE:
                    // The state test data is built by ToolbarChannelActions from this proxy.
                    testData = ToolbarChannelActions.GetTestData(testDataType, this);
                    break;
                default:
                    testData = base.GetTestData(testDataType);
                    break;
            }

            return testData;
        }
    }
}
