using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Globalization;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiCtrlTreeProxy : SAPGuiShellProxy
	{
		#region Test Data Type definitions

		protected readonly string TESTDATA_SELECTED_DESCRIPTION = Message.Fmt("sap.tree.datavp_selecteditem");
		protected readonly string TESTDATA_TREE_DESCRIPTION = Message.Fmt("sap.tree.datavp_tree");

		protected const string TESTDATA_SELECTED = "selectedItem";
		protected const string TESTDATA_TREE = "tree";

		#endregion

		#region Tree Property/Action Definitions

		// Property Names
		protected const string PROPERTY_SELECTEDNODE = "SelectedNode";
		protected const string PROPERTY_TOPNODE = "TopNode";
		protected const string PROPERTY_HIERARCHYHEADERWIDTH = "HierarchyHeaderWidth";
		protected const string PROPERTY_COLUMNORDER = "ColumnOrder";

		#endregion

		#region Contructor

		public SAPGuiCtrlTreeProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base (domain, channel, theTestObject)
		{
		}

		#endregion
		//passes the method name
		protected override SAPMethodInfo GetProxyMethodInfo(GuiComponent component, object[] commandArray)
		{
			// The command array is laid out as kind at 0, method name at 1 and node key at 2, with
			// any further call arguments from index 3 on; a command of the whole tree has no key.
			string methodName = commandArray[1] as string;
			string nodeKey = commandArray.Length > 2 ? commandArray[2] as string : null;

			// The method name is upper-cased on its first letter only, with a fixed en-US culture
			// so that the result does not depend on the machine's current culture. For example
			// "expandNode" becomes "ExpandNode".
			methodName = methodName.Substring(0,1).ToUpper(new CultureInfo("en-US"))+methodName.Substring(1);
			// A command tagged "SP" is a property set, so the name gets a "Set" prefix. "topNode"
			// then becomes "SetTopNode", which IsNodeOperation lists as a node operation.
			if ((commandArray[0] as string).CompareTo("SP")==0)
				methodName = "Set" + methodName;
			
			// Only the node operations listed in IsNodeOperation are rewritten here. Any other
			// command, or one without a key, goes to the base class unchanged.
			if (nodeKey != null && IsNodeOperation(methodName))
			{
				// The key is turned into the control's index path so that playback can address the
				// node by its visible texts instead of by a key that may change between sessions.
				string anode_path = component.GetType().InvokeMember("GetNodePathByKey",System.Reflection.BindingFlags.InvokeMethod,null,component,new object[]{nodeKey}) as string;

				string node_text = GetNodeTextByPath (anode_path);
				bool IsByKey = false;
				// An empty text at that path means the node cannot be reached by path. The
				// recorded call then uses the key and the "ByKey" variant of the method.
				if (node_text.CompareTo("")==0)
				{
					anode_path = nodeKey;
					IsByKey = true;
					methodName = methodName + "ByKey";
				}

				// An empty path is not rewritten, and the command falls through to the base class.
				if (anode_path.CompareTo("")!=0)
				{
					SAPMethodInfo info;
					info.method = methodName;
					info.component = component; 
					
					// One slot is reserved for the node path or key, and the trailing command
					// arguments follow it. For example, a 5-element command gives size 2 and an
					// args array of 3.
					int size = commandArray.Length - 3;
					object[] args = new object[0];
					args = new object[size+1];

					if(!IsByKey)
					{
						// A text path is stored as a list of node texts, matching the Subitem
						// parameter of the path-based methods.
						List nodePath = ConvertFromIndexStringToListPath(anode_path);
						args[0] = nodePath;
					}
					else
					{
						args[0] = anode_path;
					}
					for(int i =0; i < size; i++)
					{
						args[i+1] = commandArray[i+3];
					}
					
					info.args = args;
					// Node commands rewritten here are recorded as not data-drivable.
					info.isDataDrivable = false;
						
					return info;
				}
			}
			
			return base.GetProxyMethodInfo(component, commandArray);
		}


		//called to determine whether a test object shold be mapped. 
		//returns true in this case because if you want the test 
		//to be able to select the object then it must be mapped 
		//and then selected in playback
		public override bool ShouldBeMapped ()
		{
			// The tree is always mapped, so that playback can find it again and act on it.
			return true;
		}

		//returns the name of the Test Object class
		public override string GetTestObjectClassName()
		{
			return("SAPGuiCtrlTreeTestObject");
		}

		//returns the role  
		public override string GetRole ()
		{
			return "Tree";
		}

		//returns the testable properties
		public override Hashtable GetProperties()
		{
			Hashtable props = base.GetProperties();
			props.Add(PROPERTY_SELECTEDNODE, GetPropertyInternal(PROPERTY_SELECTEDNODE));
			props.Add(PROPERTY_TOPNODE, GetPropertyInternal(PROPERTY_TOPNODE));
			props.Add(PROPERTY_HIERARCHYHEADERWIDTH, GetPropertyInternal(PROPERTY_HIERARCHYHEADERWIDTH));		
			return props;
		}

		/// <summary>
		/// Gets a list of properties to track the positional intent of test objects of this type.
		/// </summary>
		/// <remarks>
		/// Nonvalue properties are properties that differentiate controls when there are multiple controls
		/// of same type. Nonvalue properties do not include properties that have impact on the script behavior.
		/// Nonvalue properties are used to track a controls position over time to accurately identify the control
		/// in script.
		/// </remarks>
		/// <returns>A Hashtable containing the non-value properties of this test object.</returns>
		public override Hashtable GetNonValueProperties()
		{
			Hashtable props = base.GetNonValueProperties();
			props.Add(PROPERTY_COLUMNORDER, GetPropertyInternal(PROPERTY_COLUMNORDER));
			return props;
		}

		//queries the property value
		public override object GetProperty(string propertyName)
		{
			object propertyValue=null;

			switch (propertyName)
			{
				case PROPERTY_SELECTEDNODE:
					propertyValue = Submit(propertyName, "GetProperty", null);
					break;
				case PROPERTY_TOPNODE:
					propertyValue = Submit(propertyName, "GetProperty", null);
					break;
				case PROPERTY_HIERARCHYHEADERWIDTH:
					propertyValue = Submit(propertyName, "GetProperty", null);
					break;
				case PROPERTY_COLUMNORDER:
					// The column order collection is copied into a string array so it can be
					// stored and compared as a property value.
					GuiCollection cols = Submit(propertyName, "GetProperty", null) as GuiCollection;
					string[] colvals = new string[cols.Length];
					for(int i=0; i<cols.Length; i++)
					{
						colvals[i] = cols.ElementAt(i).ToString();
					}
					propertyValue = colvals;
					break;
				default:
					propertyValue = base.GetProperty(propertyName);
					break;
			}
			return ConvertProperty(propertyValue);
		}

		//sets the property value 
		public override void SetProperty(string propertyName, object val)
		{
			GuiCollection gcol;
			switch (propertyName)
			{
				case PROPERTY_SELECTEDNODE:
					Submit(PROPERTY_SELECTEDNODE, "SetProperty", new object[1]{val.ToString()});
					break;
				case PROPERTY_TOPNODE:
					Submit(PROPERTY_TOPNODE, "SetProperty", new object[1]{val.ToString()});
					break;
				case PROPERTY_HIERARCHYHEADERWIDTH:
					// The width arrives as any object and is parsed through its string form into
					// an int. A non-numeric value makes int.Parse throw.
					Submit(PROPERTY_HIERARCHYHEADERWIDTH, "SetProperty", new object[1]{int.Parse(val.ToString())});
					break;
				case PROPERTY_COLUMNORDER:
					gcol = new GuiCollectionClass();
					// The column order must be passed as a string array. It is rebuilt into a
					// GuiCollection in the same order.
					string[] strs = (string[]) val;
					for(int i=0; i<strs.Length; i++)
					{
						gcol.Add(strs[i]);
					}
					Submit(PROPERTY_COLUMNORDER, "SetProperty", new object[1]{gcol});
					break;
				default:
					base.SetProperty(propertyName, val);
					break;
			}
		}

		#region TestData Overrides

		public override Hashtable GetTestDataTypes()
		{
			try
			{
				// The keys are the test data type names accepted by GetTestData. The values are
				// localized descriptions.
				return new HashtableEx()
					{
						{TESTDATA_SELECTED, TESTDATA_SELECTED_DESCRIPTION},
						{TESTDATA_TREE, TESTDATA_TREE_DESCRIPTION},
					};
			} 
			catch (Exception e)
			{
				debug.Debug("Exception in GetTestDataTypes()" +e.ToString());
			}

			return null;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData testData=null;
			try
			{
				switch (testDataType)
				{
					case TESTDATA_TREE:
						// The full tree is captured only when the wrapped object is a GuiShell.
						if (theTestObject is GuiShell)
							testData = getTestData(theTestObject as GuiShell);
						break;

					case TESTDATA_SELECTED:
						string nodekey = GetProperty(PROPERTY_SELECTEDNODE) as string;
						// When SelectedNode is empty, the selected item's node is used instead. If
						// both are empty, no tree is built.
						if(nodekey.CompareTo("")==0)
							nodekey = SelectedItemNode();
						if (nodekey.CompareTo("")!=0)
							testData = new TestDataTree(new TestDataTreeNodes(GetNode(null,theTestObject as GuiShell,nodekey) as TestDataTreeNode));
						break;

					default:
						return base.GetTestData(testDataType);
				}
			}
			catch (Exception e)
			{
				debug.Debug("Exception in GetTestData()" + e.ToString());
			}

			// A missing or failed capture yields an empty text value rather than null.
			if (testData == null)
				testData = new TestDataText(""); 
			
			return testData;
		}


		public override MethodSpecification GetDataDrivableCommand()
		{
			// An unchangeable tree yields no data-drivable command.
			if (!IsChangeable())
				return null;

			string nodeKey = null;
			// DoubleClickNode is the default. It is returned with null arguments when no node key
			// is found or an exception is logged.
			string method = "DoubleClickNode";
			object[] arguments = null;
			
			try
			{
				int SelectionMode = GetSelectionMode();

				// For tree type 0 the current node comes from SelectedNode, falling back to
				// TopNode when nothing is selected. Other tree types read SelectedItemNode
				// instead.
				if (GetTreeType() == 0)
				{
					nodeKey = GetProperty(PROPERTY_SELECTEDNODE) as string;
					if (nodeKey.CompareTo("")==0)
						nodeKey = GetProperty(PROPERTY_TOPNODE) as string;;

					// With neither a selected nor a top node, the default method goes out without
					// arguments.
					if (nodeKey.CompareTo("")!=0)
					{
						//Returns the path of the node for the passed key.
						string NodePosition = Submit("GetNodePathByKey", "method", new object[1]{nodeKey }) as string;
						
						string node_text = GetNodeTextByPath (NodePosition);
						
						//check of until which path position the node can be accessed 
						//if node_text is "" then the node cannot be accessed by its path
						if (node_text.CompareTo("")!=0)
						{	
							method = "DoubleClickNode";
							// The node's text path becomes a datapool reference wrapped in an
							// AtPath script call, so the recorded line can be driven from a
							// datapool by path.
							MethodSpecification index = MethodSpecification.DatapoolRef(ConvertFromIndexStringToListPath(NodePosition).GetPath());
							MethodSpecification atpath = MethodSpecification.ScriptMethod("AtPath",new object[1]{index});
							arguments = new object[1]{atpath};
						}
						else
						{
							// A node whose path has no text falls back to its key as the datapool
							// value.
							method = "DoubleClickNodeByKey";
							arguments = new object[1]{MethodSpecification.DatapoolRef(nodeKey)};
						}
					}
				}
				else
				{
					string ColumnName = "";
					nodeKey = SelectedItemNode();
					if (nodeKey.CompareTo("")==0)
						nodeKey = GetProperty(PROPERTY_TOPNODE) as string;;

					// The selected item column is read only for selection modes of 2 and above.
					// Below that, the column stays empty and the node branch is taken.
					if (SelectionMode >= 2)
					{
						ColumnName=SelectedItemColumn();
					}
				
					//select item case
					//not valid for an action on a tree with a selection mode of SimpleTree
					if (ColumnName.CompareTo("") !=0)
					{
						// Item type 5 maps to ClickLink. Item type 2 and any other type map to
						// DoubleClickItem, and the arguments carry the column.
						int itemType = (int) GetItemType(nodeKey, ColumnName);
						//Returns the path of the node for the passed key.
						string NodePosition = Submit("GetNodePathByKey", "method", new object[1]{nodeKey }) as string;
						string node_text = GetNodeTextByPath (NodePosition);
						//check of until which path position the node can be accessed 
						//if node_text is "" then the node cannot be accessed by its path
						if (node_text.CompareTo("")!=0)
						{
							if (itemType == 2)
							{
								method = "DoubleClickItem";
							} 
							else if (itemType == 5)
							{
								method = "ClickLink";
							}
							else
							{
								method = "DoubleClickItem";
							}
							MethodSpecification index = MethodSpecification.DatapoolRef(ConvertFromIndexStringToListPath(NodePosition).GetPath());
							MethodSpecification atpath = MethodSpecification.ScriptMethod("AtPath",new object[1]{index});
							// Item actions carry the column name as a second argument after the
							// path or key.
							arguments = new object[2]{atpath, ColumnName};
						}
						else
						{
							if (itemType == 2)
							{
								method = "DoubleClickItemByKey";
							} 
							else if (itemType == 5)
							{
								method = "ClickLinkByKey";
							}
							else
							{
								method = "DoubleClickItemByKey";
							}
							arguments = new object[2]{MethodSpecification.DatapoolRef(nodeKey), ColumnName};
						}
					} 
					else 
					{
						//node select case
						//Returns the path of the node for the passed key.
						string NodePosition = Submit("GetNodePathByKey", "method", new object[1]{nodeKey }) as string;
						string node_text = GetNodeTextByPath(NodePosition);
						//check of until which path position the node can be accessed 
						//if node_text is "" then the node cannot be accessed by its path
						if (node_text.CompareTo("")!=0)
						{				
							method = "DoubleClickNode";
							MethodSpecification index = MethodSpecification.DatapoolRef(ConvertFromIndexStringToListPath(NodePosition).GetPath());
							MethodSpecification atpath = MethodSpecification.ScriptMethod("AtPath",new object[1]{index});
							arguments = new object[1]{atpath};
						}
						else
						{
							method = "DoubleClickNodeByKey";
							arguments = new object[1]{MethodSpecification.DatapoolRef(nodeKey)};
						}
					}
				}
			}
			catch (Exception e)
			{
				debug.Debug(e.StackTrace);
			}
			
			return MethodSpecification.ProxyMethod(this,method, arguments);
		}

	#endregion
		
		#region Helper Methods

		/// <summary>
		/// Return the key of a node's parent.
		/// </summary>
		/// <param name="tree">GuiTree or GuiColumnTree object</param>
		/// <param name="parent">starting key for checking whether node exists or not</param>
		/// <param name="node">node text</param>
		/// <returns>key of node's parent</returns>
		protected string GetKeyFromChild(GuiShell tree, string parent, string node)
		{
			// The search is depth first and returns the key of the first node, in child order,
			// whose text equals the given text. It returns null when no descendant matches.
			string key = null;
			string childKey = null;

			GuiCollection children = null;
			try 
			{
					// Returns the subnode keys of the parent node.
					children = tree.GetType().InvokeMember("GetSubNodesCol",System.Reflection.BindingFlags.InvokeMethod,null,tree, new object[1]{parent}) as GuiCollection;
			}
			catch (Exception e) 
			{
				debug.Debug("exception  in GetKeyFromChild()" + e.ToString());
				// When the children cannot be read, the text itself is returned in place of a key.
				// Callers cannot tell this apart from a key.
				return node;
			}

			// Enumerate the children
			// Returns the text of the node for the given node key.
			// get keys of the node
			for (int i=0; i<children.Length; i++)
			{
				string text = tree.GetType().InvokeMember("GetNodeTextByKey",System.Reflection.BindingFlags.InvokeMethod,null,tree, new object[1]{(children.Item(i) as string)}) as string;
				key = children.Item(i) as string;
				if ( text.CompareTo(node) == 0)
				{
					return key;
				}
				else
				{
					// A non-matching child is searched recursively before its later siblings are
					// checked.
					childKey = GetKeyFromChild(tree, key, node);
				// for nested list
				// recursively for check out the 
				// whether node is sub item
					if (childKey != null)
					{
						return childKey;
					}
				}
			}
			// returuning the key for nested list.
			return childKey;
		}



		/// <summary>
		/// return the key of a selected node
		/// </summary>
		/// <param name="node">node text</param>
		/// <returns>key of node</returns>
		protected string GetKey(string node)
		{
			// Top-level nodes are matched first. Below that level each subtree is searched with
			// GetKeyFromChild, and the given text is returned when nothing matches.
			string key = null;
			string childKey = null;

			GuiCollection children = null;
			try 
			{
				// Returns the node keys of the top node level.
				children = theTestObject.GetType().InvokeMember("GetNodesCol",System.Reflection.BindingFlags.InvokeMethod,null,theTestObject, null) as GuiCollection;
			}
			catch (Exception e) 
			{
				debug.Debug("exception  in GetKey()" + e.ToString());
			}
		
			// Enumerate the children
			for (int i=0; i<children.Length; i++)
			{
			// Returns the text of the node for the given node key.
			// get keys of the node
				string text = theTestObject.GetType().InvokeMember("GetNodeTextByKey",System.Reflection.BindingFlags.InvokeMethod,null,theTestObject, new object[1]{(children.Item(i) as string)}) as string;
				key = children.Item(i) as string;
				if (text.CompareTo(node) == 0)
				{
					return key;
				}
				else
				{
					// The first subtree that contains the text gives the key.
					childKey = GetKeyFromChild((theTestObject as GuiShell), key, node);
					if (childKey != null)
						return childKey;
				}
			}

			// returning the key for nested list.
			if (childKey != null)
			{
				return childKey;
			}
			// if no node found then return default node.
			else
				return node;
		}

		/// <summary>
		/// checks whether the method is one of the node operations
		/// returns true if so, else returns false
		/// </summary>
		/// <param name="methodName">method name</param>
		public static bool IsNodeOperation(string methodName)
		{
			// This list decides which recorded commands GetProxyMethodInfo turns into path or key
			// calls. A node method missing from it is recorded through the base class.
			if ( methodName.CompareTo("ChangeCheckbox") == 0
				|| methodName.CompareTo("ClickLink") == 0
				|| methodName.CompareTo("CollapseNode") == 0
				|| methodName.CompareTo("DoubleClickItem") == 0
				|| methodName.CompareTo("DoubleClickNode") == 0
				|| methodName.CompareTo("EnsureVisibleHorizontalItem") == 0
				|| methodName.CompareTo("ExpandNode") == 0
				|| methodName.CompareTo("GetCheckBoxState") == 0
				|| methodName.CompareTo("GetNextNodeKey") == 0
				|| methodName.CompareTo("ItemContextMenu") == 0
				|| methodName.CompareTo("NodeContextMenu") == 0
				|| methodName.CompareTo("PressButton") == 0
				|| methodName.CompareTo("SelectItem") == 0
				|| methodName.CompareTo("SelectNode") == 0
				|| methodName.CompareTo("SetCheckBoxState") == 0
				|| methodName.CompareTo("UnselectNode") == 0
				|| methodName.CompareTo("SetSelectedNode") == 0
				|| methodName.CompareTo("SetTopNode") == 0
				)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Gets key from Subitem Path in a recursive manner..
		/// </summary>
		/// <remarks>
		/// It is assumed that the top level folder will have no text associated with it. Also most 
		/// of the method names in this class make use of nodekey. Hence the method name Prefix GetKeyFrom
		/// </remarks>
		/// <param name="nodePath"></param>
		/// <returns></returns>
		private string GetKeyFromSubitemPath(List nodePath)
		{
			// The path is resolved level by level. The first text is matched among the top-level
			// nodes and each later text among the children of the node matched before it. When
			// siblings share a text, the first one is taken.
			int size = nodePath.GetSubitemCount();
			string nodekey="";
			//the first item in nodepath doesn't have a valid text assigned to it so we take the node content
			string nodetext = ((Text)nodePath.GetSubitem(0)).GetText();
			
			GuiShell theTestObjectTemp = theTestObject as GuiShell;
			//Returns the node keys of the top node level.
			GuiCollection nodeList = theTestObjectTemp.GetType().InvokeMember("GetNodesCol",System.Reflection.BindingFlags.InvokeMethod,null,theTestObjectTemp,null) as GuiCollection;
			//for finding the first level node which has no text. The path will always start at the root.
			// finding the key for the root from the tree
			for(int i=0; i<nodeList.Length; i++)
			{
				string key = nodeList.Item(i) as string;
				string text = theTestObjectTemp.GetType().InvokeMember("GetNodeTextByKey",System.Reflection.BindingFlags.InvokeMethod, null, theTestObjectTemp, new object[1]{(nodeList.Item(i) as string)}) as string;
				if (text.CompareTo(nodetext) == 0)
				{
					nodekey = key;
					break;
				}
			}

			// A level with no matching text raises SubitemNotFoundException carrying the whole
			// path, so the caller sees which path failed.
			if (nodekey.CompareTo("") == 0)
				throw new SubitemNotFoundException( nodePath.GetPath() );

			for (int i = 1; i < size ; i++)
			{
				//get the subnodes - reusing the nodelist variable.
				nodeList = theTestObjectTemp.GetType().InvokeMember("GetSubNodesCol",System.Reflection.BindingFlags.InvokeMethod, null, theTestObjectTemp, new object[1]{nodekey}) as GuiCollection;
				// setting it to empty so that it is a new search with the empty nodekey
				nodekey="";
				try
				{
					//starting with the first
					for(int j=0; j<nodeList.Length; j++)
					{
						string key = nodeList.Item(j) as string;
						string text = theTestObjectTemp.GetType().InvokeMember("GetNodeTextByKey",System.Reflection.BindingFlags.InvokeMethod,null,theTestObjectTemp, new object[1]{(nodeList.Item(j) as string)}) as string;
						nodetext = ((Text)nodePath.GetSubitem(i)).GetText();
						if (text.CompareTo(nodetext) == 0)
						{
							nodekey = key;
							break;
						}
					}
				}
				catch (Exception e)
				{
					debug.Debug("exception in AddChildrenToParentNode()" + e.ToString());
					// Any failure while reading a level is reported as the path not being found.
					throw new SubitemNotFoundException(nodePath.GetPath());
				}
				if (nodekey.CompareTo("") == 0)
					throw new SubitemNotFoundException( nodePath.GetPath() );
			}

			return nodekey;
		
		}

		/// <summary>
		/// Splits a text position of the node into a list path of node texts.
		/// </summary>
		/// <param name="Position">Text postion of the node</param>
		/// <returns>List of node texts, from the top level node down to the node itself</returns>
		private List ConvertFromIndexStringToListPath(string Position)
		{
			// The position is the control's backslash-separated index path. Each prefix is
			// resolved to its node text. For example "2\1\3" looks up the texts of "2", "2\1" and
			// "2\1\3" and gives a list of three texts.
			List path = new List();

			string KeyPath = Position;

			char[] delimiter = {'\\'}; // char containing the path delimiter	
			
			string[] KeyArray;
			KeyArray = KeyPath.Split(delimiter);
			int size= KeyArray.Length;
			
			// append the top level node
			string top_node_path=KeyArray[0];
			
			// The top level is read by path directly, while deeper levels go through path to key
			// and then to text.
			string top_node_text = GetNodeTextByPath(top_node_path);
			
			path.Append(new Text(top_node_text));
		
			// append all the subitems
			for(int i=1; i<size; i++)
			{
				top_node_path=top_node_path+"\\"+KeyArray[i];
				string top_node_key = GetNodeKeyByPath(top_node_path);
				top_node_text = GetNodeTextByKey(top_node_key);
				path.Append(new Text(top_node_text));
			}
			
			
			return path;
		}
		
		/// <summary>
		/// returns all the nodes as TestDataTreeNodes in a nested structure.
		/// </summary>
		/// <param name="tree">GuiShell object</param>
		/// <returns>TestDataTeenNodes</returns>
		private ITestDataTree getTestData(GuiShell tree)
		{			
			try
			{
				// The tree is captured under a synthetic node named "Root" whose children are the
				// top-level nodes. Each node is named by its text, or by its key when the text is
				// empty.
				int SelectionMode = GetSelectionMode();
				//create a test tree to return
				TestDataTree Data=new TestDataTree();
				
				// get the root nodes
				GuiCollection children = tree.GetType().InvokeMember("GetNodesCol",System.Reflection.BindingFlags.InvokeMethod,null,tree, null) as GuiCollection;
				//create a top level node
				TestDataTreeNode topLevelTreeNode=new TestDataTreeNode(null,"Root",null,true);
				//create array of child nodes based on the number of nodes
				TestDataTreeNode[] topLevelNodeChildren = new TestDataTreeNode[children.Length];
				// Enumerate the children
				for(int i=0; i<children.Length; i++)
				{
					string childKeyName = (children.Item(i) as string);
					string text = tree.GetType().InvokeMember("GetNodeTextByKey",System.Reflection.BindingFlags.InvokeMethod,null,tree, new object[1]{(children.Item(i) as string)}) as string;
					if (text != null && text.CompareTo("")!=0)
					{
						childKeyName = text;
					}
					topLevelNodeChildren[i] = new TestDataTreeNode(topLevelTreeNode,childKeyName,null,false);
					// Only the top-level nodes are built as plain named nodes here. Their
					// descendants get column attributes through GetNode.
					AddChildrenToParentNode(topLevelNodeChildren[i], tree, children.Item(i) as string,SelectionMode);
				}
				//set root's children to the new children
				topLevelTreeNode.SetChildren(topLevelNodeChildren);

			
				return new TestDataTree(new TestDataTreeNodes(topLevelTreeNode));
			}
			catch (Exception e)
			{
			debug.Debug("exception in getTestData()" + e.ToString());
			}

			// Any failure while capturing gives null, and GetTestData turns that into an empty
			// text value.
			return null;
		}
		
		/// <summary>
		/// This method adds Children to parent node in a recursive manner.
		/// </summary>
		/// <param name="parent">TestDataTreeNode object</param>
		/// <param name="tree">GuiShell object</param>
		/// <param name="key">node key</param>
		/// <param name="selectionMode">tree selection mode</param>
		private void AddChildrenToParentNode(TestDataTreeNode parent, GuiShell tree, string key, int selectionMode)
		{
			try
			{
				// Returns the subnode keys of a node for the given node key.
				GuiCollection children = tree.GetType().InvokeMember("GetSubNodesCol",System.Reflection.BindingFlags.InvokeMethod, null, tree, new object[1]{key}) as GuiCollection;
		
				// A child that throws is logged and skipped, which leaves a null entry in the
				// array handed to SetChildren.
				TestDataTreeNode[] tempChildren = new TestDataTreeNode[children.Length];

				// Enumerate encountered child nodes
				for (int i = 0; i < children.Length; i++)
				{
					try
					{
						//get key of child
						children.Item(i);
						// check on the set text
						string text = tree.GetType().InvokeMember("GetNodeTextByKey",System.Reflection.BindingFlags.InvokeMethod, null,tree, new object[1]{children.Item(i) as string}) as string;
						// Create a tree node for the currently encountered child node.
						// Name by key & set folder to null because we will set it later
						tempChildren[i] = GetNode(parent,tree, children.Item(i) as string) as TestDataTreeNode;
						
						
						// recursion is happening - so that we can have nested list.
						AddChildrenToParentNode(tempChildren[i], tree, children.Item(i) as string, selectionMode);
					}
					catch (Exception e)
					{
						debug.Debug("exception in AddChildrenToParentNode()" + e.ToString());
					}
				}
				// Update the parent handler with the inclusion of the child
				parent.SetChildren(tempChildren);
			} 
			catch (Exception e)
			{
				debug.Debug("exception in AddChildrenToParentNode()" + e.ToString());
			}
		}
		



		/// <summary>
		/// creates a node object from a particular key.
		/// </summary>
		/// <param name="tree">GuiShell object</param>
		/// <param name="key">node key</param>
		/// <returns>TestDtaTreeNode object</returns>
		private ITestDataTreeNode GetNode(TestDataTreeNode parent, GuiShell tree, string key)
		{
			ITestDataTreeAttributes attributes = null;
			ITestDataTreeNode node = null;
			// Get the node's name
			string nodeName = key;
			// Returns the text of the node for the given node key.
			string text = tree.GetType().InvokeMember("GetNodeTextByKey",System.Reflection.BindingFlags.InvokeMethod,null,tree, new object[1]{key}) as string;
			// A node is named by its text, or by its key when the text is null or empty.
			if (text !=null && text.CompareTo("")!=0)
			{
				nodeName = text; 
			}
			
			int type = GetTreeType();
			
			try
			{
				// Each column becomes a property holding the item text. Checkbox items, item type
				// 3, are stored as "Checked" when the state is -1 and "Unchecked" otherwise, so
				// verification compares stable words.
				string[] colNames = GetColumnNames();

				// Add all properties
				MaskedPropertySet mps = new MaskedPropertySet();
				for(int i=0; i<colNames.Length; i++)
				{
					string colName = colNames[i];
					string val = GetItemText(key,colName);
					if (GetItemType(key,colName) == 3)
					{
						val = "Unchecked";
						//Gets the state of a checkbox.
						if (GetCheckBoxStateByKey(key, colName) == -1)
							val = "Checked";
					}
					mps.AddProperty(colName, val, false);
				}

				if(mps != null)
				{
					attributes = new TestDataTreeAttributes(mps);
					attributes.SetText(nodeName);
				}
				else
				{
					attributes = new TestDataTreeAttributes(nodeName);
				}
				node = new TestDataTreeNode(parent, attributes, null, false); 
			}
			catch(Exception)
			{
				// If the column data cannot be read, the node keeps only its name and has no
				// column properties.
				node = new TestDataTreeNode(parent, nodeName, null, false); 
			}

			return node;
		}

		#endregion

		#region Tree Methods

		protected object Submit(string method, string methodType, object[] pArgs)
		{
			try
			{
				// The method type is compared case-insensitively, so "Method" and "method" both
				// invoke. Any other type invokes nothing and returns null.
				if (methodType.ToLower().CompareTo("method")==0)
					return theTestObject.GetType().InvokeMember(method,System.Reflection.BindingFlags.InvokeMethod,null,theTestObject,pArgs);
				else if (methodType.ToLower().CompareTo("setproperty")==0)
					return theTestObject.GetType().InvokeMember(method,System.Reflection.BindingFlags.SetProperty,null,theTestObject,pArgs);
				else if (methodType.ToLower().CompareTo("getproperty")==0)
					return theTestObject.GetType().InvokeMember(method,System.Reflection.BindingFlags.GetProperty,null,theTestObject,pArgs);
			}
			catch (Exception e)
			{
				// Every failure of the late-bound call is rethrown as
				// UnableToPerformActionException with the member name in its message.
				throw new UnableToPerformActionException("method ="+ method + e.ToString());
			}
			return null;
		}
			
		/// <summary>
		/// Sets the current node. Scrolls the node into view.  (For SimpleTree, this method simply does nothing.)
		/// </summary>
		/// <param name="nodeKey">Specifies key of the node to be current.</param>
		public virtual void SetSelectedNodeByKey(string nodeKey)
		{
			object[] pArgs = new object[1]{nodeKey};
			Submit(PROPERTY_SELECTEDNODE,"SetProperty",pArgs);
		}
		
		/// <summary>
		/// Sets the current node. Scrolls the node into view.  (For SimpleTree, this method simply does nothing.)
		/// </summary>
		/// <param name="nodePath">Specifies Path of the node to be current.</param>
		public virtual void SetSelectedNode(Subitem nodePath)
		{
			// Path-based methods resolve the text path to a key first. An unresolvable path throws
			// SubitemNotFoundException before the control is called.
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			Submit(PROPERTY_SELECTEDNODE,"SetProperty",pArgs);
		}

		/// <summary>
		/// Specifies the top node on the visible screen.
		/// </summary>
		/// <param name="nodeKey">Specifies key of the node to be topmost.</param>
		public virtual void SetTopNodeByKey(string nodeKey)
		{
			object[] pArgs = new object[1]{nodeKey};
			Submit(PROPERTY_TOPNODE,"SetProperty",pArgs);
		}

		/// <summary>
		/// Specifies the top node on the visible screen.
		/// </summary>
		/// <param name="nodePath">Specifies path of the node to be topmost.</param>
		public virtual void SetTopNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			Submit(PROPERTY_TOPNODE,"SetProperty",pArgs);
		}
		
		/// <summary>
		/// Sets or gets the width of hierarchy header.
		/// </summary>
		/// <param name="width">Specifies the width value.</param>
		public virtual void SetHierarchyHeaderWidth(int width)
		{
			object[] pArgs = new object[1]{width};
			Submit(PROPERTY_HIERARCHYHEADERWIDTH,"SetProperty",pArgs);
		}

		/// <summary>
		/// Sets or removes the checkmark from a checkbox in a node line. In general, Checked = TRUE and Unchecked = FALSE.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		/// <param name="check">TRUE sets the checkmark. FALSE removes the checkmark.</param>
		public virtual void ChangeCheckBoxByKey(string nodeKey, string itemName, bool check)
		{
			object[] pArgs = new object[3]{nodeKey,itemName,check};
			Submit("ChangeCheckbox","Method",pArgs);
		}

		/// <summary>
		/// Sets or removes the checkmark from a checkbox in a node line. In general, Checked = TRUE and Unchecked = FALSE.
		/// </summary>
		/// <param name="nodePath">Specifies the Path of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		/// <param name="check">TRUE sets the checkmark. FALSE removes the checkmark.</param>
		public virtual void ChangeCheckBox(Subitem nodePath, string itemName, bool check)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[3]{nodeKey,itemName,check};
			Submit("ChangeCheckbox","Method",pArgs);
		}

		/// <summary>
		/// Defines  the behavior of a   click on a certain link item. 
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void ClickLinkByKey(string nodeKey, string itemName)
		{
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("ClickLink","Method",pArgs);
		}

		/// <summary>
		/// Defines  the behavior of a   click on a certain link item. 
		/// </summary>
		/// <param name="nodePath">Specifies the Path of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void ClickLink(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("ClickLink","Method",pArgs);
		}

		/// <summary>
		/// Collapses an expanded node.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		public virtual void CollapseNodeByKey(string nodeKey)
		{
			object[] pArgs = new object[1]{nodeKey};
			Submit("CollapseNode","Method",pArgs);
		}

		/// <summary>
		/// Collapses an expanded node.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		public virtual void CollapseNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			Submit("CollapseNode","Method",pArgs);
		}
		/// <summary>
		/// Opens the standard context menu.
		/// </summary>
		public virtual void DefaultContextMenu()
		{
			Submit("DefaultContextMenu","Method",null);
		}

		/// <summary>
		/// Defines  the behavior of a   double click on a certain item. 
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void DoubleClickItemByKey(string nodeKey, string itemName)
		{
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("DoubleClickItem","Method",pArgs);
		}

		/// <summary>
		/// Defines  the behavior of a   double click on a certain item. 
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void DoubleClickItem(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("DoubleClickItem","Method",pArgs);
		}

		/// <summary>
		/// Defines  the behavior of a   double click on a certain node.
		/// </summary>
		/// <param name="nodePath">Specifies the key of the node.</param>
		public virtual void DoubleClickNode(Subitem nodePath)
		{
			object[] pArgs = new object[1]{GetKeyFromSubitemPath((nodePath as List))};
			Submit("DoubleClickNode","Method",pArgs);
		}
		public virtual void DoubleClickNodeByKey(string nodeKey)
		{
			Invoke("DoubleClickNodeByKey", null, new object[] { nodeKey });
		}
		/// <summary>
		/// Adjusts the visible part of the horizontal scroll bar of a node.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void EnsureVisibleHorizontalItemByKey(string nodeKey, string itemName)
		{
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("EnsureVisibleHorizontalItem","Method",pArgs);
		}
		/// <summary>
		/// Adjusts the visible part of the horizontal scroll bar of a node.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void EnsureVisibleHorizontalItem(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("EnsureVisibleHorizontalItem","Method",pArgs);
		}

		/// <summary>
		/// Expands a node.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		public virtual void ExpandNodeByKey(string nodeKey)
		{
			object[] pArgs = new object[1]{nodeKey};
			Submit("ExpandNode","Method",pArgs);
		}
		/// <summary>
		/// Expands a node.
		/// </summary>
		/// <param name="nodePath">Specifies the key of the node.</param>
		public virtual void ExpandNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			Submit("ExpandNode","Method",pArgs);
		}

		/// <summary>
		/// Finds the key of a node using its path.
		/// </summary>
		/// <param name="path">Specifies the path of the node that is to be searched.</param>
		/// <returns>Node Key is returned.</returns>
		public virtual object FindNodeKeyByPath(string path)
		{
			object[] pArgs = new object[1]{path};
			return Submit("FindNodeKeyByPath","Method",pArgs);
		}
		/// <summary>
		/// Finds the key of a node using its path.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node that is to be searched.</param>
		/// <returns>Node Key is returned.</returns>
		public virtual object FindNodeKeyByPath(Subitem nodePath)
		{
			return GetKeyFromSubitemPath(nodePath as List);
		}

		/// <summary>
		/// Gets the state of a checkbox.
		/// </summary>
		/// <param name="nodekey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		/// <returns>CheckBox State returned is 0 - unchecked, -1 - checked</returns>
		public virtual int GetCheckBoxStateByKey(string nodekey, string itemName)
		{
			object[] pArgs = new object[2]{nodekey,itemName};
			// The control reports 0 for unchecked and -1 for checked. GetNode relies on the -1
			// value.
			return (int)Submit("GetCheckBoxState","Method",pArgs);
		}
		/// <summary>
		/// Gets the state of a checkbox.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		/// <returns>CheckBox State returned is 0 - unchecked, -1 - checked</returns>
		public virtual int GetCheckBoxState(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[2]{nodeKey,itemName};
			return (int)Submit("GetCheckBoxState","Method",pArgs);
		}
	
		/// <summary>
		/// Gets all node keys in a column. This method applies to TableTree only.
		/// </summary>
		/// <param name="colName">Specifies the name of the column.</param>
		/// <returns>A string array of the Column names is returned.</returns>
		public virtual string[]  GetColumnCol(string colName)
		{
			object[] pArgs = new object[1]{colName};
			object col = Submit("GetColumnCol","Method",pArgs);
			// The count is read by late binding on the returned object before the elements are
			// copied.
			int count = (int) col.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, col, null);
			GuiCollection gcol = col as GuiCollection;
			string[] colnames = new string[count];
			for(int i=0; i<count; i++)
			{
				colnames[i] = gcol.ElementAt(i) as string;
			}
			return colnames;
		}

		/// <summary>
		/// Specifies a collection of column descriptions.
		/// </summary>
		/// <returns>Column Headers are returned.</returns>
		public virtual string[] GetColumnHeaders()
		{
			GuiCollection colheaders = (GuiCollection) Submit("GetColumnHeaders","Method",null);
			string[] colnames = new string[colheaders.Count];
			for(int i=0; i<colheaders.Count; i++)
			{
				colnames[i] = colheaders.ElementAt(i) as string;
			}
			return colnames;
		}
	
		/// <summary>
		/// Specifies a collection of actual names of the columns.
		/// </summary>
		/// <returns>A string array containing the columnnames is returned.</returns>
		public virtual string[] GetColumnNames()
		{
			object cols = Submit("GetColumnNames","Method",null);
			int count = (int) cols.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, cols, null);
			string[] colnames = new string[count];
			GuiCollection gcol = cols as GuiCollection;
			for(int i=0; i<count; i++)
			{
				colnames[i] = gcol.ElementAt(i) as string;
			}
			return colnames;
		}

		/// <summary>
		/// Specifies a collection of column descriptions.
		/// </summary>
		/// <returns>A string list of Column header titles is returned.</returns>
		public virtual string[] GetColumnTitles()
		{
			GuiCollection coltitles = (GuiCollection) Submit("GetColumnTitles","Method",null);
			string[] colnames = new string[coltitles.Count];
			for(int i=0; i<coltitles.Count; i++)
			{
				colnames[i] = coltitles.ElementAt(i) as string;
			}
			return colnames;
		}

		/// <summary>
		/// Returns the column title of a particular column in a particular row by its unique name.
		/// </summary>
		/// <param name="columnKey">Specifies the Name of the column.</param>
		/// <returns>Title of the column</returns>
		public virtual string GetColumnTitleFromName(string columnKey)
		{
			object[] pArgs = new object[1]{columnKey};
			try
			{
				// Any failure gives null, which GetColumnNameFromTitle treats as no match.
				return (string)Submit("GetColumnTitleFromName","Method",pArgs);
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Determines the key of the node that the cursor is focused on.
		/// </summary>
		/// <returns>Key of the node is returned.</returns>
		public virtual string GetFocusedNodeKey()
		{
			return (string)Submit("GetFocusedNodeKey", "Method", null);
		}
		
		/// <summary>
		/// Specifies the key of the next node. This node has the same nesting depth as the node for
		///  the key preceding parameter NodeKey. However, no children of the preceding node are searched.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <returns>Node Key is returned.</returns>
		public virtual string GetNextNodeKeyByKey(string nodeKey)
		{
			object[] pArgs = new object[1]{nodeKey};
			return (string)Submit("GetNextNodeKey","Method",pArgs);
		}
		/// <summary>
		/// Specifies the key of the next node. This node has the same nesting depth as the node for
		///  the key preceding parameter NodeKey. However, no children of the preceding node are searched.
		/// </summary>
		/// <param name="nodePath">Specifies the key of the node.</param>
		/// <returns>Node Key is returned.</returns>
		public virtual string GetNextNodeKey(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			return (string)Submit("GetNextNodeKey","Method",pArgs);
		}

		/// <summary>
		/// Returns the number of child nodes.
		/// </summary>
		/// <param name="key">Specifies the key of the parent node.</param>
		/// <returns>Number of Children are returned.</returns>
		public virtual int GetNodeChildrenCount(string key)
		{
			object[] pArgs = new object[1]{key};
			return (int)Submit("GetNodeChildrenCount","Method",pArgs);
		}
		/// <summary>
		/// Returns the number of child nodes.
		/// </summary>
		/// <param name="Path">Specifies the path of the parent node.</param>
		/// <returns>Number of Children are returned.</returns>
		public virtual int GetNodeChildrenCountByPath(string Path)
		{
			object[] pArgs = new object[1]{Path};
			return (int)Submit("GetNodeChildrenCountByPath","Method",pArgs);
		}
		/// <summary>
		/// Returns the number of child nodes.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the parent node.</param>
		/// <returns>Number of Children are returned.</returns>
		public virtual int GetNodeChildrenCountByPath(Subitem nodePath)
		{
			string nodekey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodekey};
			// This overload resolves the path to a key and then calls the key-based
			// GetNodeChildrenCount.
			return (int)Submit("GetNodeChildrenCount","Method",pArgs);
		}

		/// <summary>
		/// Returns the key of a node using its path.
		/// </summary>
		/// <param name="path">Specifies the path of the node whose key is to be searched.</param>
		/// <returns>Node Key is returned</returns>
		public virtual string GetNodeKeyByPath(string path)
		{
			object[] pArgs = new object[1]{path};
			return (string)Submit("GetNodeKeyByPath","Method",pArgs);
		}
		/// <summary>
		/// Returns the key of a node using its path.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node whose key is to be searched.</param>
		/// <returns>Node Key is returned</returns>
		public virtual string GetNodeKeyByPath(Subitem nodePath)
		{
			return GetKeyFromSubitemPath(nodePath as List);
		}
		/// <summary>
		/// Specifies the path of a node.
		/// </summary>
		/// <param name="key">Specifies the key of the node.</param>
		/// <returns>Node Path is returned</returns>
		public virtual string GetNodePathByKey(string key)
		{
			object[] pArgs = new object[1]{key};
			return (string)Submit("GetNodePathByKey","Method",pArgs);
		}

		/// <summary>
		/// Specifies a collection of node keys for the top node level.
		/// </summary>
		/// <returns>A string array of node keys for the top node level.</returns>
		public virtual string[] GetNodesCol()
		{
			object nodes = Submit("GetNodesCol","Method",null);
			int count = (int) nodes.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, nodes, null);
			string[] nodekeys = new string[count];
			GuiCollection gcol = nodes as GuiCollection;
			for(int i=0; i<count; i++)
			{
				nodekeys[i] = gcol.ElementAt(i) as string;
			}
			return nodekeys;
		}
		/// <summary>
		/// Returns the text of a node.
		/// </summary>
		/// <param name="key">Specifies the key of the node.</param>
		/// <returns>Text of the node is returned</returns>
		public virtual string GetNodeTextByKey(string key)
		{
			object[] pArgs = new object[1]{key};
			return (string)Submit("GetNodeTextByKey","Method",pArgs);
		}

		/// <summary>
		/// Returns the text of a node.
		/// </summary>
		/// <param name="path">Specifies the path of the node.</param>
		/// <returns>Text of the node is returned</returns>
		public virtual string GetNodeTextByPath(string path)
		{
			object[] pArgs = new object[1]{path};
			return (string)Submit("GetNodeTextByPath","Method",pArgs);
		}

		/// <summary>
		/// Returns the keys of all selected nodes.
		/// </summary>
		/// <returns>An array of node keys is returned.</returns>
		public virtual object GetSelectedNodes()
		{
			return Submit("GetSelectedNodes","Method",null);
		}
		/// <summary>
		/// Specifies a collection of node keys for the subnodes of a given parent node.
		/// </summary>
		/// <param name="path">Specifies the parent node path.</param>
		/// <returns>A string array of node keys for the children of the specified parent node path.</returns>
		public virtual string[] GetSubNodesCol(string path)
		{
			object[] pArgs = new object[1]{path};
			object subNodes = Submit("GetSubNodesCol","Method",pArgs);
			int count = (int) subNodes.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, subNodes, null);
			string[] subNodeNames = new string[count];
			GuiCollection gcol = subNodes as GuiCollection;
			for(int i=0; i<count; i++)
			{
				subNodeNames[i] = gcol.ElementAt(i) as string;
			}
			return subNodeNames;
		}
		/// <summary>
		/// Returns the type of the current tree.
		/// </summary>
		/// <returns>Tree type.</returns>
		public virtual int GetTreeType()
		{
			return (int)Submit("GetTreeType","Method",null);
		}
		public virtual int GetSelectionMode()
		{
			return (int)Invoke("GetSelectionMode", null, new object[0]);
		}
		/// <summary>
		/// Returns the text of the item in that column of the node with that key.
		/// </summary>
		public virtual string GetItemText(string key, string name)
		{
			return (string)Invoke("GetItemText", null, new object[] { key, name });
		}
		/// <summary>
		/// Returns the icon of a particular item at a specific node.
		/// </summary>
		/// <param name="key">Specifies the key of the node.</param>
		/// <param name="name">Specifies the name of the column.</param>
		/// <returns>Item Type is returned</returns>
		public virtual int GetItemType(string key, string name)
		{
			object[] pArgs = new object[2]{key,name};
			return (int)Submit("GetItemType","Method",pArgs);
		}

		/// <summary>
		/// Returns whether a node has subnodes.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <returns>TRUE, node has subnodes; FALSE, node has no subnodes </returns>
		public virtual bool IsFolder(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			return (bool)Submit("IsFolder","Method",pArgs);
		}
		/// <summary>
		/// Returns whether a node is able to have subnodes.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <returns>TRUE, node can have subnodes; FALSE, node cannot have subnodes</returns>
		public virtual bool IsFolderExpandable(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			return (bool)Submit("IsFolderExpandable","Method",pArgs);
		}
		/// <summary>
		/// Returns whether a node is expanded or collapsed or is not expandable.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <returns>TRUE, node is expanded; FALSE, node is either collapsed or not expandable</returns>
		public virtual bool IsFolderExpanded(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			return (bool)Submit("IsFolderExpanded","Method",pArgs);
		}
		/// <summary>
		/// Open the context menu available for certain tree item.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void ItemContextMenuByKey(string nodeKey, string itemName)
		{
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("ItemContextMenu","Method",pArgs);
		}
		/// <summary>
		/// Open the context menu available for certain tree item.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void ItemContextMenu(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("ItemContextMenu","Method",pArgs);
		}

		/// <summary>
		/// Opens the standard context menu belonging to a node.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		public virtual void NodeContextMenuByKey(string nodeKey)
		{
			object[] pArgs = new object[1]{nodeKey};
			Submit("NodeContextMenu","Method",pArgs);
		}
		/// <summary>
		/// Opens the standard context menu belonging to a node.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		public virtual void NodeContextMenu(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			Submit("NodeContextMenu","Method",pArgs);
		}
		/// <summary>
		/// Defines  the behavior of  a   click on a certain pushbutton. 
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void PressButtonByKey(string nodeKey, string itemName)
		{
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("PressButton","Method",pArgs);
		}
		/// <summary>
		/// Defines  the behavior of  a   click on a certain pushbutton. 
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void PressButton(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("PressButton","Method",pArgs);
		}
		/// <summary>
		/// Allows pressing column header.
		/// </summary>
		/// <param name="headerName">Specifies the name of the header.</param>
		public virtual void PressHeader(string headerName)
		{
			object[] pArgs = new object[1]{headerName};
			Submit("PressHeader","Method",pArgs);
		}
		/// <summary>
		/// Allows pressing navigational key presses.
		/// </summary>
		/// <param name="key">Specifies the key name. Can be one of the navigational keys, for example a cursor key.</param>
		public virtual void PressKey(string key)
		{
			object[] pArgs = new object[1]{key};
			Submit("PressKey","Method",pArgs);
		}

		/// <summary>
		/// Selects the column with the passed name.
		/// </summary>
		/// <param name="columnName">Specifies the name of the column.</param>
		public virtual void SelectColumn(string columnName)
		{
			object[] pArgs = new object[1]{columnName};
			Submit("SelectColumn","Method",pArgs);
		}
		/// <summary>
		/// Returns the currently selected item column.
		/// </summary>
		/// <returns>Specifies the name of the column.</returns>
		public virtual string SelectedItemColumn()
		{
			return (string)Submit("SelectedItemColumn","Method",null);
		}
		/// <summary>
		/// Returns the key of the currently selected node.
		/// </summary>
		/// <returns>Key of the selected node.</returns>
		public virtual string SelectedItemNode()
		{
			return (string)Submit("SelectedItemNode","Method",null);
		}
		/// <summary>
		/// Defines  the behavior of a   click on a certain item.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void SelectItemByKey(string nodeKey, string itemName)
		{
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("SelectItem","Method",pArgs);
		}
		/// <summary>
		/// Defines  the behavior of a   click on a certain item.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		public virtual void SelectItem(Subitem nodePath, string itemName)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[2]{nodeKey,itemName};
			Submit("SelectItem","Method",pArgs);
		}

		/// <summary>
		/// Selects a node in the tree control. If a node is select it will be unselected. 
		/// To add another node to the selection set UnselectAll.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		public virtual void SelectNodeByKey(string nodeKey)
		{
			object[] pArgs = new object[1]{nodeKey};
			Submit("SelectNode","Method",pArgs);
		}

		/// <summary>
		/// Selects a node in the tree control. If a node is select it will be unselected. 
		/// To add another node to the selection set UnselectAll.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		public virtual void SelectNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			Submit("SelectNode","Method",pArgs);
		}
		/// <summary>
		/// Sets or removes the checkmark from a checkbox in a node line. In general, Checked = TRUE and Unchecked = FALSE.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		/// <param name="state">TRUE sets the checkmark. FALSE removes the checkmark.</param>
		public virtual void SetCheckBoxStateByKey(string nodeKey, string itemName, int state)
		{
			object[] pArgs = new object[3]{nodeKey,itemName,state};
			Submit("SetCheckBoxState","Method",pArgs);
		}

		/// <summary>
		/// Sets or removes the checkmark from a checkbox in a node line. In general, Checked = TRUE and Unchecked = FALSE.
		/// </summary>
		/// <param name="nodePath">Specifies the name of the node.</param>
		/// <param name="itemName">Specifies the name of the column.</param>
		/// <param name="state">TRUE sets the checkmark. FALSE removes the checkmark.</param>
		public virtual void SetCheckBoxState(Subitem nodePath, string itemName, int state)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[3]{nodeKey,itemName,state};
			Submit("SetCheckBoxState","Method",pArgs);
		}
			
		/// <summary>
		/// Sets or gets the column width.
		/// </summary>
		/// <param name="columnName">Specifies the name of the column.</param>
		/// <param name="width">Specifies the width value of the column.</param>
		public virtual void SetColumnWidth(string columnName, int width)
		{
			object[] pArgs = new object[2]{columnName,width};
			Submit("SetColumnWidth","Method",pArgs);
		}

		/// <summary>
		/// Removes the selection from all nodes.
		/// </summary>
		public virtual void UnselectAll()
		{
			Submit("UnselectAll","Method",null);
		}

		/// <summary>
		/// Deselects a column.
		/// </summary>
		/// <param name="columnName">Specifies the name of the column.</param>
		public virtual void UnselectColumn(string columnName)
		{
			object[] pArgs = new object[1]{columnName};
			Submit("UnselectColumn","Method",pArgs);
		}
		/// <summary>
		/// Deletes the selection of a particular selected node.
		/// </summary>
		/// <param name="nodeKey">Specifies the key of the node.</param>
		public virtual void UnselectNodeByKey(string nodeKey)
		{
			object[] pArgs = new object[1]{nodeKey};
			Submit("UnselectNode","Method",pArgs);
		}
		/// <summary>
		/// Deletes the selection of a particular selected node.
		/// </summary>
		/// <param name="nodePath">Specifies the path of the node.</param>
		public virtual void UnselectNode(Subitem nodePath)
		{
			string nodeKey = GetKeyFromSubitemPath(nodePath as List);
			object[] pArgs = new object[1]{nodeKey};
			Submit("UnselectNode","Method",pArgs);
		}

		/// <summary>
		/// This method gets the raw column name for a given column title
		/// </summary>
		/// <param name="columnTitle">Specifies the title of the column</param>
		/// <returns>Raw Column name for the given column title</returns>
		public string GetColumnNameFromTitle(string columnTitle)
		{
			string[] colNames = GetColumnNames();
			for(int i=0; i<colNames.Length; i++)
			{
				// The first column whose title equals the given title wins. Null is returned when
				// no column matches.
				if (columnTitle.Equals(GetColumnTitleFromName(colNames[i])))
				{
					return colNames[i];
				}
			}
			return null;
		}


		#endregion
	}
}
