/*
 * Translates mouse actions on a UI Automation scrollbar into named subitem locations for
 * recording, and turns those names back into child elements for playback. For recording, the
 * element under a point is named first by its automation id and, failing that, by where it sits
 * among its siblings relative to the thumb. For playback, FindSubItemElement relies on
 * GetScrollBarButtons to find exactly five children in a fixed order. Before a mouse press whose
 * first click argument is the thumb, SetRectCache copies the bounding rectangles of those five
 * parts into fields. SetDrag then reads those cached rectangles to name where a drag started and
 * ended.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Automation;
using System.Collections;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.UIA
{
    /// <summary>
    /// Proxy for a scrollbar element whose line buttons, page regions and thumb are addressed as
    /// Location subitems rather than as child test objects.
    /// </summary>
    public class ScrollBarProxy : ControlWithSubobjectsProxy
    {
        public ScrollBarProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
        {
        }
        
        
        /// <summary>
        /// Role name reported for every scrollbar this proxy wraps.
        /// </summary>
        public override string GetRole() {
            return "ScrollBar";
        }

        /// <summary>
        /// Returns null, not an empty array, so no child proxies are built for the scrollbar parts;
        /// they are reached only through subitems.
        /// </summary>
        public override ProxyTestObject[] GetChildren() {
            if (FtDebug.DEBUG) {
                debug.debug("Scrollbar, GetChildren, returning nothing.");
            }

            return null;

        } // GetChildren


        /// <summary>
        /// Hands the action to the base class only when the scrollbar can be found again among its
        /// parent's control-view children by matching control type, orientation, automation id and
        /// class name. Otherwise the action gets an Ignore specification, so nothing is recorded
        /// for it.
        /// </summary>
        protected override void SetMethodSpecification(IMouseActionInfo action, string method,
                                                       ArrayList args, ScriptCommandFlags flags) {
            
            // The scrollbar is itself one of the parent's children, so the search normally finds
            // it. It fails when no child with these four property values can be reached from the
            // parent in the control view.
            if (TreeWalker.ControlViewWalker.GetParent(myTestObject).FindFirst(
                TreeScope.Children, 
                  new AndCondition(new PropertyCondition(AutomationElement.ControlTypeProperty,
                                                                      myTestObject.Current.ControlType),
                                   new PropertyCondition(AutomationElement.OrientationProperty,
                                                                      myTestObject.Current.Orientation),
                                   new PropertyCondition(AutomationElement.AutomationIdProperty,
                                                                      myTestObject.Current.AutomationId),
                                   new PropertyCondition(AutomationElement.ClassNameProperty,
                                                                      myTestObject.Current.ClassName))) != null)
            {
                base.SetMethodSpecification(action, method, args,flags);
            } else {
                if (FtDebug.DEBUG) {
                    debug.warning("ScrollBarProxy, SetMethodSpecification, wi7809");
                }

                // The message text comes from the resource key given to Message.Fmt.
                action.SetActionMethodSpecification(MethodSpecification.Ignore(Message.Fmt(
                    "html.document.ignore_scrollbar")));
            
            }

        } // SetMethodSpecification


        /// <summary>
        /// Hit-tests the screen point and returns a list holding at most one Subitem, the scrollbar
        /// part under the point. The list is empty when that part cannot be named.
        /// </summary>
        protected override ArrayList GetActionArgs(Point point) {
            ArrayList ret = new ArrayList();
            // FromPoint takes a WPF point with double coordinates, so the integer System.Drawing
            // point is converted field by field.
            AutomationElement subitemElementAtPoint = AutomationElement.FromPoint(new System.Windows.Point(point.X, point.Y));
            if (FtDebug.DEBUG) {
                debug.Debug("ScrollBarProxy, GetActionArgs, subitemElementAtPoint : " + subitemElementAtPoint.Current.ControlType.ProgrammaticName);
            }

            Subitem location = GetScrollbarLocation(subitemElementAtPoint);
            
            if (location != null) {
                ret.Add(location);
            }

            return ret;

        } // GetActionArgs



        /// <summary>
        /// Tries the automation id first and falls back to sibling position, so parts without the
        /// usual ids can still be named. Returns null for a null element or when both strategies
        /// fail.
        /// </summary>
        private Subitem GetScrollbarLocation(AutomationElement element) {
            if (element == null) {
                return null;
            }

            string id = element.Current.AutomationId;

            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, GetScrollbarLocation : " + id + " : "
                            + element.Current.ControlType.ProgrammaticName);
            }
            
            Subitem location = GetLocationFromAutomationID(id);

            if (location == null) {
                // try to figure out the location using the hierarchy.
                if (FtDebug.DEBUG) {
                    debug.debug("ScrollBarProxy, GetScrollbarLocation, could not find location from the automation id.");
                }
                location = GetLocationFromHierarchy(element);
            }
            
            return location;

        } // GetScrollbarLocation


        /// <summary>
        /// Fixed table from automation ids to location names. "Small" ids are the arrow buttons
        /// (…BUTTON names) and "Large" ids are the page regions beside the thumb. For example,
        /// "HorizontalLargeIncrease" maps to SCROLL_RIGHT. Both thumb ids map to THUMB. Any other
        /// id, including null, gives null.
        /// </summary>
        private Subitem GetLocationFromAutomationID(String automationId) {
            if ("VerticalSmallDecrease".Equals(automationId)) {
                return new Location("SCROLL_UPBUTTON");
            }

            if ("VerticalLargeDecrease".Equals(automationId)) {
                return new Location("SCROLL_UP");
            }

            if ("VerticalLargeIncrease".Equals(automationId)) {
                return new Location("SCROLL_DOWN");
            }

            if ("VerticalSmallIncrease".Equals(automationId)) {
                return new Location("SCROLL_DOWNBUTTON");
            }

            if ("HorizontalSmallDecrease".Equals(automationId)) {
                return new Location("SCROLL_LEFTBUTTON");
            }

            if ("HorizontalLargeDecrease".Equals(automationId)) {
                return new Location("SCROLL_LEFT");
            }
            
            if ("HorizontalLargeIncrease".Equals(automationId)) {
                return new Location("SCROLL_RIGHT");
            }
            
            if ("HorizontalSmallIncrease".Equals(automationId)) {
                return new Location("SCROLL_RIGHTBUTTON");
            }

            if ("VerticalThumb".Equals(automationId) ||
                "HorizontalThumb".Equals(automationId)) {
                return new Location("THUMB");
            }

            return null;

        } // GetLocationFromAutomationID



        /// <summary>
        /// Names a part from its position in the control view: first child is the decrease button,
        /// last child is the increase button, the child just before the thumb is the large decrease
        /// region, and the child just after it is the large increase region. For a vertical bar
        /// ordered [up button, page up, thumb, page down, down button], the page-down element has
        /// the thumb as its previous sibling and yields SCROLL_DOWN.
        /// </summary>
        private Subitem GetLocationFromHierarchy(AutomationElement element) {
            // Orientation is taken from the scrollbar this proxy wraps, not from the hit element,
            // which may not report one.
            OrientationType orientation = myTestObject.Current.Orientation;

            if (element == null) {
                return null;
            }

            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, GetLocationFromHierarchy : " + element.Current.ControlType.ProgrammaticName + ", " + orientation);
            }


            // A thumb is named directly, before any sibling lookups.
            if (ControlType.Thumb.Equals(element.Current.ControlType)) {
                return new Location("THUMB");
            }

            
            AutomationElement previousSibling = TreeWalker.ControlViewWalker.GetPreviousSibling(element);
            AutomationElement nextSibling = TreeWalker.ControlViewWalker.GetNextSibling(element);

            if (orientation == OrientationType.Horizontal) {
                
                // The end checks run before the thumb-adjacency checks. An element with no
                // siblings at all is therefore named the increase button, because the next-sibling
                // test comes first.
                if (nextSibling == null) {
                    return new Location("SCROLL_RIGHTBUTTON");
                }

                if (previousSibling == null) {
                    return new Location("SCROLL_LEFTBUTTON");
                }

                if (ControlType.Thumb.Equals(nextSibling.Current.ControlType)) {
                    return new Location("SCROLL_LEFT");
                }
     
                if (ControlType.Thumb.Equals(previousSibling.Current.ControlType)) {
                    return new Location("SCROLL_RIGHT");

                }
                
            } else if (orientation == OrientationType.Vertical) {
                if (nextSibling == null) {
                    return new Location("SCROLL_DOWNBUTTON");
                }
            
                if (previousSibling == null) {
                    return new Location("SCROLL_UPBUTTON");
                }
            
                if (ControlType.Thumb.Equals(nextSibling.Current.ControlType)) {
                    return new Location("SCROLL_UP");
                }
            
                if (ControlType.Thumb.Equals(previousSibling.Current.ControlType)) {
                    return new Location("SCROLL_DOWN");
                }
            
            }

            // Reached when orientation is neither horizontal nor vertical, or when the element is
            // neither at an end nor next to the thumb.
            return null;

        } // GetLocationFromHierarchy


        /// <summary>
        /// Walks the scrollbar's first CHILD_COUNT control-view children into slots indexed by the
        /// POS_ constants and requires the child in slot POS_THUMB to be a thumb. Any further
        /// children are ignored.
        /// </summary>
        private AutomationElement[] GetScrollBarButtons() {
            AutomationElement[] retbuts = new AutomationElement[CHILD_COUNT];
            AutomationElement button = TreeWalker.ControlViewWalker.GetFirstChild(myTestObject);
            for (int i = 0; i < CHILD_COUNT; i++) {
                if (button == null) {
                    break;
                }

                if (i == POS_THUMB) {
                    if (!ControlType.Thumb.Equals(button.Current.ControlType)) {
                        if (FtDebug.DEBUG) {
                            debug.warning("ScrollBarProxy, GetScrollBarButtons, invalid thumb location : " + button.Current.ControlType.ProgrammaticName);
                        }
                        // Stopping here leaves the last slot null, so the check below rejects the
                        // whole array.
                        break;
                    }
                }
                
                retbuts[i] = button;
                button = TreeWalker.ControlViewWalker.GetNextSibling(button);
            }

            // A null last slot means fewer than five children were collected or the thumb check
            // failed. For example, a scrollbar with three children fills slots 0–2 only and
            // returns null.
            if (retbuts[CHILD_COUNT - 1] == null) {
                if (FtDebug.DEBUG) {
                    debug.warning("ScrollBarProxy, GetScrollBarButtons, doesnt look like a regular scroll");
                }
                return null;
            }
            

            return retbuts;

        } // GetScrollbarButtons


        
        /// <summary>
        /// Maps a Location name to one of the five collected children. Horizontal and vertical
        /// names share slots because both orders put the decrease side first.
        /// </summary>
        protected override AutomationElement FindSubItemElement(Subitem subitem) {
            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, findSubItemElement : " + subitem);
            }
            
            if (subitem is Location) {
                Location loc = (Location) subitem;
                
                    // get the scrollbar buttons and thumb for this scrollbar.
                AutomationElement[] buttons = GetScrollBarButtons();
                if (buttons != null) {
                    if ("SCROLL_LEFTBUTTON".Equals(loc.GetLocation()) || 
                        "SCROLL_UPBUTTON".Equals(loc.GetLocation())) {
                        return buttons[POS_DECREASE];
                    } else if ("SCROLL_LEFT".Equals(loc.GetLocation()) || 
                               "SCROLL_UP".Equals(loc.GetLocation())) {
                        return buttons[POS_LARGEDECREASE];
                    } else if ("THUMB".Equals(loc.GetLocation())) {
                        return buttons[POS_THUMB];
                    } else if ("SCROLL_RIGHT".Equals(loc.GetLocation()) || 
                               "SCROLL_DOWN".Equals(loc.GetLocation())) {
                        return buttons[POS_LARGEINCREASE];
                    } else if ("SCROLL_RIGHTBUTTON".Equals(loc.GetLocation()) || 
                               "SCROLL_DOWNBUTTON".Equals(loc.GetLocation())) {
                        return buttons[POS_INCREASE];
                    }
                }
            }

            
            // Reached for any subitem that is not a Location, for an unrecognised location name,
            // or when the children do not have the expected five-part layout.
            throw new UnsupportedSubitemException(subitem);

        } // FindSubItemElement

        /// <summary>
        /// The base handling runs first, then the rectangles are cached. SetDrag later depends on
        /// this cache.
        /// </summary>
        protected override void ProcessPreDownMouseEvent(IMouseActionInfo action) {

            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, ProcessPreDownMouseEvent.");
            }

            base.ProcessPreDownMouseEvent(action);
            SetRectCache();

        } // ProcessPreDownMouseEvent


        /// <summary>
        /// Snapshots all five part rectangles, but only when the first click argument is the THUMB
        /// location and the five-part layout is found. In any other case the fields keep whatever
        /// an earlier call stored.
        /// </summary>
        protected void   SetRectCache() {
            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, SetRecordCache.");
            }

            if (clickArgs != null &&
                clickArgs.Count > 0) {
                if (FtDebug.DEBUG) {
                    debug.debug("ScrollBarProxy, SetRecordCache, clickargs set.");
                }

                Subitem clickarg = (Subitem) (clickArgs[0]);
                AutomationElement []buttons = GetScrollBarButtons();

                if (clickarg is Location && "THUMB" == ((Location) clickarg).GetLocation()
                    && buttons != null) {
                    /*
                     * we may not have behaviorial information for everything so just cache
                     * all the rectangles
                     */

                    largeIncRect = buttons[POS_LARGEINCREASE].Current.BoundingRectangle;
                    largeDecRect = buttons[POS_LARGEDECREASE].Current.BoundingRectangle;
                    smallIncRect = buttons[POS_INCREASE].Current.BoundingRectangle;
                    smallDecRect = buttons[POS_DECREASE].Current.BoundingRectangle;
                    thumbRect = buttons[POS_THUMB].Current.BoundingRectangle;

                    if (FtDebug.DEBUG) {
                        debug.debug("ScrollBarProxy, SetRecordCache, rects set : li=" + largeIncRect
                                    + ", ld=" + largeDecRect
                                    + ", si=" + smallIncRect
                                    + ", sd=" + smallDecRect
                                    + ", t=" + thumbRect);
                    }
                   
                }
            }  
                
        } // SetRecordCache


        /// <summary>
        /// Returns the cached rectangle for a location name. Horizontal and vertical names share a
        /// rectangle the same way they share child slots. Unknown names give Rect.Empty.
        /// </summary>
        private Rect GetPreDownRectFromLocation(Location location) {
            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, GetRectFromLocation : " + location);
            }

            string locstring = location.GetLocation();

            if ("THUMB" == locstring) {
                return thumbRect;
            } else if ("SCROLL_UPBUTTON" == locstring ||
                       "SCROLL_LEFTBUTTON" == locstring) {
                return smallDecRect;
            } else if ("SCROLL_UP" == locstring ||
                       "SCROLL_LEFT" == locstring) {
                return largeDecRect;
            } else if ("SCROLL_DOWNBUTTON" == locstring ||
                       "SCROLL_RIGHTBUTTON" == locstring) {
                return smallIncRect;
            } else if ("SCROLL_DOWN" == locstring ||
                       "SCROLL_RIGHT" == locstring) {
                return largeIncRect;
            }

            return Rect.Empty;

        } // GetRectFromLocation


        /// <summary>
        /// Classifies a point by testing it against the cached rectangles, not the live elements.
        /// The result reflects the layout captured before the press, even if the thumb has moved
        /// since.
        /// </summary>
        private Location GetPreDownScrollbarLocation(Point pt) {

            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, GetPredownScrollbarLocation : " + pt);
            }

            // The thumb is tested before the other parts, so a point inside both the thumb and a
            // neighbouring rectangle is named THUMB.
            Rect rect = thumbRect;
            if (rect.Contains(pt.X, pt.Y)) {
                return new Location("THUMB");
            }

            // Orientation only chooses which names to return; the rectangles tested are the same
            // for both.
            OrientationType orie = myTestObject.Current.Orientation;
            if (OrientationType.Horizontal == orie) {
                rect = largeDecRect;
                if (rect.Contains(pt.X, pt.Y)) {
                    return new Location("SCROLL_LEFT");
                }

                rect = smallDecRect;
                if (rect.Contains(pt.X, pt.Y)) {
                    return new Location("SCROLL_LEFTBUTTON");
                }

                rect = largeIncRect;
                if (rect.Contains(pt.X, pt.Y)) {
                    return new Location("SCROLL_RIGHT");
                }

                rect = smallIncRect;
                if (rect.Contains(pt.X, pt.Y)) {
                    return new Location("SCROLL_RIGHTBUTTON");
                }
            } else if (OrientationType.Vertical == orie) {
                rect = largeDecRect;
                if (rect.Contains(pt.X, pt.Y)) {
                    return new Location("SCROLL_UP");
                }

                rect = smallDecRect;
                if (rect.Contains(pt.X, pt.Y)) {
                    return new Location("SCROLL_UPBUTTON");
                }

                rect = largeIncRect;
                if (rect.Contains(pt.X, pt.Y)) {
                    return new Location("SCROLL_DOWN");
                }

                rect = smallIncRect;
                if (rect.Contains(pt.X, pt.Y)) {
                    return new Location("SCROLL_DOWNBUTTON");
                }
            }

            // Null when the point lies in none of the cached rectangles or the orientation is
            // neither horizontal nor vertical.
            return null;

        } // GetPredownScrollbarLocation


        /// <summary>
        /// Records a thumb drag as four arguments [start location, start point, end location, end
        /// point] when the drag begins on the cached thumb rectangle and ends inside any cached
        /// part. Any other drag is handed to the base class.
        /// </summary>
        protected override ArrayList SetDrag(IMouseActionInfo action, int modifiers, Point firstPoint, 
                                             Point nthPoint) {
            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, SetDrag : firstPoint=" + firstPoint + " secondPoint=" + nthPoint);
            }
  
            Location firstLoc = GetPreDownScrollbarLocation(firstPoint);
            Location lastLoc = GetPreDownScrollbarLocation(nthPoint);

            if (FtDebug.DEBUG) {
                debug.debug("ScrollBarProxy, Thumb drag : firstLoc=" + firstLoc
                            + " lastLoc=" + lastLoc);
            }

            if (firstLoc != null && lastLoc != null &&
                "THUMB" == firstLoc.GetLocation()) {

                ArrayList args = new ArrayList();
                // Sets the method name to "drag" for this action.
                currentMethod = "drag";
                // we're trying to drag the thumb
                args.Add(firstLoc);
                // Each point is passed to GetPointAtRect together with the rectangle of the
                // location it was classified into.
                Point pt1 = GetPointAtRect(thumbRect, firstPoint);
                args.Add(pt1);
                args.Add(lastLoc);
                Rect lastrect = GetPreDownRectFromLocation(lastLoc);
                Point pt2 = GetPointAtRect(lastrect, nthPoint);
                args.Add(pt2);
                
                if (FtDebug.DEBUG) {
                    debug.debug("ScrollBarProxy, Thumb drag set : pt1=" + pt1
                                + " pt2=" + pt2);
                }
                
                return args;
            } else {
                // Covers drags that start off the thumb or leave the cached rectangles at either
                // end.
                return base.SetDrag(action, modifiers, firstPoint, nthPoint);
            }


        } // SetDrag
        
        
        
        /// <summary>
        /// Slot indices in GetScrollBarButtons, matching control-view child order: decrease button,
        /// large decrease region, thumb, large increase region, increase button.
        /// </summary>
        static int POS_DECREASE = 0;
        static int POS_LARGEDECREASE = 1;
        static int POS_THUMB = 2;
        static int POS_LARGEINCREASE = 3;
        static int POS_INCREASE = 4;
        /// <summary>
        /// Number of children a scrollbar must have for FindSubItemElement and SetRectCache to
        /// work.
        /// </summary>
        static int CHILD_COUNT = 5;

        /// <summary>
        /// Bounding rectangles from UI Automation, in screen coordinates, written only by
        /// SetRectCache. They hold default Rect values until its first thumb press.
        /// </summary>
        private Rect smallIncRect;
        private Rect smallDecRect;
        private Rect largeIncRect;
        private Rect largeDecRect;
        private Rect thumbRect;
    }
}
