/*
 * Maps a UI Automation calendar element onto a test object whose clicks are recorded as subitems
 * and replayed by finding the matching child element again. When a click is recorded,
 * GetSubitemAtPoint sorts the element under the pointer by automation id or class name. The
 * previous, next and header buttons become a Location, and day and month buttons become a Text.
 * FindSubItemElement reverses that mapping by searching the calendar's direct children. Day
 * buttons are matched through GetDateString, which rewrites both sides into dateFormat, while
 * month buttons are matched on getItemText exactly. Selected-date test data is read from the
 * selection pattern, using each element's help text and falling back to its name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.UIA
{
    public class CalendarProxy : ControlWithSubobjectsProxy
    {

        #region TestData Type Const definitions
        protected const string TESTDATA_SELECTED = "Selected Date";
        /// <summary>
        /// This is an instance field rather than a const because its value comes from a method
        /// call, which a const cannot hold.
        /// </summary>
        protected string TESTDATA_SELECTED_DESCRIPTION = Util.Message.Fmt("net.monthcalendar.datavp_selected");
        #endregion

        /// <summary>
        /// Two-digit month, day and 24-hour time, so any parsed date with no time part ends in
        /// 00:00:00 and equal dates compare equal as strings.
        /// </summary>
        private const string dateFormat = "MM/dd/yyyy HH:mm:ss";

        public CalendarProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject)
        {
            this.domain = domain;
            // The cast assumes the wrapped object is an AutomationElement and throws
            // InvalidCastException otherwise.
            myTestObject = (AutomationElement)theTestObject;

            if (FtDebug.DEBUG)
                debug.debug(
                    "CalendarProxy, " +
                    "control proxy constructor: " +
                    myTestObject.Current.ControlType.ProgrammaticName
                );
       }

        //Role is a constant string identifier for this type of proxy.
        public override String GetRole()
        {
            return "Calendar";
        }

        //TestObject class name is a constant, at least for native toolkit components.
        public override String GetTestObjectClassName()
        {
            return "SelectGuiSubitemTestObject";
        }

        /// <summary>
        /// Returns a list holding at most one subitem, and an empty list when nothing under the
        /// point is a known calendar part. SetMultiClickAction relies on the list never being null,
        /// because it appends the offset point to it.
        /// </summary>
        protected override ArrayList GetActionArgs(Point pt)
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetActionArgs : " + pt);

            //Start with an empty list
            Subitem subitem = null;
            ArrayList args = new ArrayList();

            subitem = GetSubitemAtPoint(pt);

            //Add the subitem to it
            if (subitem != null)
            {
                args.Add(subitem);
            }
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetActionArgs end : " + subitem);
            return args;
        }

        public override ProxyTestObject GetParent()
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetParent.");

            // When the calendar cannot be reached again from its parent, the parent found by the
            // control-view walker is handed to digTheElement before the base class resolves the
            // parent.
            if (!UIAHelper.CanFindThisFromParent(myTestObject))
            {
                if (FtDebug.DEBUG)
                    debug.warning("CalendarProxy, GetParent, (UIA ERROR)Could not find the calendar window from its parent");

                AutomationElement parentElem = TreeWalker.ControlViewWalker.GetParent(myTestObject);
                if (parentElem != null)
                    digTheElement(parentElem);
            }

            return base.GetParent();
        }

        protected Subitem GetSubitemAtPoint(Point pt)
        {
            Subitem subitem = null;

            //Find the element at that point
            AutomationElement element = AutomationElement.FromPoint(new System.Windows.Point(pt.X, pt.Y));

            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetSubitemAtPoint : " + element);

            if (element != null)
            {
                if (FtDebug.DEBUG)
                    debug.debug("CalendarProxy, GetSubitemAtPoint auto id/classname : " +
                        element.Current.AutomationId + '/' + element.Current.ClassName);
                // Automation ids are tested before class names. For example, a click on the
                // element with id PreviousButton yields Location SCROLL_LEFT, which
                // Findlocationitem maps back to the same id during playback. An element matching
                // none of these tests leaves subitem null.
                if (element.Current.AutomationId.Equals("PreviousButton"))
                {
                    subitem = new Location("SCROLL_LEFT");
                }
                else if (element.Current.AutomationId.Equals("NextButton"))
                {
                    subitem = new Location("SCROLL_RIGHT");
                }
                else if (element.Current.AutomationId.Equals("HeaderButton"))
                {
                    subitem = new Location("CAPTION");
                }
                else if (element.Current.ClassName.Equals("CalendarDayButton"))
                {
                    //The text may be stored in the help text
                    string txt = element.Current.HelpText;
                    // An empty help text falls back to the element's name, which is the same rule
                    // FindCalendarDayButton applies during playback.
                    if (txt.Equals("") || txt.Equals(null))
                        txt = element.Current.Name;
                    subitem = new Text(txt);
                }
                else if (element.Current.ClassName.Equals("CalendarButton"))
                {
                    subitem = new Text(getItemText(element));
                }
            }

            //return
            return subitem;
        }

        /// <summary>
        /// Concatenates the names of the element's raw-view children in sibling order, or returns
        /// the element's own name when it has no children. For example, children named A and B give
        /// AB. A null element gives null. findCalenderbutton compares recorded text against this
        /// same string, so recording and playback must build it the same way.
        /// </summary>
        private string getItemText(AutomationElement element)
        {
            if (element == null)
                return null;
            // get child of calendar button, it is combox
            AutomationElement combo = TreeWalker.RawViewWalker.GetFirstChild(element);
            string monthString = string.Empty;
            if (combo != null)
            {
                monthString = monthString + combo.Current.Name; ;
            }
            else
            {
                monthString = monthString + element.Current.Name; ;
            }

            // it should be the only child, but just check the next child.
            while (combo != null)
            {
                // The first child was already appended before the loop, so only the siblings that
                // follow it are added here, until the walker returns null.
                combo = TreeWalker.RawViewWalker.GetNextSibling(combo);
                if (combo != null)
                {
                    monthString = monthString + combo.Current.Name;
                }             
            }
            return monthString;
        }

        /// <summary>
        /// For a click that is not a drag and lands inside the control, the arguments are built in
        /// the order clicks, modifiers (if any), subitem (if found), offset. For example, a double
        /// click with no modifiers at screen point (110,205), on a day button whose bounds start at
        /// (100,200), gives [2, Text(date), Point(10,5)].
        /// </summary>
        protected override ArrayList SetMultiClickAction(IMouseActionInfo action,
                                                         int clicks,
                                                         int modifiers,
                                                         Boolean isDrag,
                                                         Point firstPoint,
                                                         Point lastPoint)
        {
            if (FtDebug.DEBUG)
                debug.Verbose(
                    "CalendarProxy," + GetType().FullName + ".SetMultiClickAction" +
                    " firstPoint=" + firstPoint + " secondPoint=" + lastPoint
                );

            ArrayList args = null;
            //Select the item that we're clicking on.
            if (!isDrag && IsPointInObject(firstPoint))
            {
                if (FtDebug.DEBUG)
                    debug.Verbose("CalendarProxy, record as simple object based NClick");
                // Records the action under the nClick method name, with the argument list built
                // below.
                currentMethod = "nClick";
                args = GetActionArgs(firstPoint);

                AutomationElement e = AutomationElement.FromPoint(new System.Windows.Point(firstPoint.X, firstPoint.Y));
                if (e != null)
                {
                    // The offset is measured from the top-left corner of the element under the
                    // pointer, not from the calendar. The int casts drop any fractional part of
                    // the bounds.
                    args.Add(new Point(firstPoint.X - (int)e.Current.BoundingRectangle.Left, 
                        firstPoint.Y - (int)e.Current.BoundingRectangle.Top));
                }
                else
                {
                    // Falls back to a fixed offset of (1,1) when no element is found at the point.
                    args.Add(new Point(1, 1));
                }
                if (modifiers != 0)
                {
                    // Inserting at index 0 in this order leaves clicks first and modifiers second.
                    args.Insert(0, new MouseModifiers(modifiers));
                }
                args.Insert(0, clicks);
                return args;
            }
            //else the user is dragging, which we don't specifically support, so we revert to action
            //based playback.
            return base.SetMultiClickAction(action, clicks, modifiers, isDrag, firstPoint, lastPoint);
        }

        public override Boolean ShouldBeMapped()
        {
            return true;
        }

        /// <summary>
        /// Returns null, so the day and month buttons are reached only as subitems through
        /// FindSubItemElement.
        /// </summary>
        public override ProxyTestObject[] GetChildren()
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, getchildren, returning nothing.");
            return null;
        }

        public override Hashtable GetTestDataTypes()
        {
            return new HashtableEx { { TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION } };
        }

        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = null;
            // C# string == compares values, so any caller's string equal to the constant matches.
            if (testDataType == TESTDATA_SELECTED)
            {
                AutomationPattern cp = SelectionPattern.Pattern;
                // The as cast yields null when the helper returns something other than a
                // SelectionPattern.
                SelectionPattern cv = AutomationHelper.GetControlPattern(myTestObject, cp) as SelectionPattern;
                AutomationElement[] elements = cv.Current.GetSelection();

                //Get the object cells
                if (elements != null)
                {
                    string[] elemstrs = new string[elements.Length];
                    for (int i = 0; i < elements.Length; i++)
                    {
                        //The text may be stored in the help text
                        elemstrs[i] = elements[i].Current.HelpText;
                        // An empty or null help text falls back to the name, so each entry matches
                        // the text used for day-button subitems.
                        if (string.IsNullOrEmpty(elemstrs[i]))
                            elemstrs[i] = elements[i].Current.Name;
                    }
                    object[] contents = elemstrs;
                    // The list keeps the order in which the selection pattern returned the
                    // elements.
                    testData = new TestDataList(new TestDataElementList(contents));
                }

            }
            else
            {
                testData = base.GetTestData(testDataType);
            }
            return testData;

        }
        #region Subitem methods
        protected override System.Windows.Automation.AutomationElement FindSubItemElement(Subitem subitem)
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, findSubItemElement : " + subitem);

            // Only Location and Text subitems are supported, and any other subitem type throws
            // UnsupportedSubitemException.
            if (subitem is Location)
                return Findlocationitem((Location)subitem);
            else if (subitem is Text)
                return FindTextItem((Text)subitem);
            throw new UnsupportedSubitemException(subitem);
        }

        /// <summary>
        /// Day buttons are searched before month buttons, so text matching both resolves to a day
        /// button. The result is null when neither search matches.
        /// </summary>
        private AutomationElement FindTextItem(Text subitem)
        {
            AutomationElement buttonElement = null;
            subitem.GetText();
            buttonElement = FindCalendarDayButton(subitem);
            if (buttonElement == null)
            {
                buttonElement = findCalenderbutton(subitem);
            }
            return buttonElement;
        }

        private AutomationElement FindCalendarDayButton(Text testSubitem)
        {
            AutomationElement element = null;
            // Both the recorded text and each button's help text (its name when that is empty, as
            // recorded) go through GetDateString. Two strings for the same date in different
            // formats then compare equal after being rewritten to dateFormat.
            string tesitemText = GetDateString(testSubitem.GetText());
            string classNameString = "CalendarDayButton";

            // Only direct children are searched, and the first match in collection order is
            // returned.
            AutomationElementCollection backElements =
                myTestObject.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ClassNameProperty, classNameString));
            for (int i = 0; i < backElements.Count; i++)
            {
                string dayText = backElements[i].Current.HelpText;
                if (dayText.Equals(""))
                    dayText = backElements[i].Current.Name;
                if (tesitemText.Equals(GetDateString(dayText)))
                {
                    return backElements[i];
                }
            }

            // Still null here when no day button matched.
            return element;
        }

        /// <summary>
        /// DateTime.Parse uses the current culture's rules. Any exception, such as text that is not
        /// a date, is caught and the input is returned unchanged, so such text is compared as a raw
        /// string.
        /// </summary>
        private string GetDateString(string text)
        {
            if (FtDebug.DEBUG)
                debug.debug("CalendarProxy, GetDateString : " + text);

            try
            {
                DateTime dt = DateTime.Parse(text);
                string dateString = dt.ToString(dateFormat);
                if (FtDebug.DEBUG)
                    debug.debug("CalendarProxy, GetDateString, date string : " + dateString);
                return dateString;
            }
            catch (Exception e)
            {
                if (FtDebug.DEBUG)
                    debug.warning("CalendarProxy, GetDateString, exception for text : " + e.Message);
            }
            return text;
        }

        /// <summary>
        /// Matches recorded text against getItemText exactly, with no date rewriting, and returns
        /// the first match or null.
        /// </summary>
        private AutomationElement findCalenderbutton(Text textSubitem)
        {
            AutomationElement element = null;
            string tesitemText = textSubitem.GetText();
            string classNameString = "CalendarButton";

            AutomationElementCollection backElements =
                myTestObject.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ClassNameProperty, classNameString));
            for (int i = 0; i < backElements.Count; i++)
            {
                if (tesitemText.Equals(getItemText(backElements[i])))
                {
                    return backElements[i];
                }
            }

            return element;
        }


        /// <summary>
        /// Inverse of the Location mapping in GetSubitemAtPoint. An unrecognised location, or no
        /// child carrying the automation id, returns null.
        /// </summary>
        private AutomationElement Findlocationitem(Location subitem)
        {
            AutomationElement element = null;
            string itemLocationText = subitem.GetLocation();
            if (itemLocationText.Equals("SCROLL_LEFT"))
            {
                string autoID = "PreviousButton";
                element =
                    myTestObject.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.AutomationIdProperty, autoID));
            }
            else if (itemLocationText.Equals("SCROLL_RIGHT"))
            {
                string autoID = "NextButton";
                element =
                    myTestObject.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.AutomationIdProperty, autoID));
            }
            else if (itemLocationText.Equals("CAPTION"))
            {
                string autoID = "HeaderButton";
                element =
                    myTestObject.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.AutomationIdProperty, autoID));
            }
            return element;
        }
        #endregion

       
    }
}
