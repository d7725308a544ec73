using System;
using System.Windows.Forms;
using System.Drawing;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net {
    /// <summary> 
    /// Proxy for the overflow drop-down of a ToolStrip.
    /// </summary> 
    [ThreadingModelAttribute(ThreadingModel.STAThread)]
    public class ToolStripOverflowProxy : ToolStripDropDownProxy {

        /// <summary>
        /// Constructs the ToolStripOverflowProxy object when proxy is created 
        /// and is required by the domain for registering with the Domain reference using object ids 
        /// like the driver id and proxy id.
        /// </summary>
        /// 
        /// <param name="domain">Domain reference</param>
        /// <param name="channel">Channel reference</param>
        /// <param name="theTestObject">Test object encapsulating the ToolStripOverflow control </param>
        public ToolStripOverflowProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) 
            : base(domain, channel, theTestObject) {
            // The cast fails at construction if the test object is not a ToolStripOverflow, so
            // later members may rely on the typed field.
            myTestObject = (ToolStripOverflow) theTestObject;
        }//constructor 
	
        private ToolStripOverflow myTestObject;

        /// <summary>  
        /// Clicks on the specified subitem with the given mouse modifiers.
        /// </summary> 
        /// <param name="modifiers"> The mouse modifiers </param>
        /// <param name="subitem"> The subitem to click on. </param>
        /// <param name="needComeback"> Whether a comeback is sent to the script </param>
        public virtual void Click(MouseModifiers modifiers, Subitem subitem, bool needComeback) 
        {
            // The control is prepared before lookup so the item positions reflect its current
            // state.
            GetObjectReadyForAction();
            SubitemInfo info = FindSubitem(subitem);
            if (info == null) {
                throw new SubitemNotFoundException(subitem);
            }//if 
            ToolStripSubItemInfo subItemInfo = (ToolStripSubItemInfo) info;
            // The path lookup may already have clicked the item through the parent strip's proxy,
            // so clicking again here would trigger it twice.
            if(subItemInfo.SubItemHandled)
                return;


            Rectangle r = GetClippedSubitemRect(info);

            // A zero-width or zero-height rectangle means the item has no visible area to click,
            // which also covers separators and a path that stopped early on an unfound segment.
            if (r.Width == 0 || r.Height == 0) 
            {
                throw new UnableToPerformActionException("No point found for subobject");
            }
            Point p = FindSubitemPoint(info, r);
            BaseChannelScreen.NClick(1, modifiers, p, needComeback);
            return;
        }//Click(modifiers,subitem)

        /// <summary>
        /// Return subitem information.
        /// </summary>
        /// <param name="subitem"> subitem  script object </param>
        /// <returns> Subitem information holding the item and its rectangle </returns>
        protected override SubitemInfo FindSubitem(Subitem subitem) 
        {
            if (FtDebug.DEBUG) {
                debug.Debug(String.Format("Entered {1}.GetSubItemRect with item={0}", 
                    subitem, GetObjectName()));
                PrintObjectItems(myTestObject);
            }//if 
            Rectangle subitemRect = Rectangle.Empty;
            ToolStripItem toolStripItem = null;
            ToolStripSubItemInfo subItemInfo = new ToolStripSubItemInfo();
            if (subitem is List) 
            {
                List listitem = (List) subitem;
                int subitemCount = listitem.GetSubitemCount();
                if (subitemCount > 0) {
                    Subitem[] subitems = listitem.GetSubitems();
                    ToolStripItem item = null;
                    // Path segments are resolved against the strip that owns the overflow button,
                    // not the overflow drop-down itself, because overflowed items still belong to
                    // that strip's item collection.
                    ToolStrip parentToolStrip = myTestObject.OwnerItem.GetCurrentParent();
                    for (int i = 0; i < subitemCount; i++) {
                        Subitem itemi = subitems[i];      
                        item = FindToolStripItem(itemi, parentToolStrip);
                        // An unmatched segment ends the walk, leaving the rectangle empty so the
                        // click fails with "No point found".
                        if (item == null) {
                            break;
                        }//if 
                        if (FtDebug.DEBUG) {
                            debug.Debug(String.Format("item={0} , visible ={1}", itemi, item.Visible));
                        }//if 
                        Rectangle itemRect = GetItemRect(item, parentToolStrip);
                        if (FtDebug.DEBUG) {
                            debug.Debug(String.Format("item={0} , visible ={1}", itemi, item.Visible));
                        }//if 
                        // For the last path segment the click is delegated to the proxy of the
                        // item's actual parent strip, and SubItemHandled is set so the caller does
                        // not click a second time.
                        if (i == subitemCount - 1) {
                            //last item -the subitem we are looking for ..
                            parentToolStrip = item.GetCurrentParent();
                            ToolStripProxy parentToolStripProxy =
                                (ToolStripProxy) domain.GetProxy(parentToolStrip, channel);
                            if (FtDebug.DEBUG) 
                            {
                                debug.Debug(String.Format(
                                    "Click called at {0} for subitem <{1}> ", 
                                    GetObjectName(parentToolStrip),itemi));
                            }//if 
                            parentToolStripProxy.Click(itemi);                            
                            if (FtDebug.DEBUG) 
                            {
                                debug.Debug(String.Format(
                                    "Rect returned for<{0}> with itemRect={1} ", 
                                    item.Text, 
                                    itemRect));
                            }
                            subitemRect = itemRect;
                            toolStripItem = item;							
                            subItemInfo.SubItemHandled = true;
                            break;
                        }//if                         
                        else 
                        {
                            // A closed intermediate drop-down means the next segment cannot be
                            // reached from this call; the channel switch hands the item's screen
                            // rectangle to a runnable so the path can be retried once it is open.
                            if (item is ToolStripDropDownItem 
                                && !((ToolStripDropDownItem)item).DropDown.Visible) 
                            {                               
                                // Bounds are relative to the item's current parent, so they must
                                // be converted through that parent to get screen coordinates.
                                Rectangle r = item.GetCurrentParent().RectangleToScreen(item.Bounds);
                                if (FtDebug.DEBUG) 
                                {
                                    debug.Debug(String.Format(
                                        "throw subitem not found exception for subitem={0},toolstripItem={1} and screenRect ={2}", 
                                        subitem, GetObjectName(item), r));
                                }
                                throw new ChannelSwitchException
                                    (new ToolStripProxy.SubItemNotFoundRunnable(subitem, r ));
                            }
                            // Only a real drop-down item changes the search parent; the overflow
                            // button is skipped because its items are still found through the
                            // owning strip.
                            if (item is ToolStripDropDownItem && !(item is ToolStripOverflowButton)) {
                                parentToolStrip = ((ToolStripDropDownItem) item).DropDown;
                            }//if 
                        }//if-else 
                    }//for 
                }//if 

            }//if 
            else if (subitem is Rational.Test.Ft.Script.Button) {
                Rational.Test.Ft.Script.Button button = (Rational.Test.Ft.Script.Button)subitem;
                // A Button subitem is expected to wrap a Text subitem; the cast fails for any
                // other kind.
                Text text = (Text) button.GetSubitem();
                String itemName = text.GetText();
                toolStripItem = FindToolStripItem(text, myTestObject.OwnerItem.GetCurrentParent());
				subitemRect = GetItemRect(toolStripItem, myTestObject);
            }//if  
            else if (subitem is Text) {
                toolStripItem = FindToolStripItem(subitem, myTestObject.OwnerItem.GetCurrentParent());
				subitemRect = GetItemRect(toolStripItem, myTestObject);
            }//if 
            else if (subitem is Separator) {
                // separators yield an empty rectangle
            }//if 
            else if (subitem is Index) {
                Index index = (Index) subitem;
                int indexnum = index.GetIndex();
                // Index -1 selects the overflow button itself; its accessibility bounds are in
                // screen coordinates and are converted to the drop-down's client coordinates.
                if (indexnum == -1) {
                    toolStripItem = myTestObject.OverflowButton;
                    subitemRect = myTestObject.RectangleToClient(toolStripItem.GetCurrentParent().RectangleToScreen(toolStripItem.Bounds));
                }//if 
                else {
                    // The range check and the item both use the owning strip's collection; an
                    // index outside the count raises InvalidSubitemException.
                    if (myTestObject.OwnerItem.GetCurrentParent().Items.Count > indexnum) {
                        toolStripItem = myTestObject.OwnerItem.GetCurrentParent().Items[indexnum];
                        subitemRect = GetItemRect(toolStripItem, myTestObject);
                    }//if 
                    else {
                        throw new InvalidSubitemException(subitem.ToString());
                    }//if-else 
                }//if-else 
            }//if 
            else {
                // Subitem kinds not handled here fall back to the base drop-down lookup, and no
                // item is attached to the returned info.
                subitemRect = base.GetSubitemRect(subitem);
            }//if-else 
            subItemInfo.SetNetControl(toolStripItem);
            subItemInfo.SetSubitemRect(subitemRect);
            return subItemInfo;
        }//FindSubitem(subitem)

    }//ToolStripOverflowProxy
}
