using System;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using System.Collections;
using Rational.Test.Ft.Script;
using System.Drawing;

namespace Rational.Test.Ft.Domain.Pdf
{
    /// <summary>
    /// Implementation of children for a treeitem.
    /// </summary>
    
    public class OutlineitemProxy : GenericProxy
	{
        /// <summary>
        /// The enclosing outline proxy is cached; it is filled lazily by SetMethodSpecification or
        /// GetPathFromTreeRoot.
        /// </summary>
        ProxyTestObject outlineProxy = null;

		// ===========================
        // CONSTRUCTORS / DESTRUCTOR
        // ===========================
        /// <summary>
        /// Treeitem constructor.
        /// </summary>
        /// <param name="domain">Domain</param>
        /// <param name="theTestObject">Testobject.</param>
        /// <param name="channel">IChannel</param>
        public OutlineitemProxy(PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject): base(domain, channel, theTestObject)
        {
        }

        public override Rectangle GetClippedScreenRectangle()
        {
            // The full rectangle is returned with no clipping applied.
            return GetScreenRectangle();
        }
        // Returns the supported test data to be verified on the treeitem.
        public override Hashtable GetTestDataTypes()
        {
            Hashtable hashtable = new HashtableEx();
            hashtable.Add(TESTDATA_TEXT, "string");
            return hashtable;
        }

        // Returns the test data.
        public override ITestData GetTestData(String testDataType)
        {
            ITestData testData = null;
            
            String name = theTestObject.Name;
            switch (testDataType)
            {
                case TESTDATA_TEXT:
                    // A null name is reported as a single space instead of null test data.
                    testData = name == null ? new Rational.Test.Ft.Vp.Impl.TestDataText(" ") :
                                new Rational.Test.Ft.Vp.Impl.TestDataText(name);
                    break;
            }
            return testData;
        }

        /// <summary>Returns the children of the tree item</summary>
        /// <returns>An array of <see cref="ProxyTestObject"/> representing children of the tree item, if a node following the current one in the 
        /// tree has a higher level number than the current node</returns>
        public override ProxyTestObject[] GetChildren()
        {
            // The outline's items form a flat list, with each item's level held in its text.
            // Children are the following entries at exactly one level deeper, taken until an entry
            // at this level or shallower appears. For example, with levels 0,1,2,1,0, the item at
            // index 0 has children at indexes 1 and 3. If the list ends before such an entry
            // appears, the children collected so far are returned, or null if there are none.
            ProxyTestObject[] siblings = GetAllSiblingChildren();
            if(siblings == null)
            {
                return null;
            }
            int level = GetLevel((IWinControl)GetObject());
            if(level == -1)
            {
                return null;
            }
            ArrayList childList = new ArrayList();
            // A flat index of -1 makes the scan start at the first entry.
            int flatClassIndex = GetFlatClassIndex();
            for(int i = flatClassIndex + 1; i < siblings.Length; i++)
            {   
                IWinControl sibling = (IWinControl) siblings[i].GetObject();
                int siblingLevel = GetLevel(sibling);
                if(siblingLevel == -1)
                {
                    // A single entry whose level is not numeric makes the whole result null.
                    return null;
                }
                if(level >= siblingLevel)
                {
                    if(childList.Count != 0)
                    {
                        return (ProxyTestObject[]) childList.ToArray(typeof(ProxyTestObject)); 
                    }
                    return null;
                }
                if(level == siblingLevel-1)
                {
                    childList.Add(siblings[i]);
                }
            }
            if(childList.Count != 0)
            {
                return (ProxyTestObject[]) childList.ToArray(typeof(ProxyTestObject));
            }
            return null;
        }

        /// <summary>
        /// The level is parsed from the control text. It is -1 for a null control or non-integer
        /// text, and callers treat -1 as "cannot tell".
        /// </summary>
        private int GetLevel(IWinControl control)
        {
            if(control == null)
            {
                return -1;
            }
            int value = -1;
            try
            {
                value = Int32.Parse(control.Text);
            }
            catch(Exception e)
            {
                debug.Error("Level value of the control with name " + control.Name + " should be integer" + e.Message);
            }
            return value;
        }
        /// <summary>Returns all children of the parent Outline node that falls under this tree.</summary>
        /// <returns>An array of <see cref="ProxyTestObject"/> pertaining to all the children of the Outline node</returns>
        private ProxyTestObject[] GetAllSiblingChildren()
        {
            ProxyTestObject parent = base.GetParent();
            if(parent is OutlineProxy)
            {
                return ((OutlineProxy)parent).GetAllChildren();
            }
            debug.Error("Parent should be of the type OutlineProxy");
            return null;
        }
        /// <summary>Returns the value of the named property. 
        /// Currently only the <c>.classIndex</c> property is supported.
        /// You can query it to get the index of the tree item in the parent node.
        /// If the value is less then 0, it is not in the siblings array
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        /// <returns>Value of the property</returns>
        public override object GetProperty(String propertyName)
        {
            if(propertyName.Equals(".classIndex"))
            {
                // A negative index is not returned here; the request falls through to the base
                // class.
                int index = GetClassIndex();
                if(index >= 0)
                {
                    return index;
                }
            }
            return base.GetProperty(propertyName);
        }

