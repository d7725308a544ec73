/*
 * Drives a Siebel tree control through the Siebel object wrapper: every action turns a tree node
 * into a dotted, one-based position string such as "1.3.2" and submits a named command with that
 * position to the wrapper's ODS handle. Callers can name a node with a Text list of names, an
 * Index list of zero-based indexes, a single node name, or a name path joined by "->". Private
 * converters turn each of these into the dotted form, querying the live tree with GetTreeItemName,
 * GetChildCount, IsExpanded and IsExists as they walk. GetMethodSpecification turns recorded
 * positions back into name lists, and GetTestData builds a verification-point snapshot by reading
 * every node recursively from position "1". A static flag, set only around text-path resolution in
 * Expand and Select, lets the walk expand collapsed ancestors.
 */
using System;
using System.Collections;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for the Siebel tree control.
	/// </summary>
	public class SiebTreeProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Test data type key: GetTestData answers only this key, and GetTestDataTypes advertises
		/// it with the description below.
		/// </summary>
		protected const string TESTDATA_TREE = "tree"; 
		/// <summary>
		/// Localized description paired with the tree key in GetTestDataTypes.
		/// </summary>
		protected readonly string TESTDATA_TREE_DESCRIPTION = Message.Fmt("siebel.tree.datavp_treenodes"); 
		/// <summary>
		/// Property names reported through GetPropertyNames; the array is static, so one array
		/// serves every tree proxy.
		/// </summary>
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName", "ActiveTreeItem"};
		/// <summary>
		/// When true, ConvertFromStringPathToIndexPath expands the collapsed ancestors it has to
		/// walk through and collapses the first of them again if the lookup fails. It is static, so
		/// all tree proxies share it, and only Expand(Subitem) and Select(Subitem) set it, around
		/// their text-path conversion.
		/// </summary>
		private static bool isToExpand = false;

		public SiebTreeProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject)
		{
			Log("SiebTreeProxy created:" + GetObjectClassName());
		}

		public override string GetTestObjectClassName()
		{
			return SIEBTREEOBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "Tree";
		}

		/// <summary>
		/// Reported as always enabled, and IsShowing as always showing; neither answer queries the
		/// control.
		/// </summary>
		public override bool IsEnabled()
		{
			return true;
		}

		public override bool IsShowing()
		{
			return true;
		}


		/// <summary>
		/// Records a Select on the ActiveTreeItem value as a datapool reference, using "" when the
		/// property is absent or not a string. GetProperties is called before the specification is
		/// built, and its result is discarded.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			// return the Select of Active TreeItem if present..
			string activeTreeItem = GetProperty("ActiveTreeItem") as string;
			if(activeTreeItem == null)
				activeTreeItem = "";

			// Upon playback, we want to call this object function Select() on the 
			// corresponding test object and pass in the datapool 
			// value specified as datapool-ref
			GetProperties();

			return MethodSpecification.ProxyMethod(this, "Select", new object[] {MethodSpecification.DatapoolRef(activeTreeItem)});
			
		}

		/// <summary>
		/// Child count of the node at a dotted position. Returns -1 when the wrapper is missing or
		/// the control replies null, and throws SiebelSubitemNotFoundException for an empty or
		/// nonexistent position; the existence check costs one extra round trip.
		/// </summary>
		public int GetChildCount(string Position)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::GetChildCount testObj is null. returning");
				return -1;
			}
			
			if(Position.CompareTo("") == 0 || !IsExists(Position))
				throw new SiebelSubitemNotFoundException("SiebTree.GetChildCount(), Subitem \"" + Position + "\" is not found");


			object result = this.Submit(objWrapper.ODS, "GetChildCount", new object[]{Position});
			
			if(result == null)
				return -1;
		
			return (int) result;
		}

		/// <summary>
		/// Same as the string overload but takes a Subitem path, which must be a List. Unlike the
		/// string overload, a missing wrapper yields 0 rather than -1.
		/// </summary>
		public int GetChildCount(Subitem path)
		{
			List subitems = path as List;

			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return 0;
			}
			
			string position = "";

			// Only the first subitem decides how the whole path is read: Text means node names and
			// Index means zero-based indexes. Any other kind leaves the position empty, which is
			// then reported as not found.
			Subitem o = subitems.GetSubitem(0);

			// For example, Index subitems 0, 2, 1 become "1.3.2", while a Text path goes through
			// the "->" name walk.
			if (o is Text)
				position = ConvertFromListPathToIndexPath(path as List);
			else if (o is Index)
				position = ConvertFromIndexPathToIndexStringPath(path as List);
			else
				position = "";
			
			if(position.CompareTo("") == 0 || !IsExists(position))
				throw new SiebelSubitemNotFoundException("SiebTree.GetChildCount(), Subitem \"" + subitems.GetPath() + "\" is not found");


			object result = this.Submit(objWrapper.ODS, "GetChildCount", new object[]{position});
			
			if(result == null)
				return -1;
		
			return (int) result;				
		}

		/// <summary>
		/// Name of the node a Subitem path resolves to. Returns null without a wrapper and "" when
		/// the control replies null, and throws if the path cannot be resolved or the node does not
		/// exist.
		/// </summary>
		public string GetTreeItemName(Subitem path)
		{
			List subitems = path as List;

			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return null;
			}
			
			string position = "";

			Subitem o = subitems.GetSubitem(0);

			if (o is Text)
				position = ConvertFromListPathToIndexPath(path as List);
			else if (o is Index)
				position = ConvertFromIndexPathToIndexStringPath(path as List);
			else
				position = "";
			
			if(position.CompareTo("") == 0 || !IsExists(position))
				throw new SiebelSubitemNotFoundException("SiebTree.GetTreeItemName(), Subitem \"" + subitems.GetPath()+ "\" is not found");


			object result = this.Submit(objWrapper.ODS, "GetTreeItemName", new object[]{position});
			
			if(result == null)
				return "";
		
			return (string) result;
		}

		/// <summary>
		/// Name at a dotted position, with no existence check. The converters call this while
		/// probing positions that may lie past the last child, and they wrap those calls in
		/// try/catch. Returns null without a wrapper and "" for a null reply.
		/// </summary>
		public string GetTreeItemName(string Position)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::GetTreeItemName testObj is null. returning");
				return null;
			}


			object result = this.Submit(objWrapper.ODS, "GetTreeItemName", new object[]{Position});

			if(result == null)
				return "";
		
			return (string) result;
		}

		/// <summary>
		/// Sends the page command with no arguments; nothing here tracks which page is shown.
		/// </summary>
		public void NextPage()
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::NextPage testObj is null. returning");
				return;
			}

			base.Submit(objWrapper.ODS, "NextPage", null);
		}

		public void PreviousPage()
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::PreviousPage testObj is null. returning");
				return;
			}

			base.Submit(objWrapper.ODS, "PreviousPage", null);
		}

		/// <summary>
		/// Expands the node a Subitem path names. For a Text path, isToExpand is raised for the
		/// length of the conversion, so collapsed ancestors along the path are expanded while names
		/// are matched. An Index path is converted arithmetically, and its ancestors are not
		/// touched.
		/// </summary>
		public void Expand(Subitem path)
		{
			List subitems = path as List;

			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return;
			}
			
			string position = "";

			Subitem o = subitems.GetSubitem(0);

			if (o is Text)
			{
				isToExpand = true;
				position = ConvertFromListPathToIndexPath(path as List);
				isToExpand = false;
			}
			else if (o is Index)
				position = ConvertFromIndexPathToIndexStringPath(path as List);
			else
				position = "";

			
			if(position.CompareTo("") == 0 || !IsExists(position))
				throw new SiebelSubitemNotFoundException("SiebTree.Expand(), Subitem \"" + subitems.GetPath() + "\" is not found");


			this.Submit(objWrapper.ODS, "Expand", new object[]{position});
		}

		/// <summary>
		/// Text paths are resolved here without expanding anything. Below a collapsed ancestor,
		/// only that ancestor's first child is tried, and any other name is reported as not found.
		/// </summary>
		public void Collapse(Subitem path)
		{
			List subitems = path as List;

			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return;
			}
			
			string position = "";

			Subitem o = subitems.GetSubitem(0);

			if (o is Text)
				position = ConvertFromListPathToIndexPath(path as List);
			else if (o is Index)
				position = ConvertFromIndexPathToIndexStringPath(path as List);
			else
				position = "";
			
			if(position.CompareTo("") == 0 || !IsExists(position))
				throw new SiebelSubitemNotFoundException("SiebTree.Collapse(), Subitem \"" + subitems.GetPath()+ "\" is not found");


			this.Submit(objWrapper.ODS, "Collapse", new object[]{position});
		}

		/// <summary>
		/// Accepts either a bare node name, found by depth-first search under "1", or a "-&gt;"
		/// name path. Unlike the Subitem overload, it does not call IsExists or raise isToExpand,
		/// so a path through a collapsed node is matched only against first children.
		/// </summary>
		public void Select(string ItemNodeName)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return;
			}

			string position = ConvertTreeItemNodeNameToIndexNotation(ItemNodeName);

			if(position.CompareTo("") == 0)
				throw new SiebelSubitemNotFoundException("SiebTree.Select(), Subitem \"" + ItemNodeName + "\" is not found");

			this.Submit(objWrapper.ODS, "Select", new object[]{position});
		}

		/// <summary>
		/// Follows the same flow as Expand(Subitem), including raising isToExpand for Text paths,
		/// so selecting a deep node by name expands its ancestors first.
		/// </summary>
		public void Select(Subitem path)
		{
			List subitems = path as List;

			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return;
			}
			
			string position = "";

			Subitem o = subitems.GetSubitem(0);

			if (o is Text)
			{
				isToExpand = true;
				position = ConvertFromListPathToIndexPath(path as List);
				isToExpand = false;
			}
			else if (o is Index)
				position = ConvertFromIndexPathToIndexStringPath(path as List);
			else
				position = "";

			
			if(position.CompareTo("") == 0 || !IsExists(position))
				throw new SiebelSubitemNotFoundException("SiebTree.Select(), Subitem \"" + subitems.GetPath() + "\" is not found");


			this.Submit(objWrapper.ODS, "Select", new object[]{position});
		}

		/// <summary>
		/// Returns false for a missing wrapper or a non-bool reply, but throws when the path does
		/// not resolve or the node does not exist.
		/// </summary>
		public bool IsExpanded(Subitem path)
		{
			List subitems = path as List;

			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return false;
			}
			
			string position = "";

			Subitem o = subitems.GetSubitem(0);

			if (o is Text)
				position = ConvertFromListPathToIndexPath(path as List);
			else if (o is Index)
				position = ConvertFromIndexPathToIndexStringPath(path as List);
			else
				position = "";

			if(position.CompareTo("") == 0 || !IsExists(position))
				throw new SiebelSubitemNotFoundException("SiebTree.IsExpanded(), Subitem \"" + subitems.GetPath() + "\" is not found");

			object result = this.Submit(objWrapper.ODS, "IsExpanded", new object[]{position});
			
			if(result == null || !(result is bool))
				return false;
		
			return (bool) result;
		}

		/// <summary>
		/// Same resolution and error rules as IsExpanded(Subitem), querying selection instead.
		/// </summary>
		public bool IsSelected(Subitem path)
		{
			List subitems = path as List;

			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return false;
			}
			
			string position = "";

			Subitem o = subitems.GetSubitem(0);

			if (o is Text)
				position = ConvertFromListPathToIndexPath(path as List);
			else if (o is Index)
				position = ConvertFromIndexPathToIndexStringPath(path as List);
			else
				position = "";

			if(position.CompareTo("") == 0 || !IsExists(position))
				throw new SiebelSubitemNotFoundException("SiebTree.IsSelected(), Subitem \"" + subitems.GetPath() + "\" is not found");
		
			object result = this.Submit(objWrapper.ODS, "IsSelected", new object[]{position});
		
			if(result == null || !(result is bool))
				return false;

			return (bool) result;
		}

        /// <summary>
        /// Existence test that does not throw for an unresolvable path: an empty conversion result
        /// returns false before anything is submitted.
        /// </summary>
        public bool IsExists(Subitem path)
        {
            List subitems = path as List;

            SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;

            if (objWrapper == null)
            {
                Log("SiebTree::Select testObj is null. returning");
                return false;
            }

            string position = "";

            Subitem o = subitems.GetSubitem(0);

            if (o is Text)
                position = ConvertFromListPathToIndexPath(path as List);
            else if (o is Index)
                position = ConvertFromIndexPathToIndexStringPath(path as List);
            else
                position = "";

            if (position.CompareTo("") == 0)
                return false;

            object result = this.Submit(objWrapper.ODS, "IsExists", new object[] { position });

            if (result == null || !(result is bool))
                return false;

            return (bool)result;
        }

        /// <summary>
        /// Private dotted-position variants used by the name-path walk; they submit directly
        /// without resolving or validating the position.
        /// </summary>
        private void Expand(string position)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return;
			}
					

			this.Submit(objWrapper.ODS, "Expand", new object[]{position});
		}

		private void Collapse(string position)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return;
			}
			
		
			this.Submit(objWrapper.ODS, "Collapse", new object[]{position});
		}

		/// <summary>
		/// A null or non-bool reply counts as not expanded, which makes the walk skip reading the
		/// child count.
		/// </summary>
		private bool IsExpanded(string position)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return false;
			}
			
		
			object result = this.Submit(objWrapper.ODS, "IsExpanded", new object[]{position});
			
			if(result == null || !(result is bool))
				return false;
		
			return (bool) result;
		}

		/// <summary>
		/// Called by the public methods after conversion and by GetChildCount(string); only a bool
		/// true reply counts as present.
		/// </summary>
		private bool IsExists(string position)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebTree::Select testObj is null. returning");
				return false;
			}
			
            
			object result = this.Submit(objWrapper.ODS, "IsExists", new object[]{position});
			
			if(result == null || !(result is bool))
				return false;
		
			return (bool) result;
		}

		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}

		/// <summary>
		/// Turns a recorded command whose first argument is a dotted position into a script call.
		/// The position is converted into the names read from the live tree at each of its
		/// prefixes. For example, "1.3.2" becomes the names at "1", "1.3" and "1.3.2". A command
		/// with no arguments is recorded with an empty argument array.
		/// </summary>
		protected override MethodSpecification GetMethodSpecification(string method, object[] args, ScriptCommandFlags flags)
		{
			if (args != null && args.Length > 0)
			{
				string position = (string)args[0];

				List l = ConvertFromIndexStringToListPath(position);

				if(l.GetSubitem(0) is Index)
				{
					Subitem[] tokensSub = l.GetSubitems();
					int cnt = tokensSub.GetLength(0);
					Index[] indexes = new Index[cnt];
					MethodSpecification args2;

					for(int i = 0; i < cnt; i++)
					{
						indexes[i] = (tokensSub[i] as Index);
					}

					// More than four indexes go into an explicit Subitem array constructor; four
					// or fewer are passed to AtList as separate arguments.
					if (tokensSub != null && tokensSub.Length > 4)
						args2 = MethodSpecification.ScriptMethod("AtList", new object[]{MethodSpecification.ArrayConstructor("Subitem", indexes)});
					else
						args2 = MethodSpecification.ScriptMethod("AtList", indexes);

					return MethodSpecification.ProxyMethod(this, method, new object[]{args2});
				}
				else
					return MethodSpecification.ProxyMethod(this, method, new object[]{l});
			}

			return MethodSpecification.ProxyMethod(this, method, new object[] {});
		}

		/// <summary>
		/// Returns null for any test data type other than "tree" or when the wrapper is missing;
		/// otherwise it snapshots the whole tree through the wrapper's ODS handle.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{	
			Log("GetTestData called:" + testDataType);
			
			if(testDataType != TESTDATA_TREE)
				return null;

			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject; 

			if(objWrapper == null)
			{
				return null;
			}

			string treeOds = objWrapper.ODS;		
			
			return getTreeData(treeOds);
						
		}

		public override Hashtable GetTestDataTypes()
		{
			Log("GetTestDataTypes called");
			return new HashtableEx {{TESTDATA_TREE, TESTDATA_TREE_DESCRIPTION}};
		}





		// for Siebel treeitem

		private string ConvertTreeItemNodeNameToIndexNotation(string ItemNodeName)
		{
			// A "->" after the first character marks a name path; otherwise the text is one node
			// name, searched for depth-first. Either way, "" means not found.
			if (ItemNodeName.IndexOf("->") > 0)
				return ConvertFromStringPathToIndexPath(ItemNodeName);

			return FindTreeItemNodeWithIndexNotationRecursively(ItemNodeName, "1");
		}

		/**
		* This function will do the recursion until it finds any match for '<tt>TreeNodeName'</tt>
		* node name within the siebel tree control
		* <p>
		* Navigation of the Siebel tree will be done using <tt>'GetChildCount'</tt>, <tt>'GetTreeItemName'</tt>
		* Siebel OM API's.
		* <p>
		* This function will be called by <tt>'ConvertTreeItemNodeNameToIndexNotation'</tt> function
		*/
		private string FindTreeItemNodeWithIndexNotationRecursively(string ItemNodeName, string TreeNodeIndex)
		{
			
			// Preorder search: a node is checked before its children, and children are visited in
			// order 1..n, so the first match in that order wins. For example, a name found at both
			// "1.1.4" and "1.2" resolves to "1.1.4". Starting from "1", siblings of the first root
			// are never visited.
			if (ItemNodeName.CompareTo(GetTreeItemName(TreeNodeIndex)) == 0)
				return TreeNodeIndex;

			// GetChildCount throws if this position no longer exists and returns -1 for a null
			// reply, in which case the loop does not run.
			int cnt = GetChildCount(TreeNodeIndex);

			for (int i = 1; i <= cnt; ++i)
			{
				string treeNodeIndex = TreeNodeIndex + "." + i;
				string childNodePosition = FindTreeItemNodeWithIndexNotationRecursively(ItemNodeName, treeNodeIndex);
				if (childNodePosition.CompareTo("") != 0)
					return childNodePosition;
			}

			return "";
		}
		
		/// <summary>
		/// Builds a "-&gt;" name path by walking from a dotted position up to the root, trimming
		/// the last ".n" at each step. For "1.3.2" with names Root, A, B, strToken becomes
		/// "B-&gt;", then "A-&gt;B-&gt;", then "Root-&gt;A-&gt;B-&gt;". The trailing "-&gt;" is
		/// then cut, giving "Root-&gt;A-&gt;B".
		/// </summary>
		private string ConvertFromIndexPathToStringPath(string PositionNameString)
		{
			string strToken = "";
			string subItemValue = GetTreeItemName(PositionNameString);

			while (PositionNameString.IndexOf(".")>0)
			{
				strToken = subItemValue + "->" + strToken;
				PositionNameString = PositionNameString.Substring(0, PositionNameString.LastIndexOf("."));
				subItemValue = GetTreeItemName(PositionNameString);
			}

			strToken = subItemValue + "->" + strToken;
			strToken = strToken.Substring(0, strToken.LastIndexOf("->"));

			return strToken;
		}

		/// <summary>
		/// Reads the name at every prefix of the dotted position and appends each as a Text
		/// subitem, root first.
		/// </summary>
		private List ConvertFromIndexStringToListPath(string Position)
		{
			List list = new List();
			
			// 1.2.5
			// 0 -> 1 -> 4

			string PositionNameString = Position;
			char[] splitter = {'.'};
			string[] tokens = PositionNameString.Split(splitter);
			int tokenCnt = tokens.Length;

			string position = tokens[0];

			string positionValue = GetTreeItemName(position);

			list.Append(new Text(positionValue));

			bool isIndexList = false;

			for(int i=1; i<tokenCnt; i++)
			{
				position = position + "." + tokens[i];
				positionValue = GetTreeItemName(position);

				list.Append(new Text(positionValue));
			}

			if(isIndexList)
				return ConvertFromIndexStringToListIndex(Position);

			return list;
		}

		/// <summary>
		/// Reports whether an earlier sibling (indexes 1..n-1 under the same parent) has the same
		/// name as the node at Position. The position must contain a '.', because the parent and
		/// the last index are cut at the last one. Lookups that throw are ignored.
		/// </summary>
		private bool FindAnyDuplicateTreeNode(string Position)
		{

			string position = GetTreeItemName(Position);
			string parentPosition = Position.Substring(0, Position.LastIndexOf("."));
			int upperLimit = Convert.ToInt32(Position.Substring(Position.LastIndexOf(".") + 1, Position.Length - (Position.LastIndexOf(".") + 1))); 


			for( int i=1; i<upperLimit; i++)
			{
				try
				{
					if(position.CompareTo(GetTreeItemName(parentPosition+"."+i)) == 0)
						return true;
				}
				catch(Exception)
				{
				}
			}

			return false;
		}

		/// <summary>
		/// Resolves a "-&gt;" name path to a dotted position by matching names one level at a time;
		/// the first name must equal the name at "1", or "" is returned. For "Root-&gt;A-&gt;B",
		/// "Root" is checked against "1", "A" is looked for among the children of "1" (say "1.3"),
		/// and "B" among the children of "1.3" (say "1.3.2"), giving "1.3.2". Every separator test
		/// is IndexOf("-&gt;") &gt; 0, so a "-&gt;" at index 0 does not count.
		/// </summary>
		private string ConvertFromStringPathToIndexPath(string PositionIndexString)
		{
			string prevPosition = "1";
			string positionIndex = GetFirstNodeName(PositionIndexString);

			string rootNodeName = GetTreeItemName(prevPosition);

			// skip the first node, because every time we will be using the IndexPath
			if ( PositionIndexString.IndexOf("->") > 0)
				PositionIndexString = PositionIndexString.Substring(PositionIndexString.IndexOf("->") + 2);
			else if(positionIndex.CompareTo(rootNodeName) == 0)
				return prevPosition;
			
			if (positionIndex.CompareTo(rootNodeName) != 0)
				return "";

			string finalNodeName = "";
			string firstExpandedPosition = "";

			// expand the corresponding nodes.,
			while(PositionIndexString.CompareTo("") != 0)
			{
				positionIndex = GetFirstNodeName(PositionIndexString);
				
				//Traverse the corresponding parent node child nodes to get the exact IndexPath
				// 1. Expand if neccessary
				//Find the number of child nodes

				int cntChild = 0;
				// The child count is read only for an expanded node, or after expanding the node
				// when isToExpand is set; otherwise cntChild stays 0. The first node expanded here
				// is remembered so it can be collapsed again on failure.
				if (IsExpanded(prevPosition))
					cntChild = GetChildCount(prevPosition);
				else if (isToExpand)
				{
					if (firstExpandedPosition.Equals(""))
						firstExpandedPosition = prevPosition;
					Expand(prevPosition);
					cntChild = GetChildCount(prevPosition);
				}


				// Probes count+1 positions, so the first child is still tried when cntChild is 0.
				// A position past the last child may throw, and that exception is swallowed.
				for(int i=1; i <= (cntChild+1); i++)
				{
					string position = prevPosition + "." + i;
					
					try
					{
						finalNodeName = GetTreeItemName(position);
					}
					catch(Exception)
					{						
					}

					if (positionIndex.CompareTo(finalNodeName) == 0)
					{
						// found the corresponding index
						prevPosition = position;

						break;
					}
					else
						finalNodeName = "";
				}

				// No child matched at this level: undo this call's expansions by collapsing the
				// topmost one, then report not found.
				if (finalNodeName.CompareTo("") == 0)
				{
					if (isToExpand && !firstExpandedPosition.Equals(""))
						Collapse(firstExpandedPosition);

					return "";
				}

					
				// The last name has just been matched, so its position is the result.
				if(PositionIndexString.IndexOf("->") <= 0)
					break;


				positionIndex = GetFirstNodeName(PositionIndexString);
				// Drop the matched name and continue with the remainder.
				PositionIndexString = PositionIndexString.Substring(PositionIndexString.IndexOf("->") + 2);
			}

			return prevPosition;
		}
		
		/// <summary>
		/// Returns the text before the first "-&gt;", or the whole string when there is no
		/// separator or it sits at index 0.
		/// </summary>
		private string GetFirstNodeName(string PositionNameString)
		{
			if (PositionNameString.IndexOf("->") > 0)
				return PositionNameString.Substring(0, PositionNameString.IndexOf("->"));
			else
				return PositionNameString;
		}

		/// <summary>
		/// Hands the list's GetPath text to the "-&gt;" name-path resolver.
		/// </summary>
		private string ConvertFromListPathToIndexPath(List path)
		{
			string s = path.ToString();
			return ConvertFromStringPathToIndexPath(path.GetPath());
		}

		/// <summary>
		/// Turns zero-based Index subitems into a one-based dotted string; every subitem must be an
		/// Index. Indexes 0, 2, 1 give ".1.3.2", and removing the leading dot gives "1.3.2".
		/// </summary>
		private string ConvertFromIndexPathToIndexStringPath(List path)
		{
			string PositionNameString = "";

					Subitem[] subs = path.GetSubitems();
					int cnt = path.GetSubitemCount();

					for(int i=0; i<cnt; i++)
					{
						int a = (subs[i] as Index).GetIndex() + 1;
						PositionNameString = PositionNameString + "." + a;
					}

			return PositionNameString.Remove(0,1);
		}

		/// <summary>
		/// Inverse of the above: "1.3.2" gives Index(0), Index(2), Index(1). A non-numeric token
		/// makes Convert.ToInt32 throw FormatException.
		/// </summary>
		private List ConvertFromIndexStringToListIndex(string PositionNameString)
		{
			List list = new List();
			char[] splitter = {'.'};

			string[] tokens = PositionNameString.Split(splitter);
			int tokenCnt = tokens.Length;

			for(int i=0; i<tokenCnt; i++)
			{
				list.Append(new Index(Convert.ToInt32(tokens[i])-1));
			}

			return list;
		}

		/// <summary>
		/// Fills root with the name at the given position and builds one child node per child
		/// position, recursing into each. Calls go straight to the CAS info provider's Submit, not
		/// to this proxy's Submit. Only the top call checks existence; if the node is absent or the
		/// check replies null, null is returned and root is left unfilled.
		/// </summary>
		private Rational.Test.Ft.Vp.Impl.TestDataTreeNode populateNodeData(Rational.Test.Ft.Vp.Impl.TestDataTreeNode root, string treeOds, string position, bool checkForExistance)
		{
			object retVal = null;
			string errorMsg;

			object[] nodeArgs = new object[] { position };

			string methodName;

			if (checkForExistance)
			{
				methodName = "IsExists";
				SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, nodeArgs, out retVal, out errorMsg);
				if (retVal == null || !(bool)retVal) // Check if treenode available as entry point to pass for search
					return null;
			}

			methodName = "GetTreeItemName";
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, nodeArgs, out retVal, out errorMsg);
			if (root != null)
				root.SetNode((object)(string)retVal);
			
			Log("populateNodeData Data - " + position + " - " + retVal);	

			methodName = "GetChildCount";
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, methodName, nodeArgs, out retVal, out errorMsg);
			// If the first child is named "...", one more child slot is read. For example, a count
			// of 3 whose ".1" is "..." yields children ".1" to ".4".
			if (retVal != null && (int)retVal > 0)
			{
				int extraOption = 0;
				object objTemp = null;
				SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(treeOds, "GetTreeItemName", position+".1", out objTemp, out errorMsg);

				if(objTemp != null && (objTemp as string).CompareTo("...") == 0)
					extraOption = 1;

				Rational.Test.Ft.Vp.Impl.TestDataTreeNode[] children = new Rational.Test.Ft.Vp.Impl.TestDataTreeNode[(int)retVal + extraOption];
				for (int i = 1; i <= (int)retVal + extraOption; ++i)
				{
					children[i - 1] = new Rational.Test.Ft.Vp.Impl.TestDataTreeNode(root);
					this.populateNodeData(children[i - 1], treeOds, position + string.Format(".{0}", i), false);
					// siebel tree is 1..n
				}
				root.SetChildren(children);
			}
			return root;
		}

		/// <summary>
		/// Snapshots the whole tree from position "1" into a TestDataTree; the post-increment still
		/// yields "1". The return value of populateNodeData is ignored, so a missing root gives a
		/// tree whose root node is empty.
		/// </summary>
		private ITestData getTreeData(string treeOds)
		{
			Log("getTreeData called..");
			int rootIndex = 1;
			Rational.Test.Ft.Vp.Impl.TestDataTreeNode root = new Rational.Test.Ft.Vp.Impl.TestDataTreeNode(null);

			Rational.Test.Ft.Vp.Impl.TestDataTreeNodes nodes = new Rational.Test.Ft.Vp.Impl.TestDataTreeNodes(root);

			populateNodeData(root, treeOds, string.Format("{0}", rootIndex++), true);

			return new Rational.Test.Ft.Vp.Impl.TestDataTree(nodes);
		}
	}
}
