/*
 * Wraps one Siebel object that is identified by an ODS string. An ODS is XML of nested Obj
 * elements, each carrying ClassName and RepositoryName, and the object itself is the deepest last
 * element. Static factories build wrappers in several ways: Get parses a given ODS, GetFromId
 * finds an HtmlId in a screen dump and rebuilds the ancestor chain as an ODS, and GetParent and
 * AppendChild derive a new ODS from an existing wrapper. The screen dump string and its parsed
 * document are static and shared by every caller, and SetObjectDump replaces both. Instance
 * properties fill themselves lazily: a missing ODS is fetched by HtmlId, name and role are read
 * from the ODS, and UIName is asked of the provider once.
 */
using System;
namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebelWrapperObject
	{
		protected static Rational.Test.Ft.Util.FtDebug debug = new Rational.Test.Ft.Util.FtDebug("SiebelDomain");

		private const string UI_NAME = "UIName";
		private const string REPO_NAME = "RepositoryName";
		private const string CLASS_NAME = "ClassName";

        /// <summary>
        /// Holds the RepositoryName attribute, while m_Role holds ClassName; FillAll treats either
        /// one being null as not yet filled.
        /// </summary>
        private string m_Name;
		private string m_Role;
		private string m_UIName;
		/// <summary>
		/// Set after the first UIName lookup even when that lookup yielded no string, so a lookup
		/// is never repeated.
		/// </summary>
		private bool m_UINameInitialized;
		private string m_xmlODS;
		private System.Drawing.Rectangle m_Rect;
       		private string m_HtmlId;
		private string m_ActiveXClassName;
		/// <summary>
		/// Parsed copy of the dump, shared by all instances; while it is null, the next
		/// ConstructODSFromDump parses ObjectDump again.
		/// </summary>
		private static System.Xml.XmlDocument m_xmlObjectDump;
        private static string m_objectDump;

		private SiebelWrapperObject (string Name, string Role, string ODS)
		{
			m_Name = Name;
			m_Role = Role;
			m_xmlODS = ODS;
			m_Rect = System.Drawing.Rectangle.Empty;
			m_HtmlId = null;
			m_ActiveXClassName = null;
		}

		private SiebelWrapperObject (string ODS): this ((string)null, (string)null, ODS) {}

		/// <summary>
		/// Two wrappers are equal when their ODS strings are equal by value, regardless of Rect or
		/// HtmlId. Reading ODS here may call the provider if it is still empty.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool b = false;
			if (obj == null)
			{
				b = false;
			}
			else if (obj is SiebelWrapperObject)
			{
				b = ((SiebelWrapperObject)obj).ODS == this.ODS;
			}
			else
			{
				b = base.Equals(obj);
			}
			return b;
		}

		/// <summary>
		/// LoadXml exceptions propagate to the caller. Name and role come from the deepest last
		/// element. For example, the ODS &lt;Obj ClassName="X" RepositoryName="a"&gt;&lt;Obj
		/// ClassName="Y" RepositoryName="b"/&gt;&lt;/Obj&gt; gives RepositoryName "b" and ClassName
		/// "Y".
		/// </summary>
		public static SiebelWrapperObject Get (string ODS, string HtmlId, System.Drawing.Rectangle rect)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			try
			{
				doc.LoadXml(ODS);
				System.Xml.XmlElement tOdsPart = SiebelWrapperObject.GetLastChild(doc.DocumentElement);
				if (tOdsPart == null)
				{
					return null;
				}
                		SiebelWrapperObject tTestObj = new SiebelWrapperObject(ODS)
                		{
                    			m_Name = tOdsPart.GetAttribute(SiebelWrapperObject.REPO_NAME), 
                    			m_Role = tOdsPart.GetAttribute(SiebelWrapperObject.CLASS_NAME), 
                    			m_xmlODS = ODS, 
                    			m_Rect = rect, 
                    			m_HtmlId = HtmlId
                		};
				return tTestObj;
			}
			finally
			{
				doc = null;
			}
		}

		public static SiebelWrapperObject Get(string ODS, System.Drawing.Rectangle rect)
		{
			return SiebelWrapperObject.Get(ODS, null, rect);
		}

		/// <summary>
		/// The parsed cache is cleared before the string is replaced, so the next lookup parses the
		/// new dump rather than the old one.
		/// </summary>
		public static void SetObjectDump(string casODS)
		{
			m_xmlObjectDump = null;
			ObjectDump = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetScreenDefinition(casODS);
		}

		/// <summary>
		/// Tries the cached dump first; on a miss it reloads the dump through SetObjectDump(null)
		/// and retries exactly once. It returns null if both tries miss.
		/// </summary>
		public static SiebelWrapperObject GetFromId(string htmlId, string ActiveXClsName, System.Drawing.Rectangle rect)
		{
			string ODS = SiebelWrapperObject.ConstructODSFromDump(htmlId);
			debug.Debug("ODS from HTMLID:{0}", ODS);
			if (ODS != null)
			{
				return SiebelWrapperObject.Get(ODS, rect);
			}
			else
			{
				debug.Warning("Unable to find valid html element '{0}'. Retrying active screen definition.", htmlId);
				SiebelWrapperObject.SetObjectDump(null);
				ODS = SiebelWrapperObject.ConstructODSFromDump(htmlId);
				debug.Debug("ODS from HTMLID:{0} try 2.", ODS);
				if (ODS == null)
				{
					debug.Error("Unable to find valid html element '{0}' try 2.", htmlId);
				}
				else
				{
					return SiebelWrapperObject.Get(ODS, rect);
				}
			}
			return null;
		}

		/// <summary>
		/// Parses the dump on first use. The XPath takes the first Obj anywhere under SiebelObjTree
		/// that has a Properties/Property child with Name HtmlId and the given Value. Any exception
		/// is logged and reported as null, the same result as no match.
		/// </summary>
		public static string ConstructODSFromDump(string htmlID)
		{
			try
			{
				if (SiebelWrapperObject.m_xmlObjectDump == null)
				{
					SiebelWrapperObject.m_xmlObjectDump = new System.Xml.XmlDocument();
					SiebelWrapperObject.m_xmlObjectDump.LoadXml(SiebelWrapperObject.ObjectDump);
				}
				string xPath = string.Format("/SiebelObjTree//Obj[ ./Properties/Property[ @Name='HtmlId' and @Value='{0}' ] ]", htmlID);
				System.Xml.XmlNode objNode = SiebelWrapperObject.m_xmlObjectDump.SelectSingleNode(xPath);
				if (objNode != null)
				{
					return SiebelWrapperObject.CopyParent(objNode);
				}
			}
			catch (System.Exception ex)
			{
				SiebelWrapperObject.debug.Warning("Exception when constructing ods from dump : {0}", ex.Message);
			}
			return null;
		}

		/// <summary>
		/// Builds a detached chain holding only ClassName and RepositoryName. It walks upward while
		/// each ancestor has a ClassName, so it stops at the ClassName-less root, and each new
		/// ancestor wraps the chain built so far. For example, the dump SiebelObjTree &gt; Obj(A,a)
		/// &gt; Obj(B,b), matched at B, yields &lt;Obj ClassName="A" RepositoryName="a"&gt;&lt;Obj
		/// ClassName="B" RepositoryName="b"/&gt;&lt;/Obj&gt;. The new elements are never inserted,
		/// so the dump stays unchanged.
		/// </summary>
		private static string CopyParent(System.Xml.XmlNode nChildNode)
		{
			System.Xml.XmlElement element = (System.Xml.XmlElement)nChildNode;
			System.Xml.XmlElement elemRoot = element.OwnerDocument.CreateElement("Obj");
			elemRoot.SetAttribute("ClassName", element.GetAttribute("ClassName"));
			elemRoot.SetAttribute("RepositoryName", element.GetAttribute("RepositoryName"));
			System.Xml.XmlElement ancestor = (System.Xml.XmlElement)element.ParentNode;
			while (ancestor != null && ancestor.HasAttribute("ClassName")) 
			{
				System.Xml.XmlElement ancestorRoot = ancestor.OwnerDocument.CreateElement("Obj");
				ancestorRoot.SetAttribute("ClassName", ancestor.GetAttribute("ClassName"));
				ancestorRoot.SetAttribute("RepositoryName", ancestor.GetAttribute("RepositoryName"));
				ancestorRoot.AppendChild(elemRoot);
				elemRoot = ancestorRoot;
				ancestor = (System.Xml.XmlElement)ancestor.ParentNode;
			}
			return SiebelWrapperObject.FixODSRepositoryName(elemRoot).OuterXml;
		}

		private static System.Xml.XmlNode FixODSRepositoryName(System.Xml.XmlNode childNode)
		{
			return SiebelInfoProviderHelper.FixApplicationName(childNode);
		}

		/// <summary>
		/// The exception for an empty ODS is thrown before any parsing. The node matching this
		/// wrapper's ClassName and RepositoryName is located with GetNode, and its parent becomes
		/// the new object. The result is null when nothing matches or when the match is the root,
		/// whose parent is the document. For example, an ODS chain A&gt;B&gt;C with the object C
		/// yields the ODS A&gt;B.
		/// </summary>
		public static SiebelWrapperObject GetParent(SiebelWrapperObject testObj)
		{
			string ODS = testObj.ODS;
			if (ODS == null || ODS == string.Empty)
			{
				SiebelWrapperObject.debug.Error("Child ODS not initialized. Unable to determine parent.");
                		throw new System.Exception("Child ODS not initialized. Unable to determine parent.");
			}
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			try
			{
				doc.LoadXml(testObj.ODS);
				System.Xml.XmlElement parentElement = SiebelWrapperObject.GetParent(doc.DocumentElement, testObj.ClassName, testObj.RepositoryName);
				if (parentElement == null)
				{
					return null;
				}
				SiebelWrapperObject tTestObj = new SiebelWrapperObject(parentElement.GetAttribute(SiebelWrapperObject.REPO_NAME), parentElement.GetAttribute(SiebelWrapperObject.CLASS_NAME),
					FormatODS(parentElement));
				return tTestObj;
			}
			finally
			{
				doc = null;
			}
		}

		/// <summary>
		/// The empty-ODS exception is raised outside the try block and reaches the caller, while
		/// any later exception is swallowed and yields null. The new Obj is added under the deepest
		/// last element of a fresh parse, and the whole edited document becomes the child's ODS.
		/// </summary>
		public static SiebelWrapperObject AppendChild(SiebelWrapperObject testObj, string ChildClassName, string ChildRepositoryName)
		{
			string ods = testObj.ODS;
			if (ods == null || ods == string.Empty)
			{
				SiebelWrapperObject.debug.Error("Child ODS not initialized. Unable to determine parent.");
				throw new System.Exception("Child ODS not initialized. Unable to determine parent.");
			}
			try
			{
				System.Xml.XmlElement lastChild = SiebelWrapperObject.GetLastChild(testObj.ODS);
				if (lastChild == null)
				{
					return null;
				}
				
				System.Xml.XmlNode elem = lastChild.OwnerDocument.CreateElement("Obj");
				lastChild.AppendChild(elem);
				System.Xml.XmlAttribute attr = lastChild.OwnerDocument.CreateAttribute("ClassName");
				attr.Value = ChildClassName;
				elem.Attributes.Append(attr);
				System.Xml.XmlAttribute attr1 = lastChild.OwnerDocument.CreateAttribute("RepositoryName");
				attr1.Value = ChildRepositoryName;
				elem.Attributes.Append(attr1);
				SiebelWrapperObject tTestObj = new SiebelWrapperObject(elem.OwnerDocument.OuterXml)
                		{
                    			m_Name = ChildRepositoryName, 
                    			m_Role = ChildClassName
                		};
				return tTestObj;
			}
			catch (System.Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Only instanceODS is read, and the method returns the Version attribute of its first
		/// SiebelObjectsConfig element, or "" if there is none.
		/// </summary>
		public static string GetVersion()
		{
			string parentODS = null;
			string instanceODS = null;
			SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetObjectDefinitions("7.7", out instanceODS
				, out parentODS);
			
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			try
			{
				doc.LoadXml(instanceODS);
				System.Xml.XmlNodeList ndList = doc.GetElementsByTagName("SiebelObjectsConfig");
				System.Xml.XmlElement elem = ndList.Item(0) as System.Xml.XmlElement;
				if (elem == null)
				{
					return "";
				}
				return elem.GetAttribute("Version");
			}
			finally
			{
				doc = null;
			}
		}

		/// <summary>
		/// Reading this property, or RepositoryName, triggers FillAll, so it may parse the ODS or
		/// fetch it by HtmlId.
		/// </summary>
		public string ClassName
		{
			get 
			{
                		FillAll();
                		return m_Role;
			}
		}
		public string RepositoryName
		{
			get 
			{
                		FillAll();
                		return m_Name;
			}
		}

		public string UIName
		{
			get 
			{
                		if (!m_UINameInitialized)
                		{
                    			FillAll();
                    			object vlivOutArgs = null;
                    			string error = null;

					// A result that is not a string leaves m_UIName null, and the flag below stops
					// any further attempt.
					int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ODS, "GetProperty", UI_NAME, out vlivOutArgs, out error);

                    			if (vlivOutArgs != null && vlivOutArgs is string)
                    			{
                        			m_UIName = (string)vlivOutArgs;
                    			}

                    			m_UINameInitialized = true;
                		}
                		return m_UIName;
			}
		}

		public string ODS
		{
			get
			{
				// A null or empty provider answer is stored as is, so the next read asks the
				// provider again.
				if (m_xmlODS == null || m_xmlODS == string.Empty)
				{
					string ods = null;
					string err = null;
					int ret = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetObjectFromId(m_HtmlId, out ods, out err);
                    			debug.Debug("ODS, htmlid:{0} ods:{1} err:{2} ret:{3}", m_HtmlId, ods, err, ret);
					m_xmlODS = ods;
				}
				return m_xmlODS;
			}
			set
			{
				m_xmlODS = value;
			}
		}

		public string HtmlId
		{
			get
			{
				return m_HtmlId;
			}
			set
			{
				m_HtmlId = value;
			}
		}

		/// <summary>
		/// The setter does not clear the parsed cache, so lookups keep using the old parse;
		/// SetObjectDump clears the cache first.
		/// </summary>
		public static string ObjectDump
		{
			get
			{
					if (m_objectDump != null)
					{
						return m_objectDump;
					}
					m_objectDump = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetScreenDefinition(null);
					return m_objectDump;
			}
			set
			{
				m_objectDump = value;
			}
		}
		
		public System.Drawing.Rectangle Rect
		{
			get
			{
				return m_Rect;
			}
		}

		public string ActiveXClassName
		{
			get
			{
				return m_ActiveXClassName;
			}
		}

		/// <summary>
		/// The returned element belongs to the fresh document parsed here, and AppendChild edits it
		/// and serializes it through OwnerDocument.
		/// </summary>
		private static System.Xml.XmlElement GetLastChild(string ODS)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			try
			{
				doc.LoadXml(ODS);
				if (doc.DocumentElement == null)
				{
					return null;
				}
				if (!doc.DocumentElement.HasChildNodes)
				{
					return doc.DocumentElement;
				}
				return SiebelWrapperObject.GetLastChild(doc.DocumentElement);
			}
			finally
			{
				doc = null;
			}
		}

		/// <summary>
		/// Follows LastChild down level by level. For example, A with children B and C, where C
		/// contains D, yields D. An element with no children is returned as itself.
		/// </summary>
		public static System.Xml.XmlElement GetLastChild(System.Xml.XmlElement elem)
		{
			if (!elem.HasChildNodes)
			{
				return elem;
			}
			System.Xml.XmlElement lastChild = elem.LastChild as System.Xml.XmlElement;
			if (lastChild.HasChildNodes)
			{
				return SiebelWrapperObject.GetLastChild(lastChild);
			}
			return lastChild;
		}

		/// <summary>
		/// Tests Parent itself first, then Parent's direct Obj children that have the ClassName,
		/// taking the first whose RepositoryName matches, and only then recurses into each child in
		/// order. As a result, a matching direct child wins over a deeper match inside an earlier
		/// sibling. The method returns null when nothing matches.
		/// </summary>
		public static System.Xml.XmlElement GetNode(System.Xml.XmlElement Parent, string ClassName, string RepositoryName)
		{
			if (Parent.GetAttribute("ClassName") == ClassName && Parent.GetAttribute("RepositoryName") == RepositoryName)
			{
				return Parent;
			}
			System.Xml.XmlElement matchedElement = null;
			string xPath = string.Format("{0}[@{1}='{2}']", "Obj", "ClassName", ClassName);
			System.Xml.XmlNodeList nodeList = Parent.SelectNodes(xPath);
			if (nodeList != null)
			{
				foreach (System.Xml.XmlElement elem in nodeList)
				{
					if (string.Compare(elem.GetAttribute("RepositoryName"), RepositoryName) == 0)
					{
						matchedElement = elem;
						break;
					}
				}
				if (matchedElement != null)
				{
					return matchedElement;
				}
			}
			System.Collections.IEnumerator enumerator = Parent.ChildNodes.GetEnumerator();
            		while (enumerator.MoveNext())
			{
				object node = enumerator.Current;
				matchedElement = SiebelWrapperObject.GetNode((System.Xml.XmlElement)node, ClassName, RepositoryName);
				if (matchedElement != null)
				{
					return matchedElement;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null both when no node matches and when the matched node is the document
		/// element.
		/// </summary>
		private static System.Xml.XmlElement GetParent(System.Xml.XmlElement Parent, string ClassName, string RepositoryName)
		{
			System.Xml.XmlElement objNode = SiebelWrapperObject.GetNode(Parent, ClassName, RepositoryName);
			if (objNode == null)
			{
				return null;
			}
			return objNode.ParentNode as System.Xml.XmlElement;
		}

		/// <summary>
		/// Returns null when the parsed ODS has no node with this class and repository name.
		/// </summary>
		private static string FormatODS(string ODS, string ClassName, string RepositoryName)
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			try
			{
				doc.LoadXml(ODS);
				System.Xml.XmlNode objNode = SiebelWrapperObject.GetNode(doc.DocumentElement, ClassName, RepositoryName);
				if (objNode == null)
				{
					return null;
				}
				return SiebelWrapperObject.FormatODS(objNode);
			}
			finally
			{
				doc = null;
			}
		}

		/// <summary>
		/// Pushes the node and each ancestor element, then pops from the root downward. Each
		/// element is imported shallowly, which copies its attributes but not its children, and is
		/// appended under the previous one. The result is the single path from root to node;
		/// siblings and the node's own children are dropped.
		/// </summary>
		private static string FormatODS(System.Xml.XmlNode node)
		{
			System.Xml.XmlElement elem = node as System.Xml.XmlElement;
			System.Collections.Stack elementStack = new System.Collections.Stack(5);
			do
			{
				elementStack.Push(elem);
				System.Xml.XmlElement parentElem = elem.ParentNode as System.Xml.XmlElement;
				elem = parentElem;
			}
			while (elem != null);
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			System.Xml.XmlNode tNode = doc;
			System.Xml.XmlElement e = null;
			int i = 0;
			int l = elementStack.Count;
			while (i < l)
			{
				e = elementStack.Pop() as System.Xml.XmlElement;
				System.Xml.XmlNode impNode = doc.ImportNode(e, false);
				tNode = tNode.AppendChild(impNode);
				i++;
			}
			return doc.OuterXml;
		}

		/// <summary>
		/// GetAttribute returns "" for a missing attribute, so after one successful read both
		/// fields are non-null and no further parsing happens. A null ODS leaves both fields null,
		/// so the next call tries again.
		/// </summary>
		private void FillAll()
		{
			if (m_Name != null && m_Role != null)
			{
				return;
			}
			string ODS = this.ODS;
			if (ODS != null)
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				try
				{
					doc.LoadXml(ODS);
					System.Xml.XmlElement tNode = SiebelWrapperObject.GetLastChild(doc.DocumentElement);
					if (tNode != null)
					{
						this.m_Name = tNode.GetAttribute(SiebelWrapperObject.REPO_NAME);
						this.m_Role = tNode.GetAttribute(SiebelWrapperObject.CLASS_NAME);
						return;
					}
                    			SiebelWrapperObject.debug.Warning("Weird xml sent as ODS : {0}", m_xmlODS);
				}
				finally
				{
					doc = null;
				}
			}
		}
	
		/// <summary>
		/// The class of the object of the ODS and the repository name of its applet (itself, or
		/// the innermost applet around it).
		/// </summary>
		public static CasPair GetCasPair(string ODS)
		{
			System.Xml.XmlElement obj = GetLastChild(ODS);
			CasPair pair = new CasPair();
			pair.class_name = obj.GetAttribute("ClassName");
			// The walk moves upward from the object itself and stops at the first SiebApplet. For
			// example, the chain SiebApplet "p" > SiebApplet "q" > object gives "q", and applet_id
			// stays null when no ancestor matches.
			for (System.Xml.XmlElement applet = obj; applet != null && pair.applet_id == null; applet = applet.ParentNode as System.Xml.XmlElement)
			{
				if (applet.GetAttribute("ClassName") == "SiebApplet")
					pair.applet_id = applet.GetAttribute("RepositoryName");
			}
			return pair;
		}
}
}