        /// <summary>Gets the class index of the tree in the parent node</summary>
        /// <returns>An integer pertaining to the index of the tree item in the parent node</returns>

        private int GetClassIndex()
        {
            // Controls are matched by hash code. If several children match, the last match wins.
            ProxyTestObject parent = GetParent();
            ProxyTestObject[] children = parent.GetChildren();
            if(children == null)
            {
                return -1;
            }
            IWinControl thisControl = (IWinControl) GetObject();
            int classIndex = -1;
            for(int i=0; i<children.Length; i++)
            {
                IWinControl testObject = (IWinControl)children[i].GetObject();
                if(thisControl.GetHashCode() == testObject.GetHashCode())
                {
                    classIndex = i;
                }
            }            
            return classIndex;
        }

        private int GetFlatClassIndex()
        {
            // The index is counted in the flat outline list, not among the item's tree siblings.
            ProxyTestObject[] siblings = GetAllSiblingChildren();
            if(siblings == null)
            {
                return -1;
            }
            IWinControl thisControl = (IWinControl) GetObject();
            int classIndex = -1;
            for(int i=0; i<siblings.Length; i++)
            {
                IWinControl testObject = (IWinControl) siblings[i].GetObject();
                if(thisControl.GetHashCode() == testObject.GetHashCode())
                {
                    classIndex = i;
                }
            }            
            return classIndex;
        }

	/// <summary>Returns the parent node in the tree</summary>
	/// <returns>An instance of <see cref="ProxyTestObject"/> representing the parent node, if it is found, null otherwise</returns>
        public override ProxyTestObject GetParent()
        {
            IWinControl current = ((IWinControl)GetObject());
            // Level "0" items sit directly under the outline, so the base parent applies.
            if(current.Text == "0")
            {
                return base.GetParent();
            }
            int flatClassIndex = GetFlatClassIndex();
            if(flatClassIndex == -1)
            {
                return base.GetParent();
            }
            ProxyTestObject[] siblings = GetAllSiblingChildren();
            int level = GetLevel(current);
            // Scans backwards for the nearest earlier entry exactly one level up. If none is
            // found, the base parent is used.
            for(int i=flatClassIndex-1; i>=0; i--)
            {
                IWinControl sibling = (IWinControl) siblings[i].GetObject();
                int siblingLevel = GetLevel(sibling);
                if(level == siblingLevel + 1)
                { 
                    return siblings[i];
                }
            }
            return base.GetParent();
        }


        protected override ArrayList GetActionArgs(Point point)
        {
            ArrayList args = new ArrayList();
            // The only action argument is the path from the root, so a recording identifies the
            // item by its names, not by a point.
            List outlineitemPath = GetPathFromTreeRoot(this);
            args.Add(outlineitemPath);
            return args;
        }

	/// <summary>
	/// Method to set the method specification of the node in the Functional Tester recorded script
	/// </summary>
	/// <param name="action">RecordedActionInfo instance</param>
	/// <param name="method">Method on which action is performed</param>
	/// <param name="args">Arguments values of the method</param>
	/// <param name="flags">RecordedActionInfo flags</param>
        protected override void SetMethodSpecification(IMouseActionInfo action, String method, ArrayList args, ScriptCommandFlags flags)
        {
            // Climbs through parents until a control of class ".Outline" is found, or until the
            // parents run out.
            if(outlineProxy == null)
            {
                ProxyTestObject parent = this;
                IWinControl current = (IWinControl) GetObject();
                while(!current.ClassName.Equals(".Outline") && parent != null) 
                {
                    parent = parent.GetParent();
                    if(parent != null)
                    {
                        current = (IWinControl) parent.GetObject();
                    }
                }
                outlineProxy = parent;
            }
            
            if(outlineProxy == null)
            {
                // With no outline ancestor, the action is recorded on the item itself with no
                // arguments.
                action.SetActionMethodSpecification(Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod(this, method, null));
                return;
            }
            action.SetActionMethodSpecification(Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod(outlineProxy, method, args.ToArray()));
        }

	/// <summary>Returns the path of the tree item to the root of the tree</summary>
	/// <returns>An instance of <see cref="List"/> representing the path of the tree item, if not, null</returns>
        /// <param name="proxy">The proxy object representing the node for which the tree item path is evaluated</param>
        private List GetPathFromTreeRoot(ProxyTestObject proxy)
        {
            List outlineitemList = new List();
            IWinControl current = (IWinControl)proxy.GetObject();
            ProxyTestObject parent = proxy;
            ArrayList children = new ArrayList();
            // Names are collected leaf-first, and only for ".Outlineitem" controls. The loop below
            // reverses them so the path reads root-first. The outline proxy is also cached as a
            // side effect.
            while(!current.ClassName.Equals(".Outline") && parent!=null)
            {
                if(current.ClassName.Equals(".Outlineitem"))
                {
                    children.Add(new Text(current.Name));
                }
                parent = parent.GetParent();
                if(parent != null)
                {
                    current = (IWinControl)parent.GetObject();
                }
            }
            outlineProxy = parent;
            for(int i=children.Count-1; i>=0;i--)
            {
                outlineitemList.Append((Subitem)children[i]);
            }
            return outlineitemList;
        }
    }
}
