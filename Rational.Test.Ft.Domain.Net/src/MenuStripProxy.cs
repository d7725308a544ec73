/*
 * Exposes a MenuStrip to the test domain as a "MenuBar" proxy whose verification-point data is the
 * menu hierarchy as a tree. GetTestData chooses between a plain tree and one that also carries
 * each item's properties. Both go through GetRootNodes, which asks the domain for a proxy of each
 * top-level item and hands it to GetNode. GetNode builds one menu node, links it to its parent,
 * and recurses over the item's children before attaching them. Unknown data types fall through to
 * the ToolStrip base proxy.
 */
namespace Rational.Test.Ft.Domain.Net
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    using Rational.Test.Ft;
    using Rational.Test.Ft.Vp;
    using Rational.Test.Ft.Vp.Impl;
    using Rational.Test.Ft.Sys;
    
    /// <summary>Proxy for MenuStrip</summary>
    [ThreadingModel(ThreadingModel.NETTHREADED)]
	public class MenuStripProxy : ToolStripProxy
    {
        // The type-specific test object reference.
        private MenuStrip myTestObject;

        protected const string TESTDATA_MENU = "menu";
        protected const String TESTDATA_MENU_DESCRIPTION = "net.whidbey.menustrip.datavp_menu";
        protected const string TESTDATA_PROPERTIES = "extendedMenu";
        protected const String TESTDATA_PROPERTIES_DESCRIPTION = "net.whidbey.menustrip.datavp_extendedMenu";
        
        public MenuStripProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
        {
            myTestObject = (MenuStrip)theTestObject;
        }

        public override String GetRole()
        {
            return "MenuBar";
        }
       
        /// <summary>
        /// Only the plain menu type is advertised here. The extendedMenu type is still answered by
        /// GetTestData when a caller asks for it by name.
        /// </summary>
        public override Hashtable GetTestDataTypes()
        {
            Hashtable result = new HashtableEx();
            result.Add(TESTDATA_MENU, TESTDATA_MENU_DESCRIPTION);
            return result;
        }
        
        /// <summary>
        /// Builds one tree node per top-level item; every item is cast to ToolStripItemProxy,
        /// so non-menu items such as separators or combo boxes are handled as well.
        /// </summary>
        protected virtual ITestDataTreeNodes GetRootNodes(bool includeProperties)
        {
            ITestDataTreeNode[] rootNodes;
			ITestDataTreeNode[] _rootNodes = new TestDataTreeNode[myTestObject.Items.Count];
			rootNodes = _rootNodes;
            for (int i = 0; i < myTestObject.Items.Count; i++)
            {
                // This cast throws if the domain returns a proxy that is not a ToolStripItemProxy.
                ToolStripItemProxy item = (ToolStripItemProxy)domain.GetProxy(myTestObject.Items[i], channel);
                rootNodes[i] = GetNode(item, null, includeProperties);
            }

            return new TestDataTreeNodes(rootNodes);
        }

        protected ITestDataTreeNode GetNode(ToolStripItemProxy item, ITestDataTreeNode parent, bool includeProperties)
        {
            TestDataMenu menuItem = new TestDataMenu(item.GetItemText());
         
            int mnemonic = item.GetMnemonic();
         
            // A mnemonic of 0 is left unset. Any other value is stored as its decimal string, so
            // 70 becomes "70".
            if (mnemonic != 0)
            {
                menuItem.SetMnemonic(mnemonic.ToString());
            }
         
            String accelerator = item.GetShortcutKey();
         
            // An empty shortcut string leaves the accelerator unset.
            if (accelerator.Length > 0)
            {
                menuItem.SetAccelerator(accelerator);
            }

            menuItem.SetRadioMenuItem(item.IsRadioCheck());

            menuItem.SetSelected(item.IsSelected());
         
            // Properties are wrapped in a MaskedPropertySet only for the extendedMenu tree, so the
            // plain menu tree carries none.
            if (includeProperties)
                menuItem.SetProperty("properties", new MaskedPropertySet(item.GetProperties(), false), false);
         
            ITestDataTreeNode node = new TestDataTreeNode(menuItem);
         
            // Root nodes keep no parent. A child receives its parent here, and that same node is
            // then passed down as the parent of its own children.
            if (parent != null) node.SetParent(parent);
            node.SetMasked(false);

            ArrayList childNodes = new ArrayList(20);
            // A null children array is treated the same as an empty one.
            ProxyTestObject[] theChildren = item.GetChildren();
            
            if (theChildren != null) {
                for (int index = 0; index < theChildren.Length; index++) {
                    // Recursion depth matches the menu's nesting depth, and each child proxy is
                    // cast just as the top-level items are.
                    childNodes.Add(GetNode((ToolStripItemProxy)theChildren[index], node, includeProperties));
                }
            }

            int NUM_CHILDREN = childNodes.Count;
            // Leaf items get no SetChildren call at all, rather than an empty array.
            if (NUM_CHILDREN > 0) {
                ITestDataTreeNode[] children;
				ITestDataTreeNode[] _children = new TestDataTreeNode[NUM_CHILDREN];
				
				children = _children;
                for (int i = 0; i < NUM_CHILDREN; i++)
                    children[i] = (ITestDataTreeNode)childNodes[i];
                
                node.SetChildren(children);
            }
            
            return node;
        }
        
        public override ITestData GetTestData(string testDataType)
        {
            ITestData result = null;
            
            switch (testDataType)
            {
                case TESTDATA_MENU:
                    // Both tree variants rebuild the whole hierarchy from the live control on each
                    // call.
                    result = new TestDataTree(GetRootNodes(false));
                    break;
                case TESTDATA_PROPERTIES:
                    result = new TestDataTree(GetRootNodes(true));
                    break;
                default:
                    // Any other ID, including null, gets ToolStripProxy's handling.
                    result = base.GetTestData(testDataType);
                    break;
            }
            
            return result;
        }
    }
}
