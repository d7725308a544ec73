/*
 * Wraps a UI Automation list item so that recorded actions and data are expressed relative to the
 * list or combo box holding it. GetItemContainer finds that holder, and GetParent and
 * GetTestObjectForMethodSpec both build on it. GetActionArgs names the item by the joined text of
 * its raw-view children, or failing that by its position among the parent list's items.
 * GetMethodSpecForPoint turns the base class's action arguments into a getScreenPoint call.
 * GetContentData supplies the child names used as the item's content.
 */
using Rational.Test.Ft.Domain;
using System;
using System.Collections;
using System.Drawing;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Vp;
using System.Windows.Automation;
using System.Collections.Generic;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.UIA
{
    /// <summary>
    /// Defines the implementation of Proxy for a list item.
    /// </summary>
    public class ListItemProxy : ContentControlProxy
    {
        public ListItemProxy(UIATestDomainImplementation domain, object theTestObject)
            : base(domain, theTestObject)
        {
            // The cast fixes the element type once, so the rest of the class can use
            // AutomationElement members directly; a non-AutomationElement argument throws
            // InvalidCastException here.
            myTestObject = (AutomationElement)theTestObject;
        }

        /// <summary>
        /// The selection container is preferred so the reported parent is the list or combo box;
        /// only when there is none does it fall back to UIAHelper.GetParent.
        /// </summary>
        public override ProxyTestObject GetParent()
        {
            ProxyTestObject result = null;
            AutomationElement parent = GetItemContainer();
            if(parent != null)
            {
                result = domain.GetProxy(parent);
            }
            else
            {
                parent = UIAHelper.GetParent(myTestObject);
                result = domain.GetProxy(parent);
            }
            return result;
        }

        /// <summary>
        /// Starts from the selection-item container. When that is a List that
        /// UIAHelper.CanFindThisFromParent rejects, the container is replaced by the item's
        /// control-view parent. That parent is read again after digTheElement runs on the
        /// grandparent, and the second reading is the one returned.
        /// </summary>
        private AutomationElement GetItemContainer()
        {
            AutomationElement parent = null;
            parent = UIAHelper.GetSelectionItemContainer(myTestObject);
            if (parent != null)
            {                
             if ((parent.Current.ControlType.Equals(ControlType.List) ) && !UIAHelper.CanFindThisFromParent(parent))
                {
                    if (Rational.Test.Ft.Util.FtDebug.DEBUG)
                    {
                        debug.warning("(UIA ERROR)Could not find the list from the parent");
                    }
                    parent = TreeWalker.ControlViewWalker.GetParent(myTestObject);
                    AutomationElement mainWindow = TreeWalker.ControlViewWalker.GetParent(parent);
                    digTheElement(mainWindow);
                    parent = TreeWalker.ControlViewWalker.GetParent(myTestObject);
                }
            }

            return parent;      
        }

        /// <summary>
        /// When the container's role is ComboBox or List, the method spec is recorded against that
        /// container rather than the item. Any other container, or no container, keeps this item as
        /// the target.
        /// </summary>
        protected override ProxyTestObject GetTestObjectForMethodSpec()
        {
            ProxyTestObject result = null;
            AutomationElement parent = GetItemContainer();            
            if (parent != null)
            {
                result = domain.GetProxy(parent);
                string role = result.GetRole();
                if (role.Equals("ComboBox") || role.Equals("List"))
                {
                    return result;
                }
                return this;
                
            }
            return this;
        }

        /// <summary>
        /// Builds the subitem that identifies this item in its list container: the combined text
        /// of its children when there is any, otherwise its index in the container.
        /// </summary>
        /// <param name="pt">
        /// </param>
        /// <returns>list item used to located the Point
        /// </returns>
        protected override ArrayList GetActionArgs(Point pt)
        {
            ArrayList myActionArgs = new ArrayList();
            string immChildText = string.Empty;
            immChildText = GetChildrenItemsText();
            Subitem subitemInfo;
            // Text is used whenever any child has a non-empty name; for example, children named
            // "Alice" and "42" give Text("Alice42").
            if (!immChildText.Equals(string.Empty))
            {
                subitemInfo = new Text(immChildText);
            }
            else
            {
                // The parent must be a ListProxy, otherwise the cast throws.
                ProxyTestObject parent = GetParent();
                AutomationElementCollection listitems = null;
                if (parent != null)
                {
                    listitems = ((ListProxy)parent).getChildListItems();
                }
                int listSize = listitems.Count;
                int counter = 0;
                // Counts the items before this element; if the item is third in the list, counter
                // ends at 2. If no item matches, counter equals listSize.
                for (int i = 0; i < listSize; i++)
                {
                    if (listitems[i].Equals(myTestObject))
                    {
                        break;
                    }
                    counter++;
                }
                subitemInfo = new Index(counter);
            }
            myActionArgs.Add(subitemInfo);
            return myActionArgs; 
        }

        /// <summary>
        /// This calls base.GetActionArgs, not this class's override, so the subitem from
        /// GetActionArgs is not used here. A non-null result is copied into an object array for a
        /// getScreenPoint proxy call; only a null result defers to the base method spec.
        /// </summary>
        public override MethodSpecification GetMethodSpecForPoint(Point pt)
        {
            ArrayList subitems = new ArrayList();
            subitems = base.GetActionArgs(pt);
            if (subitems != null)
            {
                object[] subitemsArray = new object[subitems.Count];
                for (int i = 0; i < subitems.Count; i++)
                {
                    subitemsArray[i] = subitems[i];
                }
                return MethodSpecification.ProxyMethod(this, "getScreenPoint", subitemsArray, GetScriptCommandFlags());
            }            
            return base.GetMethodSpecForPoint(pt);
        }

        /// <summary>
        /// Walks the raw view, which includes elements the control view hides, and keeps sibling
        /// order. An item with no children gives an empty list.
        /// </summary>
        protected ArrayList GetChildItems()
        {
            AutomationElement firstChild = TreeWalker.RawViewWalker.GetFirstChild(myTestObject);
            ArrayList items = new ArrayList();
            while (firstChild != null)
            {
                items.Add(firstChild);
                firstChild = TreeWalker.RawViewWalker.GetNextSibling(firstChild);
            }
            return items;
        }

        /// <summary>
        /// Returns the names of the child elements in the order they occur, or the item's own name when it has no children.
        /// </summary>
        /// <param name="textOnly"> only logged.
        /// </param>
        /// <returns>an array of strings containing the child names.
        /// </returns>
        protected override string[] GetContentData(bool textOnly)
        {
            debug.debug("GetContentData in Listitemproxy:" + textOnly.ToString());
            if (myTestObject == null)
            {
                return null;
            }
            // Either branch below adds exactly one first entry, so the loop only has to add the
            // remaining siblings.
            ArrayList arl = new ArrayList();
            AutomationElement firstChild = TreeWalker.RawViewWalker.GetFirstChild(myTestObject);
            if (firstChild != null)
            {
                arl.Add(firstChild.Current.Name);
            }
            else
            {

                arl.Add(myTestObject.Current.Name);
            }
            while (firstChild != null)
            {
                // The first child was already added, so each pass advances before adding.
                firstChild = TreeWalker.RawViewWalker.GetNextSibling(firstChild);
                if (firstChild != null)
                {

                    arl.Add(firstChild.Current.Name);
                }
            }

            string[] returnStrArray = null;
            if (arl.Count > 0)
            {
                returnStrArray = new string[arl.Count];
                arl.CopyTo(returnStrArray);
            }
            else
            {
                returnStrArray = new string[] { "" };
            }

            return returnStrArray;
        }

        /// <summary>
        /// Names are joined with no separator. The result is empty when there are no children or
        /// every child name is empty, which makes GetActionArgs fall back to an Index.
        /// </summary>
        protected string GetChildrenItemsText()
        {
            ArrayList subItems = GetChildItems();
            string result = string.Empty;
            int subsize = subItems.Count;
            for (int i = 0; i < subsize; i++)
            {
                result += ((AutomationElement)subItems[i]).Current.Name;
            }
            return result;
        }


    }
}
