/*
 * Exposes a Siebel menu to test scripts as a proxy object. Menu paths arrive as lists of Text
 * steps or as dash-separated strings. They are joined into a backslash-separated path string,
 * checked against the wrapper's ODS with IsExists submissions, and then forwarded as Select or
 * IsEnabled calls. GetTestData builds a verification tree from the strings returned by GetData,
 * splitting each one on backslashes and dashes. Remote calls need theTestObject to be a
 * SiebelWrapperObject; when it is not, methods log and return null, false or nothing.
 */
namespace Rational.Test.Ft.Domain.Siebel
{
	using System;
	using Rational.Test.Ft.Sys;
	using Rational.Test.Ft.Vp.Impl;
	using Rational.Test.Ft.Util;
	using Rational.Test.Ft.Script;
	using System.Collections;

    using Rational.Test.Ft.Vp;

    using System.Drawing;


	public class SiebMenuProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Key under which the menu hierarchy is offered as test data; it is the only type
		/// GetTestDataTypes lists.
		/// </summary>
		protected const string TESTDATA_MENU = "menu";
		protected readonly string TESTDATA_MENU_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("siebel.menu.datavp_menuhierarcy");

		public SiebMenuProxy(SiebelTestDomainImplementation domain, IChannel channel, Object theObject)
			: base(domain, channel, theObject) 
		{
            Log("SiebMenuProxy created:" + GetObjectClassName());
		}

        public override string GetTestObjectClassName()
        {
            return SIEBMENUOBJECT_CLASSNAME;
        }

        public override string GetRole()
        {
            return "Menu";
        }

		public override bool IsEnabled()
		{
			return true;
		}

		public override bool IsShowing()
		{
			return true;
		}

        public override Hashtable GetTestDataTypes()
		{
			return new HashtableEx { 
				{ TESTDATA_MENU, TESTDATA_MENU_DESCRIPTION }
			};
		}

		/// <summary>
		/// Returns null when there is no wrapper. The rows of the GetDataMethods table are only
		/// counted: each pass submits the same GetData call and rebuilds the tree from scratch, so
		/// the last pass decides the result and an empty table yields null.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			Log("GetTestData - " + testDataType);
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				return null;
			}
			string ODS = wrapperObject.ODS;
			ITestData constitutingData = null;
			string[,] dataMethods = GetDataMethods();
			for (int j = 0, upper = dataMethods.GetUpperBound(0); j <= upper; j++)
			{
				object objData = null;
				string ex = null;
                TestDataTreeNode root = new TestDataTreeNode(null);

				// A zero return code, an empty or null error string and non-null data are all
				// required before nodes are added; otherwise root stays childless.
				if (SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ODS, "GetData",	null, out objData, out ex) == 0)
				{
					if (ex == string.Empty || ex == null)
					{
						if (objData != null)
						{
							object[,] objDataArray = objData as object[,];
							// Every cell of the two-dimensional result is treated as one path
							// string, so paths from all rows and columns merge into one hierarchy
							// with shared prefixes.
							for (int i = objDataArray.GetLowerBound(0); i <= objDataArray.GetUpperBound(0); i++)
							{
								for (int k = objDataArray.GetLowerBound(1); k <= objDataArray.GetUpperBound(1); k++)
								{
									AddNodesToTree(root, objDataArray[i, k] as string);
								}
							}							
						}
					}
				}
				// When root has no children array, an empty TestDataText is returned instead of a
				// tree.
				if (root.GetChildren() != null)
				{
                    TestDataTreeNode[] treeNodes = root.GetChildren() as TestDataTreeNode[];
					constitutingData = new TestDataTree(new TestDataTreeNodes(treeNodes));
				}
				else
				{
					constitutingData = new TestDataText("");
				}
			}
			return constitutingData;
		}

        /// <summary>
        /// Walks down from root along the first level entries of nodesString. It reuses a child
        /// whose node text equals the step and creates one where none matches, so inserting the
        /// same path twice adds nothing. For steps [File, Open] at level 2, a root holding only
        /// File gains Open under the existing File node.
        /// </summary>
        private void AddNodeToTree(TestDataTreeNode root, System.Array nodesString, int level)
		{
            ITestDataTreeNode currentRoot = root;
			for (int i = 0; i < level; i++)
			{
				bool childFound = false;
				for (int j = 0; j < currentRoot.GetChildCount(); j++)
				{
					string itemName= nodesString.GetValue(i) as string;
                    try
                    {
                        // A child whose node is not a string makes this comparison throw; the
                        // exception is swallowed and that child counts as a non-match.
                        if ( ((currentRoot as TestDataTreeNode).GetChild(j).GetNode() as string).CompareTo(itemName) == 0)
                        {
                            childFound = true;
                            currentRoot = (currentRoot as TestDataTreeNode).GetChild(j); 
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        string exceptionMessage = e.Message;
                    }
				}				
				// Children live in a fixed array, so appending copies them into an array one slot
				// longer, with the new node parented to currentRoot in the last slot; the walk
				// continues from it.
				if (!childFound)
				{
					TestDataTreeNode [] newChildren = new TestDataTreeNode[currentRoot.GetChildCount() + 1];
					ITestDataTreeNode[] oldChildren = currentRoot.GetChildren();
					int k = 0;
					for(k = 0; k < currentRoot.GetChildCount(); k++)
					{
						newChildren[k] = oldChildren[k] as TestDataTreeNode;
					}
					newChildren[k] = new TestDataTreeNode(currentRoot);
					newChildren[k].SetNode( (nodesString.GetValue(i) as string).Trim());
                    currentRoot.SetChildren(newChildren as ITestDataTreeNode[]);
					currentRoot = newChildren[k];
				}
			}
		}

		/// <summary>
		/// Turns a path string into ordered, distinct, trimmed steps and inserts each prefix. For
		/// File, two backslashes and then "File - Open", splitting on backslashes (empty pieces
		/// dropped) and then on dashes gives the steps File and Open, so File and then File/Open
		/// are added. A name repeated at different depths, such as Edit - Edit, collapses to one
		/// level.
		/// </summary>
		private void AddNodesToTree(TestDataTreeNode root, string nodeString)
		{
			string[] treeNodesPath = nodeString.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			ArrayList pathNodes = new ArrayList();
			for (int i = 0; i < treeNodesPath.Length; i++)
			{
				string[] nodes = treeNodesPath[i].Split('-');
				for (int j = 0; j < nodes.Length; j++)
				{
					if (!pathNodes.Contains(nodes[j].Trim()))
					{
						pathNodes.Add(nodes[j].Trim());
					}
				}
			}
			for (int j = 0; j < pathNodes.Count; j++)
			{
				AddNodeToTree(root, pathNodes.ToArray(typeof(string)), j+1);	
			}
		}

		/// <summary>
		/// Fills root for the item at a dotted, one-based position such as "1.2". It sets the node
		/// text to the repository name there, then recurses for each child at position plus ".i":
		/// with three children, "1.2" produces "1.2.1", "1.2.2" and "1.2.3". When checkForExistance
		/// is set and IsExists reports false or nothing, null is returned before any other call.
		/// </summary>
		private TestDataTreeNode populateNodeData(TestDataTreeNode root, string treeOds, string position, bool checkForExistance)
		{
			object[] inputParamSwitch = new object[] { position };
			object objData;
			string ex;
			string methodName;
			if (checkForExistance)
			{
				methodName = "IsExists";
				SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, inputParamSwitch, out objData, out ex);
				if (objData == null || !(bool)objData)
				{
					return null;
				}
			}
			methodName = "GetRepositoryNameByIndex";
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, inputParamSwitch, out objData, out ex);
			if (root != null)
			{
				root.SetNode((string) objData);
			}
			Log("populateNodeData Data - " + position + " - " + objData);

			methodName = "GetChildCount";
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, inputParamSwitch, out objData, out ex);
			if(objData != null && (int) objData > 0) 
			{
				TestDataTreeNode[] objTreeNode = new TestDataTreeNode[(int) objData];
				for(int i = 1; (i <= (int) objData); i++) 
				{
					objTreeNode[i-1] = new TestDataTreeNode(root);
					populateNodeData(objTreeNode[i-1], treeOds, position + string.Format(".{0}",i), false);
				}
				root.SetChildren(objTreeNode);
			}
			return root;
		}

        /// <summary>
        /// Builds the full menu tree starting at position 1; its children become parentless
        /// top-level nodes, each filled by populateNodeData. The int 1 concatenated with ".{0}"
        /// gives "1.1", "1.2" and so on. The repository name requested first is overwritten by the
        /// child count reply.
        /// </summary>
        private ITestData getTreeData(string treeOds)
		{
			Log("getTreeData called..");
			object objData;
			string methodName =	"GetRepositoryNameByIndex";
			string ex;
			object[] inputParamSwitch = new object[] { 1 };
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, inputParamSwitch, out objData, out ex);
			
			methodName = "GetChildCount";
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, inputParamSwitch, out objData, out ex);
            TestDataTreeNode[] objTreeNode = null;
			if (objData != null && (int)objData > 0)
			{
				objTreeNode = new TestDataTreeNode[(int)objData];
				for (int i = 1; (i <= (int)objData); i++)
				{
					objTreeNode[i - 1] = new TestDataTreeNode(null);
					populateNodeData(objTreeNode[i - 1], treeOds, 1 + String.Format(".{0}", i), false);
				}								
			}
            ITestDataTreeNode[] tmp = objTreeNode as ITestDataTreeNode[];
            return new TestDataTree(new TestDataTreeNodes(tmp));
		}

		/// <summary>
		/// Two forms of the joined path are tried, the plain one and one prefixed with the
		/// RepositoryName property and two backslashes; either existing is enough, but only the
		/// plain path is sent with Select. Throws SiebelSubitemNotFoundException when the first
		/// step is not Text (the path stays empty) or neither form exists.
		/// </summary>
		public void Select(Subitem MenuItem)
		{
            List siebelMenuItem = (List)MenuItem;
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebMenu::Select testObj is null. returning");
				return;
			}
   
			string myMenuItem = "";
            string myRepName = "";
            if (siebelMenuItem.GetSubitem(0) is Text)
            {
                myMenuItem = ConvertListToString((Rational.Test.Ft.Script.List)MenuItem);
                myRepName = GetProperty(REPOSITORY_NAME) + "\\\\" + myMenuItem;                
            }

			if (myMenuItem.CompareTo("") == 0 || (!IsExists(myMenuItem) && !IsExists(myRepName)))
			{
                throw new SiebelSubitemNotFoundException(String.Format("SiebMenu.Select(\"{0}\"), Menuitem \"{0}\" is not valid", siebelMenuItem.GetPath()));
			}
			Submit(wrapperObject.ODS, "Select", new object[] {myMenuItem});
			// The application proxy is synced only if it is the top parent; any failure is
			// swallowed, so ClearFocus still runs.
			try
			{
				SiebApplicationProxy appProxy = GetTopParent() as SiebApplicationProxy;
				if (appProxy != null)
				{
					appProxy.Sync();
				}
			}
			catch (Exception e)
			{
				string msg = e.Message;
			}
			ClearFocus();
		}

        /// <summary>
        /// Unlike Select, this does no validation: a list whose first step is not Text sends an
        /// empty string. A null reply counts as false.
        /// </summary>
        public bool IsExists(Subitem MenuItem)
		{
            List siebelMenuItem = (List)MenuItem;
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebMenu::IsExists testObj is null. returning");
				return false;
			}

			string myMenuItem = "";
            if (siebelMenuItem.GetSubitem(0) is Text)
            {
                myMenuItem = ConvertListToString((Rational.Test.Ft.Script.List)MenuItem);
            }

			object objData = Submit(wrapperObject.ODS, "IsExists", new object[] {myMenuItem});
			if (objData == null)
			{
				return false;
			}
			return (bool) objData;
		}

		private bool IsExists(string MenuItemString)
		{
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebMenu::IsExists testObj is null. returning");
				return false;
			}

            object objData = Submit(wrapperObject.ODS, "IsExists", new object[] { MenuItemString });
			if (objData == null)
			{
				return false;
			}
			return (bool) objData;
		}

		/// <summary>
		/// Validates the item exactly as Select does, then asks only about the plain path; a null
		/// reply is false.
		/// </summary>
		public bool IsEnabled(Subitem MenuItem)
		{
            List siebelMenuItem = (List)MenuItem;
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebMenu::IsEnabled testObj is null. returning");
				return false;
			}

            string myMenuItem = "";
            string myRepName = "";
            if (siebelMenuItem.GetSubitem(0) is Text)
            {
                myMenuItem = ConvertListToString((Rational.Test.Ft.Script.List)MenuItem);
                myRepName = GetProperty(REPOSITORY_NAME) + "\\\\" + myMenuItem;                
            }

            if (myMenuItem.CompareTo("") == 0 || (!IsExists(myMenuItem) && !IsExists(myRepName)))
            {
                throw new SiebelSubitemNotFoundException(String.Format("SiebMenu.IsEnabled(\"{0}\"), Menuitem \"{0}\" is not valid", siebelMenuItem.GetPath()));
            }
            object objData = Submit(wrapperObject.ODS, "IsEnabled", new object[] { myMenuItem });
			if (objData == null)
			{
				return false;
			}
			return (bool) objData;
		}

		public string GetRepositoryName(string MenuItemUIName)
		{
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebMenu::GetRepositoryName testObj is null. returning");
				return null;
			}
			object objData = Submit(wrapperObject.ODS, "GetRepositoryName", new object[] {MenuItemUIName});
			if (objData == null)
			{
				return null;
			}
			return (string) objData;
		}

		public string GetUIName(string MenuItemRepName)
		{
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebMenu::GetUIName testObj is null. returning");
				return null;
			}
            object objData = Submit(wrapperObject.ODS, "GetUIName", new object[] { MenuItemRepName });
			if (objData == null)
			{
				return null;
			}
			return (string) objData;
		}

		/// <summary>
		/// The index is zero-based and bounded by the Count property: with Count 5, indexes 0 to 4
		/// pass and 5 throws with the range [0..4]. Convert.ToInt32 turns a null Count into 0, so
		/// every index then throws.
		/// </summary>
		public string GetRepositoryNameByIndex(int MenuIndex)
		{
			SiebelWrapperObject wrapperObject = theTestObject as SiebelWrapperObject;
			if (wrapperObject == null)
			{
				Log("SiebMenu::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			int count = Convert.ToInt32(GetProperty("Count"));
			if (MenuIndex < 0 || MenuIndex >= count)
			{
                throw new SiebelSubitemNotFoundException(String.Format("SiebMenu.GetRepositoryNameByIndex({0}), MenuIndex {0} is not valid; Valid range is [0..{1}];", (object) MenuIndex, (object)(count-1)));
			}
			object objData = Submit(wrapperObject.ODS, "GetRepositoryNameByIndex", new object[] {MenuIndex});
			if (objData == null)
			{
				return null;
			}
			return (string) objData;
		}

		/// <summary>
		/// Returns 0 without touching any ref argument, so actions go through with the ODS, event,
		/// arguments and point unchanged.
		/// </summary>
		protected override int PreProcessAction(ref string casODS, ref string eventName, ref Object pargs, ref Point point)
		{
			return 0;
		}

		/// <summary>
		/// A Click with arguments is ignored. For any other method, only the first argument is
		/// used; it must be a string and becomes a List of Text steps, so Select("File - Open")
		/// reaches Select(Subitem). Calls without arguments are forwarded with none.
		/// </summary>
		protected override MethodSpecification GetMethodSpecification(string method, Object[] args, ScriptCommandFlags flags)
		{
			if (args != null && args.Length > 0)
			{
				if (String.Compare(method, "Click", true) == 0)
				{	
					return MethodSpecification.Ignore(null);
				}
				string menuVar = (string) args[0];
				List transformedArg = ConvertStringToList(menuVar);
				return MethodSpecification.ProxyMethod(this, method, new Object[] {transformedArg});
			}
            return MethodSpecification.ProxyMethod(this, method, new Object[0]);
        }

        protected override object[] GetPropertyNames()
        {
            return m_properties;
        }

        private static object[] m_properties = new object[] { 
            "ClassName",
            "RepositoryName",
            "UIName",
            "Count"
		};

        /// <summary>
        /// Keeps only the text after the last pair of backslashes, then splits on every dash and
        /// trims each piece. "File - Open" becomes [File, Open]; an item whose own name contains a
        /// dash is split into separate steps.
        /// </summary>
        private List ConvertStringToList(string menuVar)
        {
            string menuString = menuVar.Clone() as string;
            List menuList = new List();

            if (menuString != null)
            {
                // Remove repository path, if specified:
                //      Convert: Siebel Contact\Accounts - Contact You're replying to....  
                //      Into:    Accounts - Contact You're replying to....  
                if (menuString.LastIndexOf("\\\\") > -1)
                {
                    menuString = menuString.Substring(menuString.LastIndexOf("\\\\")+2);
                }

                // Split into different menu steps
                string[] items = menuString.Split(new char[] { '-' });

                for (int i = 0; i < items.Length; i++)
                {
                    menuList.Append(new Text(items[i].Trim()));
                }
            }

            return menuList;
        }

        /// <summary>
        /// Builds the cumulative path format: each step appends two backslashes, the previous
        /// segment, a spaced dash and the new step. For [File, Open, Recent] this gives File, "File
        /// - Open" and "File - Open - Recent", separated by backslash pairs. lastMenuStep is the
        /// whole last segment, not only the newest step. Every subitem is cast to Text.
        /// </summary>
        private string ConvertListToString(List MenuItemsList)
        {
            int subItemCount = MenuItemsList.GetSubitemCount();

            string menuItemString = ((Text)MenuItemsList.GetSubitem(0)).GetText();
            string lastMenuStep = menuItemString.Clone() as string;
            for (int i = 1; i < subItemCount; i++)
            {
                menuItemString = menuItemString + "\\\\" + lastMenuStep + " - " +((Text)MenuItemsList.GetSubitem(i)).GetText();

                // Find last step;
                // For example:
                //      For "Siebel Contact\\Accounts - Contact You're replying to.... - Cancel", 
                //      Last menu step is "Cancel"   
                lastMenuStep = menuItemString.Substring(menuItemString.LastIndexOf("\\\\") + 2);
            }

            return menuItemString;
        }
	}
}
