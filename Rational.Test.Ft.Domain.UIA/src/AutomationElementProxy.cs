/*
 * Wraps a UI Automation element as a test-object proxy. It answers hierarchy, property and
 * geometry queries for recognition, turns recorded mouse gestures into method specifications, and
 * plays actions back at points relative to the element. Hierarchy queries go through UIAHelper and
 * the domain, which wraps each AutomationElement it is given in a proxy. Mappable children and
 * parents are found by skipping proxies whose ShouldBeMapped is false, and mappable children
 * receive class and role indexes as added recognition properties. Recording has two phases: a
 * press stores the screen rectangle, click arguments and command flags in fields, and the release
 * reuses them to choose click, double-click, multi-click or drag and their arguments. Playback
 * first readies the element (top window to front, scroll into view, visibility check), then
 * converts element-relative points to screen points before calling the screen channel or emitting
 * low-level mouse events.
 */
using System;
using System.Collections;
using System.Windows.Automation;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Object.Library;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Object.Interfaces;
using System.Collections.Generic;
namespace Rational.Test.Ft.Domain.UIA
{
	public class AutomationElementProxy : ProxyTestObject, Rational.Test.Ft.Object.Interfaces.IGraphical
	{
		/// <summary>
		/// Logger shared by every instance of the class.
		/// </summary>
		protected static Rational.Test.Ft.Util.FtDebug debug = new Rational.Test.Ft.Util.FtDebug("AutomationElementProxy");
		/// <summary>
		/// Refers to the same logger object as debug, not a second one.
		/// </summary>
		protected static Rational.Test.Ft.Util.FtDebug debug1 = debug;
		/// <summary>
		/// Every query reads this element's Current properties; the constructor fills it by casting
		/// the wrapped object.
		/// </summary>
		protected System.Windows.Automation.AutomationElement myTestObject;
		/// <summary>
		/// Turns AutomationElements into proxies through GetProxy, and supplies the domain name and
		/// the top-level objects used by point searches.
		/// </summary>
		protected Rational.Test.Ft.Domain.UIA.UIATestDomainImplementation domain;
		/// <summary>
		/// Set on mouse press by SetRecordCache. IsObjctMoved compares the release-time rectangle
		/// with it, and drag arguments fall back to points relative to it. Empty until the first
		/// press.
		/// </summary>
		protected System.Drawing.Rectangle PredownScreenRect = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Element-relative arguments for the press point, computed at press time and copied by
		/// SetDownPointArgs when the release builds click, double-click and drag arguments.
		/// </summary>
		protected System.Collections.ArrayList clickArgs = null;
		/// <summary>
		/// Method name to record for the current gesture. It is cleared at the start of each mouse
		/// event, so a release that chooses no method records nothing.
		/// </summary>
		protected string currentMethod = null;
		/// <summary>
		/// Enabled and showing flags captured at press or hover, and reused when the release
		/// records its method specification.
		/// </summary>
		protected Rational.Test.Ft.Script.ScriptCommandFlags preDownState;
		/// <summary>
		/// Properties added through AddRecognitionProperty, such as the class and role indexes;
		/// GetProperty answers from this table before anything else. It stays null until the first
		/// add, and the weight table beside it is keyed by the same property names.
		/// </summary>
		protected System.Collections.Hashtable addedRecProps = null;
		protected System.Collections.Hashtable addedRecPropsWeight = null;
		/// <summary>
		/// Key of the per-class sibling index that CalculateProperties adds with weight 50.
		/// </summary>
		protected const string CLASSINDEX = ".classIndex";
		/// <summary>
		/// Key of the per-role sibling index, which is given only to radio-button children, with
		/// weight 75.
		/// </summary>
		public const string ROLEINDEX = ".roleIndex";
		/// <summary>
		/// Test data type keys. The matching descriptions below are formatted from message keys
		/// when each instance is created.
		/// </summary>
		protected const string TESTDATA_TEXT = "text";
		protected const string TESTDATA_LIST = "list";
		protected const string TESTDATA_SELECTED = "selected";
		protected const string TESTDATA_TABLE_CONTENTS = "tablecontents";
		protected const string TESTDATA_TABLE_CONTENTS_SELECTED = "tablecontents_selected";
		protected const string TESTDATA_ITEM_COUNT = "itemcount";
		protected const string TESTDATA_TREE_HIERARCHY = "tree";
		protected string TESTDATA_TEXT_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("pdfsupport.winproxy.text");
		protected string TESTDATA_LIST_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("sap.control.datavp_list");
		protected string TESTDATA_SELECTED_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("sap.combobox.datavp_listselected");
		protected string TESTDATA_CURRENT_TEXT_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("sap.vcomp.datavp_text");
		protected readonly string TESTDATA_TABLE_CONTENTS_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("wpf.listview.datavp_tablecontents");
		protected readonly string TESTDATA_TABLE_CONTENTS_SELECTED_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("wpf.listview.datavp_tablecontents_selected");
		protected readonly string TESTDATA_ITEM_COUNT_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("wpf.itemscontrol.datavp_itemcount");
		protected readonly string TESTDATA_TREE_HIERARCHY_DESCRIPTION = Rational.Test.Ft.Util.Message.Fmt("wpf.treeviewitem.datavp_treehierarchy");
		/// <summary>
		/// Property names that GetProperty answers directly with "&lt;name&gt;.exe" of the parent
		/// process or of the current process.
		/// </summary>
		private const string PARENT_PROCESS_NAME = ".parentProcessName";
		private const string PROCESS_NAME = ".processName";
		/// <summary>
		/// Current process id as text. It is cached once for all instances and appended to every
		/// unique id.
		/// </summary>
		private static string pid = null;
		/// <summary>
		/// Filled on the first GetUniqueId call and not recomputed afterwards, even if added
		/// properties change.
		/// </summary>
		private string uniqueId;
		/// <summary>
		/// Milliseconds slept between low-level mouse events during scripted drags.
		/// </summary>
		private int MOUSE_DELAY = 50;
		/// <summary>
		/// Pixel offset that JiggleMouse applies around a point.
		/// </summary>
		private int DRAG_DIST = 2;
		/// <summary>
		/// The base class receives the raw object before it is cast. An object that is not an
		/// AutomationElement makes the cast throw InvalidCastException.
		/// </summary>
		public AutomationElementProxy (Rational.Test.Ft.Domain.UIA.UIATestDomainImplementation domain, object theTestObject)
			: base (theTestObject)
		{
			this.domain = domain;
			this.myTestObject = (System.Windows.Automation.AutomationElement)theTestObject;
			if (FtDebug.DEBUG)
				debug.debug ("Automation element proxy constructor: " + myTestObject.Current.ControlType.ProgrammaticName
				             + " " + myTestObject.Current.Name);
		}
		/// <summary>
		/// Creates the tables lazily with capacity 10. Adding an existing property replaces its
		/// value and weight, so a rerun of CalculateProperties overwrites entries rather than
		/// duplicating them. Example: adding ".classIndex" with index 0 and then with index 1
		/// leaves one entry, holding index 1.
		/// </summary>
		public override void AddRecognitionProperty (string property, object val, int weight) {
            if (addedRecProps == null) {
                addedRecProps = new Hashtable(10);
                addedRecPropsWeight = new Hashtable(10);
            }
            addedRecProps[property] = val;
            addedRecPropsWeight[property] = weight;
        }
        /// <summary>
        /// True only after at least one property has been added; GetRecPropsImage uses this test
        /// before enumerating.
        /// </summary>
        public override bool HasAddedRecognitionProperties() {
            return addedRecProps != null && addedRecProps.Count > 0;
        }
		/// <summary>
		/// Returns null, not an empty array, when UIAHelper finds no children. Each child element
		/// is wrapped by domain.GetProxy in the order UIAHelper lists it.
		/// </summary>
		public override ProxyTestObject[] GetChildren () {
			if (FtDebug.DEBUG)
				debug.debug ("AutomationControl, getChildren : " + myTestObject.Current.ControlType.ProgrammaticName);
			ProxyTestObject[] children = null;
			ArrayList tempChilden = UIAHelper.GetChildren (myTestObject);
			debug.debug ("AutomationControl, getChildren children: " + (tempChilden != null ? "" + tempChilden.Count : "null"));
			if (tempChilden != null && tempChilden.Count > 0) {
				children = new ProxyTestObject[tempChilden.Count];
				for (int i = 0; i < tempChilden.Count; i++)
					children[i] = domain.GetProxy (tempChilden[i]);
			}
			if (FtDebug.DEBUG)
				debug.debug ("AutomationControl, getChildren done");
			return children;
		}
		/// <summary>
		/// Walks the raw view, which also holds elements the control view leaves out, from the
		/// first child across its siblings. Returns an empty list, never null, when there are no
		/// children.
		/// </summary>
		public virtual ArrayList GetChildItems (AutomationElement element) {
			AutomationElement child = TreeWalker.RawViewWalker.GetFirstChild (element);
			ArrayList childItems = new ArrayList ();
			while (child != null) {
				childItems.Add (child);
				child = TreeWalker.RawViewWalker.GetNextSibling (child);
			}
			return childItems;
		}
		/// <summary>
		/// Falls back from Name to AutomationId to HelpText to the control type's programmatic
		/// name, treating null or whitespace-only values as missing. Example: an element with an
		/// empty Name and AutomationId "okBtn" gives "okBtn". The chosen text goes through
		/// ProxyUtilities.GetIdentifier with 128.
		/// </summary>
		public override string GetDescriptiveName () {
			string name = myTestObject.Current.Name;
			if (name == null || name.Trim ().Length == 0)
				name = myTestObject.Current.AutomationId;
			if (name == null || name.Trim ().Length == 0)
				name = myTestObject.Current.HelpText;
			if (name == null || name.Trim ().Length == 0)
				name = GetObjectClassName ();
			debug.debug ("Automation element proxy, getdescriptivename:" + name);
			return ProxyUtilities.GetIdentifier (name, 128);
		}
		/// <summary>
		/// Indexers, method listing and property setting are not supported by this proxy; these
		/// members always throw UnsupportedMethodException.
		/// </summary>
		public override object GetIndexer (string name, object[] indexes) {
			throw new UnsupportedMethodException ("object GetIndexer(string name, object[] indexes)");
		}
		public override IndexerInfo[] GetIndexers () {
			throw new UnsupportedMethodException ("Rational.Test.Ft.Value.IndexerInfo[] GetIndexers()");
		}
		/// <summary>
		/// Flattens the hierarchy. A child that should be mapped is kept, and one that should not
		/// is replaced by its own mappable children, found recursively. Example: children [A
		/// mapped, B unmapped with mapped children C and D] give [A, C, D]. Returns null when
		/// nothing mappable is found, and always passes the result to CalculateProperties, so
		/// indexes are assigned whenever the children are listed.
		/// </summary>
		public override ProxyTestObject[] GetMappableChildren () {
			ProxyTestObject[] finalChildren = null;
			ProxyTestObject[] children = GetChildren ();
			if (FtDebug.DEBUG)
				debug.debug ("GetMappableChildren : " + (children != null ? "" + children.Length : "null") +
				             " " + myTestObject.Current.ControlType.ProgrammaticName);
			if (children != null) {
				ArrayList finalChildrenList = new ArrayList ( children.Length);
				for (int i = 0; i < children.Length; i++) {
					if (children[i].ShouldBeMapped ())
						finalChildrenList.Add (children[i]);
					else {
						ProxyTestObject[] tempchildren = children[i].GetMappableChildren ();
						for (int j = 0; tempchildren != null && j < tempchildren.Length; j++)
							finalChildrenList.Add (tempchildren[j]);
					}
				}
				if (finalChildrenList.Count > 0) {
					finalChildren = new ProxyTestObject[finalChildrenList.Count];
					for (int i = 0; i < finalChildrenList.Count; i++)
						finalChildren[i] = (ProxyTestObject)finalChildrenList[i];
				}
			}
			CalculateProperties (finalChildren);
			return finalChildren;
		}
		/// <summary>
		/// Counts indexes per class name in list order, starting at 0. Example: children Button,
		/// Edit, Button get class indexes 0, 0 and 1. Nothing is assigned when the list is null or
		/// this proxy is not mapped. In this class ShouldBeMapped returns false, so indexes are
		/// assigned only when a subclass returns true.
		/// </summary>
		protected void CalculateProperties (ProxyTestObject[] mappableChildren) {
			if (mappableChildren != null && ShouldBeMapped ()) {
				System.Collections.Hashtable classIndex = new System.Collections.Hashtable ();
				System.Collections.Hashtable roleIndex = new System.Collections.Hashtable ();
				for (int i = 0; i < mappableChildren.Length; i++) {
					string className = mappableChildren[i].GetObjectClassName ();
					// A new RecognitionIndex replaces the old one rather than changing it, so each
					// earlier child keeps the index object it was given.
					if (classIndex.Contains (className))
						classIndex[className] = new Rational.Test.Ft.Value.RecognitionIndex (((RecognitionIndex)classIndex[className]).GetRecognitionIndex () + 1);
					else
						classIndex[className] = new Rational.Test.Ft.Value.RecognitionIndex (0);
					mappableChildren[i].AddRecognitionProperty (CLASSINDEX, classIndex[className], 50);
					
					// The role index applies only to children whose role is "RadioButton", and
					// counts them across all mappable siblings whatever their class name.
					string role = mappableChildren[i].GetRole ();
					if (role == "RadioButton") {
						if (FtDebug.DEBUG)
							debug.debug ("roleindex:" + role);
						if (roleIndex.Contains (role)) {
							if (FtDebug.DEBUG)
								debug.debug ("roleindex, contains role");
							roleIndex[role] = new RecognitionIndex (((RecognitionIndex)roleIndex[role]).GetRecognitionIndex () + 1);
							if (FtDebug.DEBUG)
								debug.debug ("roleindex, contains role : " + roleIndex[role]);
						}
						else {
							if (FtDebug.DEBUG)
								debug.debug ("roleindex, 0");
							roleIndex[role] = new RecognitionIndex (0);
						}
						
						mappableChildren[i].AddRecognitionProperty (ROLEINDEX, roleIndex[role], 75);
					}
				}
			}
		}
		/// <summary>
		/// Climbs recursively through unmapped ancestors until a mapped proxy, or null when there
		/// is no parent.
		/// </summary>
		public override Rational.Test.Ft.Domain.ProxyTestObject GetMappableParent () {
			if (FtDebug.DEBUG)
				debug.debug ("GetMappableParent for : " + myTestObject.Current.ControlType.ProgrammaticName);
			ProxyTestObject parent = GetParent ();
			if (parent != null && !parent.ShouldBeMapped ())
				parent = parent.GetMappableParent ();
			return parent;
		}
		/// <summary>
		/// Describes a point over this element as a "getScreenPoint" proxy call with
		/// element-relative arguments; the drag recorders use it as a drop target. Returns null
		/// when GetActionArgs gives no arguments.
		/// </summary>
		public override Rational.Test.Ft.Sys.MethodSpecification GetMethodSpecForPoint (System.Drawing.Point pt) {
			if (FtDebug.DEBUG)
				debug.Verbose (myTestObject.Current.ControlType.ProgrammaticName + ".GetMethodSpecForPoint()" , new object[]{});
			ArrayList args = GetActionArgs (pt);
			if (args != null) {
				object[] objArgs = args.ToArray();
				return Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod (this, "getScreenPoint", objArgs, GetScriptCommandFlags ());
			}
			if (FtDebug.DEBUG)
				debug.debug ("GetMethodSpecForPoint:return null");
			return null;
		}
		public override MethodInfo[] GetMethods () {
			throw new UnsupportedMethodException ("public Rational.Test.Ft.Value.MethodInfo[] GetMethods()");
		}
		public override Hashtable GetNonValueProperties () {
			return new HashtableEx ();
		}
		public override ProxyTestObject[] GetOwnedObjects () {
			return null;
		}
		public override ProxyTestObject GetOwner () {
			return null;
		}
        /// <summary>
        /// The order of checks matters. A nested control may answer with another proxy first.
        /// Elements accepted by UIAHelper.IsRootBrowserWindow in an XBAP application, and by
        /// UIAHelper.IsSilverlightHost, report no parent, so upward walks end there. A data-item
        /// parent makes the data grid be walked before the parent is asked for again.
        /// </summary>
        public override ProxyTestObject GetParent () {
            if (FtDebug.DEBUG)
                debug.Debug(string.Format("GetParent called for ClassName={0}, Name={1}, ControlType={2}", myTestObject.Current.ClassName, myTestObject.Current.Name, myTestObject.Current.ControlType.ProgrammaticName));

            // Subclasses implementing INestedControl can substitute another proxy as the parent; a
            // null answer falls through to the normal lookup.
            if (this is INestedControl) {
                if (FtDebug.DEBUG)
                    debug.Debug("GetParent, Nested control : " + myTestObject.Current.ControlType.ProgrammaticName);
                ProxyTestObject nestedProxy = ((INestedControl) this).UseNestedProxyForControl();
                if (nestedProxy != null)
                    return nestedProxy;
            }
            if (Sys.NetInfest.IsXBAPApp() && UIAHelper.IsRootBrowserWindow(myTestObject))
                return null;
            if (UIAHelper.IsSilverlightHost(myTestObject))
                return null;
            ProxyTestObject parentProxy = null;
            AutomationElement parent = UIAHelper.GetParent(myTestObject);
            if (FtDebug.DEBUG)
                debug.debug("getparent, parent of " + myTestObject.Current.ControlType.ProgrammaticName + " is " +
                            parent.Current.ControlType.ProgrammaticName);

            if (ControlType.Tab.Equals(parent.Current.ControlType)) {
                if (!ControlType.TabItem.Equals(myTestObject.Current.ControlType)) {
                    if (FtDebug.DEBUG)
                        debug.error("getparent, (UIA ERROR)parent is a tab and not a tabitem ???... " +
                                    "(tabitem is not a child of tab) !!! resetting the hierarchy and finding parent again...");
                    resetTabHierarchy(myTestObject, parent);
                    parent = UIAHelper.GetParent(myTestObject);
                    if (FtDebug.DEBUG)
                        debug.debug("getparent, parent2 of " + myTestObject.Current.ControlType.ProgrammaticName +
                                    " is " + parent.Current.ControlType.ProgrammaticName);
                }
            }
            else if (ControlType.DataItem.Equals(parent.Current.ControlType)) {
                if (FtDebug.DEBUG)
                    debug.debug("getparent, Resetting DG hierarchy, dataitem name :" + parent.Current.Name);
                // The grid under the enclosing data grid is walked first, and the parent returned
                // by the second lookup is the one used.
                ResetDataGridHierarchy(myTestObject);
                parent = UIAHelper.GetParent(myTestObject);
                if (FtDebug.DEBUG)
                    debug.debug("getparent, Resetting DG hierarchy, dataitem name :" + parent.Current.Name);
            }

            // A desktop parent gives null, so top-level elements have no proxy parent.
            if (parent != null && !UIAHelper.IsDesktopWindow(parent))
                parentProxy = domain.GetProxy(parent);
            return parentProxy;
        }
		private void resetTabHierarchy (AutomationElement child, AutomationElement parentTab) {
			AutomationElementCollection tabItems = parentTab.FindAll (TreeScope.Children, new PropertyCondition (AutomationElement.ControlTypeProperty, ControlType.TabItem));
			System.Collections.IEnumerator elements = tabItems.GetEnumerator();
			while (elements.MoveNext()) {
				AutomationElement tabItem = (AutomationElement)elements.Current;
				AutomationElement matchingChild = tabItem.FindFirst (TreeScope.Children, new PropertyCondition (AutomationElement.ControlTypeProperty, child.Current.ControlType));
			}
		}

		/// <summary>
		/// Finds the data grid enclosing the element and walks its control-view subtree with
		/// digTheElement. Any exception here is logged and swallowed, so GetParent still goes on to
		/// a fresh parent lookup.
		/// </summary>
		protected void ResetDataGridHierarchy (AutomationElement myTestObjectInsideDataGrid) {
			if (FtDebug.DEBUG)
				debug.debug ("ResetDataGridHierarchy, Resetting DG hierarchy :" + myTestObjectInsideDataGrid.Current.ControlType.ProgrammaticName
				             + " " + myTestObjectInsideDataGrid.Current.Name);
			try {
				AutomationElement parentDataGrid = UIAHelper.IsContainedInDataGrid (myTestObjectInsideDataGrid);
				if (parentDataGrid != null)
					digTheElement (parentDataGrid);
			}
			catch (System.Exception e) {
				if (FtDebug.DEBUG)
					debug.debug ("ResetDataGridHierarchy, Exception Resetting DG hierarchy : " + e);
			}
			if (FtDebug.DEBUG)
				debug.debug ("ResetDataGridHierarchy, Reset DG hierarchy :" + myTestObjectInsideDataGrid.Current.ControlType.ProgrammaticName
				             + " " + myTestObjectInsideDataGrid.Current.Name);
		}
		/// <summary>
		/// Depth-first control-view walk over the subtree. Recursion does not go below any DataItem
		/// element.
		/// </summary>
		protected void digTheElement (AutomationElement element) {
			if (ControlType.DataItem.Equals (element.Current.ControlType)) {
				AutomationElement firstChild = TreeWalker.ControlViewWalker.GetFirstChild (element);
				return;
			}
			AutomationElement child = TreeWalker.ControlViewWalker.GetFirstChild (element);
			while (child != null) {
				digTheElement (child);
				child = TreeWalker.ControlViewWalker.GetNextSibling (child);
			}
		}
		/// <summary>
		/// Collects every supported UIA property under its programmatic name, converted by
		/// ConvertProperty. It keeps null values and values whose type, or array element type, is a
		/// registered value class other than System.Object. A property whose conversion throws is
		/// logged and skipped, so one bad property does not abort the rest.
		/// </summary>
		public override Hashtable GetProperties () {
			Hashtable properties = new HashtableEx ();
			AutomationProperty[] automationProperties = myTestObject.GetSupportedProperties ();
			for (int i = 0; i < automationProperties.Length; i++) {
				AutomationProperty property = automationProperties[i];
				object val = myTestObject.GetCurrentPropertyValue (property);
				try {
					object convertedPropertyValue = ConvertProperty (val);
					if (convertedPropertyValue == null || IsSupportedValueClass (convertedPropertyValue.GetType ()) ||
					    (convertedPropertyValue.GetType ().IsArray && IsSupportedValueClass (convertedPropertyValue.GetType ().GetElementType ())))
						properties.Add (property.ProgrammaticName, convertedPropertyValue);
				}
				catch (System.Exception e) {
					debug.Error ("Exception while retrieving property value[" + automationProperties[i].ProgrammaticName + "] " + e.Message);
				}
			}
			// Recognition properties fill in only keys that the UIA pass left absent, so UIA
			// values win on a name clash.
			System.Collections.IDictionaryEnumerator proxyRecProps = GetRecognitionProperties ().GetEnumerator();
			while (proxyRecProps.MoveNext()) {
				string propName = proxyRecProps.Key.ToString();
				if (!properties.ContainsKey(propName))
					properties[propName] = proxyRecProps.Value;
			}
			// GetProperty(CLASSINDEX) may trigger the parent's GetMappableChildren; a failure
			// there is only logged and the key is left out.
			if (!properties.Contains (CLASSINDEX))
				try {
					properties.Add (CLASSINDEX, GetProperty (CLASSINDEX));
				}
				catch (System.Exception e) {
					if (FtDebug.DEBUG)
						debug.Debug ("Error in getting .classIndex Property. " + e.StackTrace);
				}
			return properties;
		}
		/// <summary>
		/// Lookup order: a blank name gives null; added recognition properties come first; ".class"
		/// gives the element's ClassName; the process-name keys and ".classIndex" are computed; any
		/// other name is matched against the programmatic names of the supported UIA properties.
		/// Unmatched names give null. Control types come back as their programmatic name, and other
		/// values are returned without ConvertProperty.
		/// </summary>
		public override object GetProperty (string propertyName) {
			object val = null;
			if (propertyName == null || propertyName.Trim ().Length == 0)
				return val;
            if (addedRecProps != null && addedRecProps.Contains(propertyName))
                return addedRecProps[propertyName];

			if (propertyName.Equals (".class")) { //TestObject.CLASS
				val = myTestObject.Current.ClassName;
				return val;
			}
			if (propertyName.Equals (PARENT_PROCESS_NAME)) {
				System.Diagnostics.Process parentProcess = UIAHelper.GetParentProcess (myTestObject);
				// Example: a parent process named "app" gives "app.exe".
				val = string.Format("{0}.exe", parentProcess.ProcessName);
			} else if (propertyName.Equals (PROCESS_NAME)) {
				val = string.Format("{0}.exe", System.Diagnostics.Process.GetCurrentProcess().ProcessName);
			} else if (propertyName.Equals (CLASSINDEX)) { // ClassIndex
				// The index is set as a side effect when the mappable parent lists its children,
				// so the parent's GetMappableChildren runs first and the value is read back from
				// this instance's addedRecProps. With no mappable AutomationElementProxy parent
				// the index is 0. If the value is still absent afterwards, null falls through.
				ProxyTestObject mappableParent = GetMappableParent ();
				if (mappableParent != null && mappableParent is AutomationElementProxy) {
					mappableParent.GetMappableChildren (); // check if this has been calculated
					if (addedRecProps != null && addedRecProps.Contains(propertyName))
						return addedRecProps[propertyName];
				}
				else {
					debug.Verbose (".classIndex returned 0 for parent");
					return 0;
				}
			} else if (!propertyName.Equals (".class"))
				foreach (AutomationProperty autoProp in myTestObject.GetSupportedProperties ()) {
					if (autoProp.ProgrammaticName.Equals (propertyName)) {
						val = myTestObject.GetCurrentPropertyValue (autoProp);
						if (val is ControlType)
							 val = ((ControlType)val).ProgrammaticName;
						break;
					}
				}
			else {
				AutomationProperty[] automationProperties = myTestObject.GetSupportedProperties ();
				for (int i = 0; i < automationProperties.Length; i++) {
					AutomationProperty property = automationProperties[i];
					if (property.ProgrammaticName.Equals (propertyName)) {
						object tmpVal = myTestObject.GetCurrentPropertyValue (property);
						try {
							object convertedPropertyValue = ConvertProperty (tmpVal);
							if (convertedPropertyValue == null || IsSupportedValueClass (convertedPropertyValue.GetType ()) ||
							    (convertedPropertyValue.GetType ().IsArray && IsSupportedValueClass (convertedPropertyValue.GetType ().GetElementType ())))
								val = convertedPropertyValue;
						}
						catch (System.Exception e) {
							debug.Error ("Exception while retrieving property value[" + automationProperties[i].ProgrammaticName + "] " + e.Message);
						}
						break;
					}
				}
			}
			debug.Debug (string.Format ("Value for property {0} = {1}", propertyName, val));
			return val;
		}
		/// <summary>
		/// Returns the text after the last dot. Example: "ControlType.RadioButton" gives
		/// "RadioButton"; a name without dots comes back whole.
		/// </summary>
		private string GetPropertyNameFromAutomationProperty (string fullPropName) {
			string[] parts = fullPropName.Split ('.');
			return parts[parts.Length-1];
		}
		/// <summary>
		/// Used when no recognition attribute set is configured for the class: class name, Name,
		/// AutomationId and class index, plus the current process name for windows. The first three
		/// are keyed by UIA programmatic names, so GetProperty can resolve them again.
		/// </summary>
		private Hashtable GetDefaultRecognitionProperties () {
			Hashtable defaultProps = new HashtableEx();
			defaultProps.Add(AutomationElement.ClassNameProperty.ProgrammaticName, myTestObject.Current.ClassName);
			defaultProps.Add(AutomationElementIdentifiers.NameProperty.ProgrammaticName, myTestObject.Current.Name);
			defaultProps.Add(AutomationElement.AutomationIdProperty.ProgrammaticName, myTestObject.Current.AutomationId);
			defaultProps.Add(CLASSINDEX, GetProperty(CLASSINDEX));
			if (myTestObject.Current.ControlType == ControlType.Window) {
				defaultProps.Add(PROCESS_NAME, string.Format("{0}.exe", System.Diagnostics.Process.GetCurrentProcess().ProcessName));
			}
			return defaultProps;
		}
        /// <summary>
        /// These defaults pair with the default property set: 0 for blank names, 50 for
        /// ".classIndex" in any letter case, and 100 for everything else.
        /// </summary>
        private int GetDefaultRecognitionPropertyWeight(string propertyName) {
            if (propertyName == null || propertyName.Trim().Length == 0)
                return 0;
            if (string.Equals(propertyName, CLASSINDEX, StringComparison.OrdinalIgnoreCase)) {
				return 50;
            }
            return 100;
        }
		/// <summary>
		/// Only the keys of the configured attribute table are used here, and each value is read
		/// fresh through GetProperty. A property that throws is logged and left out, so the result
		/// can hold fewer entries than the configuration.
		/// </summary>
		public override Hashtable GetRecognitionProperties () {
            string testDomainName = domain.GetName();
            Hashtable properties = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), testDomainName);
            if (properties == null) {
                return GetDefaultRecognitionProperties();
            }
            else {
                HashtableEx propertiesAndValues = new HashtableEx();
                System.Collections.IEnumerator keys = properties.Keys.GetEnumerator();

                while (keys.MoveNext()) {
                    string fullPropName= (string) keys.Current;
                    try {
                        propertiesAndValues.Put(fullPropName, GetProperty(fullPropName));
                    }
                    catch (System.Exception e) {
                        debug.Debug(e.StackTrace);
                    }
                }
                return propertiesAndValues;
            }
        }
		/// <summary>
		/// Configured weights are stored as strings and parsed; Int32.Parse throws FormatException
		/// on text that is not numeric. A configured class without the property raises
		/// RecognitionAttributesManagerException instead of falling back to the defaults. Example:
		/// a stored weight "90" returns 90.
		/// </summary>
		public override int GetRecognitionPropertyWeight (string propertyName) {
            if (propertyName == null || propertyName.Trim().Length == 0)
				return 0;
            string testDomainName = domain.GetName();
            Hashtable recPropertyWeights = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), testDomainName);
            if (recPropertyWeights == null)
    			return GetDefaultRecognitionPropertyWeight(propertyName);
            else {
                string weight = (string)recPropertyWeights[propertyName];
                if (weight != null && weight.Trim().Length > 0) {
                    return System.Int32.Parse(weight);
                }
                else {
                    throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class"+GetObjectClassName() + propertyName+" properties weight");
                }
            }
		}
		/// <summary>
		/// Standard properties are the same table as GetProperties.
		/// </summary>
		public override Hashtable GetStandardProperties () {
			return GetProperties ();
		}
		public override Hashtable GetTestDataTypes () {
			return new HashtableEx ();
		}
		public override TestDomainImplementation GetTestDomain () {
			return domain;
		}
		/// <summary>
		/// Every proxy of this class reports the same script-side class name.
		/// </summary>
		public override string GetTestObjectClassName () {
			return "GuiTestObject";
		}
        /// <summary>
        /// Returns the top parent only when it should be mapped, otherwise null.
        /// </summary>
        public override ProxyTestObject GetTopMappableParent()
        {
            ProxyTestObject topParent = GetTopParent();
            if (!topParent.ShouldBeMapped())
            {
                return null;
            }

            return topParent;
        }

        /// <summary>
        /// The top parent is the outermost container found by GetTopSilverlightContainer and
        /// wrapped by the domain; null when that search gives null.
        /// </summary>
        public override Rational.Test.Ft.Domain.ProxyTestObject GetTopParent () {
			AutomationElement element = GetTopSilverlightContainer ();
			if (element != null)
				return domain.GetProxy (element);
			return null;
		}
		/// <summary>
		/// Climbs the control view, starting with this element itself, until an element accepted by
		/// UIAHelper.IsSilverlightHost. Reaching the desktop root ends the walk with the root as
		/// the result, and a null parent gives null. Example: Button, Pane, host gives the host;
		/// Button, Pane, desktop gives the desktop root.
		/// </summary>
		private AutomationElement GetTopSilverlightContainer () {
			debug.debug ("GetTopSilverlightContainer : " + this.myTestObject);
			TreeWalker walker = System.Windows.Automation.TreeWalker.ControlViewWalker;
			AutomationElement parent = null;
			AutomationElement child = this.myTestObject;
			if (UIAHelper.IsSilverlightHost (child)) {
				debug.debug ("GetTopSilverlightContainer : This is the top container...");
				return child;
			}
			while (true) {
				parent = walker.GetParent (child);
				if (parent == AutomationElement.RootElement) {
					debug.error ("GetTopSilverlightContainer : desktop, should not be here... !");
					child = parent;
					break;
				}
				if (parent == null) {
					debug.error ("GetTopSilverlightContainer : parent is null, should not be here... !");
					return null;
				}
				else if (UIAHelper.IsSilverlightHost (parent)) {
					debug.debug ("GetTopSilverlightContainer, found top container, breaking");
					child = parent;
					break;
				}
				child = parent;
			}
			debug.debug ("GetTopSilverlightContainer name : " + child.Current.Name);
			debug.debug ("GetTopSilverlightContainer handle : " + child.Current.NativeWindowHandle);
			return child;
		}
		/// <summary>
		/// Built once per instance from the GetUniqueIdX chain followed by the process id, so the
		/// same chain in two processes gives different ids.
		/// </summary>
		public override string GetUniqueId () {
			if (uniqueId == null) {
				if (pid == null) {
					pid = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
				}
				uniqueId = GetUniqueIdX (this) + pid;
			}
			return uniqueId;
		}
		/// <summary>
		/// Routes by the action's event state. State 1 with exactly one click goes to the press
		/// handler; state 2 goes to the release handler only for multi-clicks or drags; state 8
		/// records a hover. Any other combination records nothing here. currentMethod is cleared
		/// first so that a stale name cannot be recorded.
		/// </summary>
		public override void ProcessMouseEvent (IMouseActionInfo action) {
			if (FtDebug.DEBUG)
				debug.Verbose ("Process Mouse Event: event=" + action.GetEventState());
			currentMethod = null;
			switch (action.GetEventState()) {
			case 1:
				if (action.GetClickCount() == 1) {
					ProcessPreDownMouseEvent (action);
					return;
				}
				break;
			case 2:
				if (action.GetClickCount() != 1 || action.IsDrag()) {
					ProcessPreUpMouseEvent (action);
					return;
				}
				break;
			case 8:
				ProcessHoverMouseEvent (action);
				return;
			}
		}
		public override void SetIndexer (string name, object[] indexes, object val) {
			throw new UnsupportedMethodException ("void SetIndexer(string name, object[] indexes, object val)");
		}
		public override void SetProperty (string propertyName, object value) {
			throw new UnsupportedMethodException ("void SetProperty(string propertyName, object value_Renamed)");
		}
		/// <summary>
		/// Returning false makes the mappable-hierarchy methods skip this proxy and use its
		/// children or parent instead; subclasses can override it.
		/// </summary>
		public override bool ShouldBeMapped () {
			return false;
		}
		/// <summary>
		/// Example: a control type named "ControlType.Button" gives the role "Button".
		/// GetObjectClassName below returns the full programmatic name, so role and class name
		/// differ by that prefix.
		/// </summary>
		public override string GetRole () {
			return GetPropertyNameFromAutomationProperty (myTestObject.Current.ControlType.ProgrammaticName);
		}
		public override string GetObjectClassName () {
			return myTestObject.Current.ControlType.ProgrammaticName;
		}
		/// <summary>
		/// Wraps the element and climbs to its mappable ancestor. Returns null when that resolves
		/// to this proxy, so a point over this proxy's own area gives no child.
		/// </summary>
		protected Rational.Test.Ft.Domain.ProxyTestObject GetMappableProxy (AutomationElement element) {
			if (element == null)
				return null;
			if (FtDebug.DEBUG)
				debug.Debug ("GetMappableProxy, element : " + element.Current.ControlType.ProgrammaticName);
			ProxyTestObject proxy = domain.GetProxy (element);
			if (!proxy.ShouldBeMapped ())
				proxy = proxy.GetMappableParent ();
			if (this.Equals (proxy)) {
				if (FtDebug.DEBUG)
					debug.Debug ("GetMappableProxy, same proxy at point, returning null");
				return null;
			}
			return proxy;
		}
		protected virtual AutomationElement GetChildAtPoint (AutomationElement element, System.Drawing.Point pt) {
			return GetChildAtPoint (element, pt, TreeWalker.ControlViewWalker);
		}
		/// <summary>
		/// Descends recursively into the first child whose bounding rectangle contains the point
		/// and returns the deepest such element, or the element itself when no child contains it.
		/// Tab items are searched even when their own rectangle misses the point, matching their
		/// place in IsListedInNonContainingControl.
		/// </summary>
		protected virtual AutomationElement GetChildAtPoint (AutomationElement element, System.Drawing.Point pt, TreeWalker walker) {
			AutomationElement child = walker.GetFirstChild (element);
			while (child != null) {
				if (child.Current.BoundingRectangle.Contains (pt.X, pt.Y))
					return GetChildAtPoint (child, pt, walker);
				if (ControlType.TabItem.Equals (child.Current.ControlType)) {
					AutomationElement e = GetChildAtPoint (child, pt, walker);
					// When the search inside a tab item finds nothing deeper it returns the tab
					// item itself, and the scan goes on with its siblings.
					if (!child.Equals (e))
						return e;
				}
				child = walker.GetNextSibling (child);
			}
			return element;
		}
		/// <summary>
		/// Starts from the element UIA reports at the screen point, refines it with the
		/// control-view descent, then climbs to the mappable proxy. Returns null when UIA finds
		/// nothing, when the point resolves to this element or its proxy, or when a nested control
		/// answers with this proxy.
		/// </summary>
		public virtual object GetChildAtPoint (System.Drawing.Point pt) {
			if (FtDebug.DEBUG)
				debug.Debug ("GetChildAtPoint, called for : " + myTestObject.Current.ControlType.ProgrammaticName + " at point " + pt);
			AutomationElement element = AutomationElement.FromPoint (new System.Windows.Point (pt.X, pt.Y));
			if (element == null) {
				if (FtDebug.DEBUG)
					debug.Debug ("GetChildAtPoint, element null");
				return null;
			}

			element = GetChildAtPoint (element, pt);
			if (element.Equals (myTestObject)) {
				if (FtDebug.DEBUG)
					debug.Debug ("GetMappableProxy, same test object, returning null : " + element.Current.ControlType.ProgrammaticName);
				return null;
			}
			ProxyTestObject mappableProxy = GetMappableProxy (element);
			// A nested control whose UseNestedProxyForControl gives null keeps the mappable proxy
			// found above.
			if (mappableProxy is INestedControl) {
				if (FtDebug.DEBUG)
					debug.Debug ("GetChildAtPoint, Nested control");
				ProxyTestObject nestedProxy = ((INestedControl)mappableProxy).UseNestedProxyForControl ();
				if (nestedProxy != null && !this.Equals (nestedProxy))
					return nestedProxy;
				if (this.Equals (nestedProxy)) {
					return null;
				}
			}
			return mappableProxy;
		}
		/// <summary>
		/// Recursive chain up the mappable parents. Each level adds the simple class name, '$', the
		/// wrapped object's hash code and GetRecPropsImage(), then '.' and the parent's part; a
		/// null parent ends it with "". Example with one parent and no added properties:
		/// "&lt;class&gt;$&lt;hash&gt;.&lt;class&gt;$&lt;hash&gt;." comes before the process id.
		/// </summary>
		private string GetUniqueIdX (ProxyTestObject proxy) {
			if (proxy == null)
				return "";
			object testObject = proxy.GetObject ();
			return FtReflection.ComputeSimpleClassName (testObject) + '$' + testObject.GetHashCode () + GetRecPropsImage () +
			       '.' + GetUniqueIdX (proxy.GetMappableParent ());
		}
		/// <summary>
		/// Subclasses can return another proxy to own the recorded actions and the flag
		/// computation; SetMethodSpecification falls back to this when it is null.
		/// </summary>
		protected virtual ProxyTestObject GetTestObjectForMethodSpec () {
			return this;
		}
		/// <summary>
		/// Runs on press before the click arguments are computed, so the release logic can compare
		/// positions against the pressed rectangle.
		/// </summary>
		protected virtual void SetRecordCache () {
			PredownScreenRect = GetScreenRectangle ();
		}
		/// <summary>
		/// Converts a screen point to element-relative coordinates. Example: a rectangle at (100,
		/// 200) and a point (130, 215) give (30, 15). Subclasses may return other or further
		/// arguments, and callers test the list for null or emptiness.
		/// </summary>
		protected virtual ArrayList GetActionArgs (System.Drawing.Point point) {
			ArrayList argsAtPoint = new ArrayList (3);
			System.Drawing.Rectangle rect = GetScreenRectangle ();
			argsAtPoint.Add (new System.Drawing.Point (point.X - rect.Left, point.Y - rect.Top));
			return argsAtPoint;
		}
		/// <summary>
		/// Records a provisional "click" as soon as the button goes down, using the first event's
		/// point and the last event's modifiers. The release handler may replace it with a
		/// double-click, multi-click or drag, reusing the cached rectangle, clickArgs and
		/// preDownState set here.
		/// </summary>
		protected virtual void ProcessPreDownMouseEvent (IMouseActionInfo action) {
			IMouseEventInfo downFirstInfo = action.GetEventInfo (0);
			int downLastIndex = action.GetEventCount () - 1;
			IMouseEventInfo downLastInfo = action.GetEventInfo (downLastIndex);
			System.Drawing.Point prePt = new System.Drawing.Point (downFirstInfo.GetX (), downFirstInfo.GetY ());
			SetRecordCache ();
			clickArgs = GetActionArgs (prePt);
			currentMethod = "click";
			preDownState = GetScriptCommandFlags ();
			SetMethodSpecification (action, currentMethod, SetClickArgs (downLastInfo.GetModifiers ()), preDownState);
		}
		/// <summary>
		/// The object counts as moved only if its top-left corner changed since the press and the
		/// drag end lies inside its new rectangle. Example: pressed at rectangle (10, 10, 50, 20),
		/// released at (100, 100) with the rectangle now (90, 95, 50, 20): moved. A change of size
		/// alone does not count.
		/// </summary>
		protected bool IsObjctMoved (System.Drawing.Point dragEndPoint) {
			System.Drawing.Rectangle currentScreenRect = GetScreenRectangle ();
			if ((currentScreenRect.Top != PredownScreenRect.Top || currentScreenRect.Left != PredownScreenRect.Left)) {
				if (currentScreenRect.Contains (dragEndPoint))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns a copy, so later inserts of click counts or modifiers leave clickArgs unchanged.
		/// The list is empty, never null, when no press was recorded.
		/// </summary>
		protected virtual ArrayList SetDownPointArgs () {
			ArrayList args = null;
			int argsSize = 0;
			if (clickArgs != null)
				argsSize = clickArgs.Count;
			args = new ArrayList (argsSize);
			for (int i = 0; i < argsSize; i++)
				args.Add (clickArgs[i]);
			return args;
		}
		/// <summary>
		/// Modifier values 0 and 1 add nothing; any other value is inserted first as a
		/// MouseModifiers argument. Example: clickArgs [(30, 15)] with modifiers 4 give
		/// [MouseModifiers(4), (30, 15)].
		/// </summary>
		protected ArrayList SetClickArgs (int modifiers) {
			ArrayList args = SetDownPointArgs ();
			if (modifiers != 0 && modifiers != 1)
				args.Insert (0, new MouseModifiers (modifiers));
			return args;
		}
        /// <summary>
        /// Combines 1 when disabled and 2 when not showing. Example: a disabled, off-screen object
        /// gives 3, and an enabled, visible one gives 0. Objects that are not IGraphical use the
        /// base flags.
        /// </summary>
        public override Rational.Test.Ft.Script.ScriptCommandFlags GetScriptCommandFlags() {
            ProxyTestObject test = GetTestObjectForMethodSpec();
            if (test is IGraphical) {
                IGraphical g = (IGraphical)test;
                return new ScriptCommandFlags((g.IsEnabled() ? 0 : 1)
                    | (g.IsShowing() ? 0 : 2));
            }
            return base.GetScriptCommandFlags();
        }
		/// <summary>
		/// Copies the list into an array, empty when the list is null or empty, and records it on
		/// the action as a proxy call on GetTestObjectForMethodSpec(), or on this when that is
		/// null.
		/// </summary>
		protected virtual void SetMethodSpecification (IMouseActionInfo action, string method, ArrayList args, ScriptCommandFlags flags) {
			object[] realArgs = null;
			if (args != null && args.Count > 0) {
				realArgs = new object[args.Count];
				for (int i = 0; i < args.Count; i++)
					realArgs[i] = args[i];
			}
			else
				realArgs = new object[]{};
            ProxyTestObject methodSpecProxy = GetTestObjectForMethodSpec();
            if (methodSpecProxy != null)
    			action.SetActionMethodSpecification (MethodSpecification.ProxyMethod (methodSpecProxy, method, realArgs, flags));
            else
                action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, method, realArgs, flags));
        }
		/// <summary>
		/// Chooses the method for multi-click gestures. A drag that left the object in place
		/// becomes "nClickDrag" when both ends are inside, or "nClickDragToScreenPoint" with the
		/// action's drop specification when only the start is. A drag that moved the object targets
		/// the proxy under the end point. A plain multi-click inside becomes "nClick". Example: a
		/// triple click at (30, 15) with no modifiers gives [3, (30, 15)].
		/// </summary>
		protected virtual ArrayList SetMultiClickAction (IMouseActionInfo action, int clicks, int modifiers, bool isDrag, System.Drawing.Point firstPoint, System.Drawing.Point lastPoint) {
			if (FtDebug.DEBUG)
				debug.Verbose (GetType ().FullName + ".SetMultiClickAction firstPoint=" + firstPoint + " secondPoint=" + lastPoint);
			ArrayList args = null;
			if (isDrag && !IsObjctMoved (lastPoint)) {
				if (IsPointInObject (firstPoint) && IsPointInObject (lastPoint)) {
					currentMethod = "nClickDrag";
					args = SetDownPointArgs ();
					if (args == null || args.Count == 0)
						args = GetDefaultActionArgs (firstPoint);
					ArrayList upArgs = GetActionArgs (lastPoint);
					if (upArgs == null || upArgs.Count == 0)
						upArgs = GetDefaultActionArgs (lastPoint);
					// End-point arguments follow the press arguments. Example: press (5, 5) and
					// release (40, 5) give [(5, 5), (40, 5)].
					for (int i = 0, n = (upArgs == null) ? 0 : upArgs.Count; i < n; i++)
						args.Add (upArgs[i]);
					if (FtDebug.DEBUG)
						debug.Verbose ("record as simple object based nClickDrag");
				} else if (IsPointInObject (firstPoint)) {
					if (FtDebug.DEBUG)
						debug.Verbose (GetType ().FullName + ".SetMultiClickAction - about to call GetDropPointMethodSpecification()");
					currentMethod = "nClickDragToScreenPoint";
					args = SetDownPointArgs ();
					// With no press arguments, the start point is taken relative to the rectangle
					// cached at press.
					if (args.Count == 0)
						args.Add (new System.Drawing.Point (firstPoint.X - PredownScreenRect.Left, firstPoint.Y - PredownScreenRect.Top));
					args.Add (action.GetDropPointMethodSpecification ());
				} else {
					if (FtDebug.DEBUG)
						debug.Verbose ("firstpoint is not within object!");
				}
			} else if (isDrag && IsObjctMoved (lastPoint)) {
				if (FtDebug.DEBUG)
					debug.Verbose (GetType ().FullName + ".SetMultiClickAction - about to call GetMethodSpecForPoint()");
				currentMethod = "nClickDragToScreenPoint";
				args = SetDownPointArgs ();
				// The drop target is described by the proxy reached just above this one under the
				// end point.
				ProxyTestObject proxy = GetProxyAtPoint (lastPoint);
				args.Add (((AutomationElementProxy)proxy).GetMethodSpecForPoint (lastPoint));
			} else if (!isDrag && IsPointInObject (firstPoint)) {
				if (FtDebug.DEBUG)
					debug.Verbose ("record as simple object based NClick");
				currentMethod = "nClick";
				args = GetActionArgs (firstPoint);
				if (args.Count == 0)
					args.Add (new System.Drawing.Point (firstPoint.X - PredownScreenRect.Left, firstPoint.Y - PredownScreenRect.Top));
			} else {
				if (FtDebug.DEBUG)
					debug.Verbose ("firstpoint is not within object!");
			}
			// With the first point outside the object nothing is recorded.
			if (args == null)
				return null;
			// Here only a zero modifier value is left out, and the click count is inserted in
			// front of everything.
			if (modifiers != 0)
				args.Insert (0, new MouseModifiers (modifiers));
			args.Insert (0, clicks);
			return args;
		}
		/// <summary>
		/// Concatenates "$key:value" for each added property in hashtable enumeration order, or
		/// gives "" when there are none. Example: a single ".classIndex" entry gives
		/// "$.classIndex:" followed by the index's string form.
		/// </summary>
		private string GetRecPropsImage () {
			string image = "";
			if (HasAddedRecognitionProperties ()) {
                foreach (string key in addedRecProps.Keys) {
                    image += "$" + key + ":" + addedRecProps[key];
                }
            }
			return image;
		}
		/// <summary>
		/// Searches each top-level AutomationElementProxy, descending with GetChildAtPoint. When
		/// the chain reaches this proxy's own object, the proxy found just before it is returned. A
		/// chain that ends without reaching it moves on to the next top-level object, and null is
		/// returned when none does.
		/// </summary>
		protected ProxyTestObject GetProxyAtPoint (System.Drawing.Point point) {
			ProxyTestObject nextProxy = null;
			ProxyTestObject pto = null;
			System.Collections.IEnumerator itr = GetTestDomain ().GetTopLevelObjects ();
			while (itr.MoveNext()) {
				ProxyTestObject o = (ProxyTestObject)itr.Current;
				if (o is AutomationElementProxy) {
					pto = o;
					nextProxy = (ProxyTestObject)((AutomationElementProxy)o).GetChildAtPoint (point);
					while (nextProxy != null) {
						if (!nextProxy.IsSameObject (theTestObject)) {
							pto = nextProxy;
							nextProxy = (ProxyTestObject)((AutomationElementProxy)nextProxy).GetChildAtPoint (point);
						} else {
							return pto;
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Like GetActionArgs but relative to the rectangle's X and Y. Gives null, with an error
		/// logged, when the rectangle is empty.
		/// </summary>
		protected virtual ArrayList GetDefaultActionArgs (System.Drawing.Point point) {
			ArrayList args = null;
			System.Drawing.Rectangle rect = GetScreenRectangle ();
			if (!rect.IsEmpty) {
				args = new ArrayList (2);
				args.Add (new System.Drawing.Point (point.X - rect.X, point.Y - rect.Y));
			}
			else {
				debug.Error ("No screenRectangle returned for " + this.GetObjectClassName ());
			}
			return args;
		}
		/// <summary>
		/// Single-click counterpart of SetMultiClickAction, choosing "drag" or "dragToScreenPoint".
		/// When only the start is inside and the action has no drop specification, it returns null
		/// and leaves currentMethod unset, so nothing is recorded. No click count is prefixed, and
		/// modifiers 0 and 1 are left out as in SetClickArgs.
		/// </summary>
		protected virtual ArrayList SetDrag (IMouseActionInfo action, int modifiers, System.Drawing.Point firstPoint, System.Drawing.Point nthPoint) {
			if (FtDebug.DEBUG)
				debug.Verbose (GetType ().FullName + ".setDrag firstPoint=" + firstPoint + " secondPoint=" + nthPoint);
			ArrayList args = null;
			if (!IsObjctMoved (nthPoint)) {
				if (IsPointInObject (firstPoint) && IsPointInObject (nthPoint)) {
					currentMethod = "drag";
					args = SetDownPointArgs ();
					if (args == null || args.Count == 0)
						args = GetDefaultActionArgs (firstPoint);
					ArrayList upArgs = GetActionArgs (nthPoint);
					if (upArgs == null || upArgs.Count == 0)
						upArgs = GetDefaultActionArgs (nthPoint);
					for (int i = 0, n = (upArgs == null) ? 0 : upArgs.Count; i < n; i++)
						args.Add (upArgs[i]);
					if (FtDebug.DEBUG)
						debug.Verbose ("record as simple object based drag");
				} else if (IsPointInObject (firstPoint)) {
					if (FtDebug.DEBUG)
						debug.Verbose (GetType ().FullName + ".setDrag - about to call GetDropPointMethodSpecification()");
					args = SetDownPointArgs ();
					if (action.GetDropPointMethodSpecification () == null)
						return null;
					currentMethod = "dragToScreenPoint";
					args.Add (action.GetDropPointMethodSpecification ());
				} else {
					if (FtDebug.DEBUG)
						debug.Verbose ("firstpoint is not within object!");
				}
			} else {
				if (FtDebug.DEBUG)
					debug.Verbose (GetType ().FullName + ".setDrag - about to call GetDropPointMethodSpecification()");
				currentMethod = "dragToScreenPoint";
				args = SetDownPointArgs ();
				ProxyTestObject proxy = GetProxyAtPoint (nthPoint);
				args.Add (((AutomationElementProxy)proxy).GetMethodSpecForPoint (nthPoint));
			}
			if (args == null)
				return null;
			if (modifiers != 0 && modifiers != 1)
				args.Insert (0, new MouseModifiers (modifiers));
			return args;
		}
		/// <summary>
		/// A hover is recorded at the first event's point; flags are captured here because no press
		/// comes before it.
		/// </summary>
		protected virtual void ProcessHoverMouseEvent (IMouseActionInfo action) {
			IMouseEventInfo firstInfo = action.GetEventInfo (0);
			preDownState = GetScriptCommandFlags ();
			SetMethodSpecification (action, "hover", GetActionArgs (new System.Drawing.Point (firstInfo.GetX (), firstInfo.GetY ())), preDownState);
		}
		/// <summary>
		/// Chooses by click count and drag. More than two clicks, or a drag with two or more
		/// clicks, go to SetMultiClickAction; exactly two clicks without a drag become
		/// "doubleClick" with the press arguments; a single-click drag goes to SetDrag. Example:
		/// two clicks with a drag take the nClickDrag path. A method is recorded only when a name
		/// was set, using the flags captured at press.
		/// </summary>
		protected virtual void ProcessPreUpMouseEvent (IMouseActionInfo action) {
			if (FtDebug.DEBUG)
				debug.Verbose (GetType ().FullName + ".ProcessPreUpMouseEvent()");
			ArrayList args = null;
			int lastIndex = action.GetEventCount () - 1;
			IMouseEventInfo firstInfo = action.GetEventInfo (0);
			IMouseEventInfo lastInfo = action.GetEventInfo (lastIndex);
			int modifiers = lastInfo.GetModifiers ();
			System.Drawing.Point firstPoint = new System.Drawing.Point (firstInfo.GetX (), firstInfo.GetY ());
			System.Drawing.Point lastPoint = new System.Drawing.Point (lastInfo.GetX (), lastInfo.GetY ());
			int clicks = action.GetClickCount ();
			if (clicks > 2 || (action.IsDrag () && (clicks > 1))) {
				if (FtDebug.DEBUG)
					debug.Verbose ("Recording NClick or NClickDrag");
				args = SetMultiClickAction (action, clicks, modifiers, action.IsDrag (), firstPoint, lastPoint);
			} else if (clicks == 2 && !action.IsDrag ()) {
				// If no press was seen, the first event's point supplies the arguments.
				if (clickArgs == null)
					clickArgs = GetActionArgs (firstPoint);
				args = SetClickArgs (modifiers);
				currentMethod = "doubleClick";
			} else if (action.IsDrag ()) {
				if (FtDebug.DEBUG)
					debug.Verbose ("Recording drag");
				args = SetDrag (action, modifiers, firstPoint, lastPoint);
			}
			if (currentMethod != null)
				SetMethodSpecification (action, currentMethod, args, preDownState);
		}
		/// <summary>
		/// The click overloads default to the left button and the element-relative center point,
		/// and all go through NClick with one click.
		/// </summary>
		public void Click (Rational.Test.Ft.Script.MouseModifiers modifiers, System.Drawing.Point pt) {
			NClick (1, modifiers, pt);
		}
		public void Click (System.Drawing.Point pt) {
			Click (MouseModifiers.Left (), pt);
		}
		public void Click (Rational.Test.Ft.Script.MouseModifiers modifiers) {
			Click (modifiers, GetCenterPoint ());
		}
		public void Click () {
			Click (MouseModifiers.Left ());
		}
		/// <summary>
		/// The double-click overloads use the same defaults and call NClick with two clicks.
		/// </summary>
		public void DoubleClick (Rational.Test.Ft.Script.MouseModifiers modifiers, System.Drawing.Point pt) {
			NClick (2, modifiers, pt);
		}
		public void DoubleClick (System.Drawing.Point pt) {
			DoubleClick (MouseModifiers.Left (), pt);
		}
		public void DoubleClick (Rational.Test.Ft.Script.MouseModifiers modifiers) {
			DoubleClick (modifiers, GetCenterPoint ());
		}
		public void DoubleClick () {
			DoubleClick (MouseModifiers.Left ());
		}
        /// <summary>
        /// Readies the element, converts both element-relative points and drags through the screen
        /// channel. PointToScreen throws when either point falls outside the clipped visible area.
        /// </summary>
        public void Drag(Rational.Test.Ft.Script.MouseModifiers modifiers, System.Drawing.Point pt1, System.Drawing.Point pt2) {
            GetObjectReadyForAction();
			BaseChannelScreen.Drag (modifiers, PointToScreen (pt1), PointToScreen (pt2));
		}
		public void Drag (System.Drawing.Point pt1, System.Drawing.Point pt2) {
			Drag (MouseModifiers.Left (), pt1, pt2);
		}
		/// <summary>
		/// Drags from the center to the inner bottom-right corner. Example: a 100×30 element drags
		/// from (50, 15) to (99, 29).
		/// </summary>
		public void Drag (Rational.Test.Ft.Script.MouseModifiers modifiers) {
			System.Drawing.Rectangle rect = GetScreenRectangle ();
			System.Drawing.Point pt2 = new System.Drawing.Point (rect.Width - 1, rect.Height - 1);
			Drag (modifiers, GetCenterPoint (), pt2);
		}
		public void Drag () {
			Drag (MouseModifiers.Left ());
		}
		/// <summary>
		/// Low-level drag: press, jiggle around the start, move to the target, wait 40 ×
		/// MOUSE_DELAY, jiggle around the target, move again and release, with MOUSE_DELAY pauses
		/// between the steps. At the default delay of 50 the sleeps add up to 2600 ms.
		/// </summary>
		protected void LLDragMouse (MouseModifiers modifiers, System.Drawing.Point fromPoint, System.Drawing.Point toPoint) {
			LLMouseDown (modifiers, fromPoint);
			System.Threading.Thread.Sleep (MOUSE_DELAY);
			JiggleMouse (modifiers, fromPoint);
			LLMouseMove (modifiers, toPoint);
			System.Threading.Thread.Sleep (MOUSE_DELAY * 40);
			JiggleMouse (modifiers, toPoint);
			System.Threading.Thread.Sleep (MOUSE_DELAY);
			LLMouseMove (modifiers, toPoint);
			System.Threading.Thread.Sleep (MOUSE_DELAY);
			LLMouseUp (modifiers, toPoint);
			System.Threading.Thread.Sleep (MOUSE_DELAY);
		}
		/// <summary>
		/// Emits four move events offset by DRAG_DIST around the point, each followed by
		/// MOUSE_DELAY. With DRAG_DIST 2 the offsets are (+2, -2), (-2, -2), (+2, +2), (-2, +2),
		/// because C# remainders keep the sign: -3 % 2 and -1 % 2 are -1. The loop never lands on
		/// the exact point; the caller's next move does.
		/// </summary>
		protected void JiggleMouse (MouseModifiers modifiers, System.Drawing.Point point) {
			for (int i = 0, yfactor = -3; i < 4; i ++, yfactor += 2) {
				new LLMouseEvent (3, modifiers.GetBitmap (), new System.Drawing.Point (point.X + DRAG_DIST * (1 - 2 * (i % 2)), point.Y + DRAG_DIST * (yfactor % 2))).Emit();
				System.Threading.Thread.Sleep (MOUSE_DELAY);
			}
		}
		protected void LLMouseDown (MouseModifiers modifiers, System.Drawing.Point pt) {
			new LLMouseEvent (1, modifiers.GetBitmap (), pt).Emit();
		}
		protected void LLMouseUp (MouseModifiers modifiers, System.Drawing.Point pt) {
			new LLMouseEvent (2, modifiers.GetBitmap (), pt).Emit();
		}
		protected void LLMouseMove (MouseModifiers modifiers, System.Drawing.Point pt) {
			new LLMouseEvent (3, modifiers.GetBitmap (), pt).Emit();
		}
		/// <summary>
		/// Unlike Drag, the start point is converted first and readiness is checked against that
		/// screen point. The target is already a screen point and is not checked, and the low-level
		/// jiggle drag is used instead of the screen channel.
		/// </summary>
		public void DragToScreenPoint (MouseModifiers modifiers, System.Drawing.Point objectPt, System.Drawing.Point screenPt) {
			System.Drawing.Point pt = PointToScreen (objectPt);
			GetObjectReadyForAction (pt);
			LLDragMouse (modifiers, pt, screenPt);
		}
		public void DragToScreenPoint (System.Drawing.Point objectPt, System.Drawing.Point screenPt) {
			DragToScreenPoint (MouseModifiers.Left (), objectPt, screenPt);
		}
		public void DragToScreenPoint (System.Drawing.Point screenPt) {
			DragToScreenPoint (GetCenterPoint (), screenPt);
		}
		public System.Drawing.Rectangle GetClippedScreenRectangle () {
			return GetClippedScreenRectangle (myTestObject);
		}
		/// <summary>
		/// Control types whose rectangles are not treated as containing their children; clipping,
		/// rectangle fallbacks and GetRectContainedMappableParent step over them.
		/// </summary>
		protected bool IsListedInNonContainingControl (ControlType type) {
			return ControlType.ComboBox.Equals (type) || ControlType.TabItem.Equals (type)
				|| ControlType.Group.Equals (type) || ControlType.DataItem.Equals (type);
		}
		/// <summary>
		/// Intersects the element's rectangle with the rectangle of each control-view ancestor
		/// below the desktop, skipping the listed types, and returns Empty as soon as nothing is
		/// left. Example: an element (0, 0, 100, 50) inside a pane (0, 0, 80, 80) clips to (0, 0,
		/// 80, 50).
		/// </summary>
		public virtual System.Drawing.Rectangle GetClippedScreenRectangle (AutomationElement element) {
			if (FtDebug.DEBUG)
				debug.debug ("GetClippedScreenRectangle : " + element.Current.ControlType.ProgrammaticName +
				             " -- " + myTestObject.Current.ControlType.ProgrammaticName);
			System.Drawing.Rectangle rect = GetScreenRectangle (element);
			AutomationElement parent = TreeWalker.ControlViewWalker.GetParent (element);
			while (parent != null && parent != AutomationElement.RootElement) {
				if (IsListedInNonContainingControl (parent.Current.ControlType)) {
					parent = TreeWalker.ControlViewWalker.GetParent (parent);
					continue;
				}
				System.Drawing.Rectangle parentRect = GetScreenRectangle (parent);
				rect.Intersect (parentRect);
				if (rect.IsEmpty)
					return System.Drawing.Rectangle.Empty;
				parent = TreeWalker.ControlViewWalker.GetParent (parent);
			}
			if (FtDebug.DEBUG)
				debug.debug ("GetClippedScreenRectangle end : " + rect);
			return rect;
		}
		/// <summary>
		/// Converts an element-relative point to screen coordinates with no visibility check,
		/// unlike PointToScreen. Example: a rectangle at (100, 200) and a point (30, 15) give (130,
		/// 215).
		/// </summary>
		public System.Drawing.Point GetScreenPoint (System.Drawing.Point pt) {
			System.Drawing.Rectangle rect = GetScreenRectangle ();
			return new System.Drawing.Point (rect.X + pt.X, rect.Y + pt.Y);
		}
		public System.Drawing.Point GetScreenPoint () {
			return GetScreenPoint (GetCenterPoint ());
		}
		public System.Drawing.Rectangle GetScreenRectangle () {
			return GetScreenRectangle (myTestObject);
		}
		/// <summary>
		/// When UIAHelper marks the bounding rectangle invalid, the nearest ancestor below the
		/// desktop that is not of a listed type supplies the rectangle. That ancestor's rectangle
		/// goes through this method again, so the fallback can keep moving upward. If no ancestor
		/// qualifies, the original rectangle is kept.
		/// </summary>
		protected virtual System.Drawing.Rectangle GetScreenRectangle (AutomationElement element) {
			System.Drawing.Rectangle rect = UIAHelper.GetNetRectangle (element.Current.BoundingRectangle);
			if (FtDebug.DEBUG)
				debug.debug ("GetScreenRectangle, Rect : " + rect + ", " + element.Current.ControlType.ProgrammaticName);
			if (UIAHelper.IsInvalidBoundingRectangle (element)) {
				if (FtDebug.DEBUG) {
					debug.error ("GetScreenRectangle, (UIA ERROR)Wrong bounding rectangle for : "
					             + element.Current.ControlType.ProgrammaticName + " : " + rect);
					debug.warning ("GetScreenRectangle, (Calc)getting rect from valid parent.");
				}
				AutomationElement parent = UIAHelper.GetParent (element);
				while (parent != null && !parent.Equals (AutomationElement.RootElement)
				       && IsListedInNonContainingControl (parent.Current.ControlType))
					parent = UIAHelper.GetParent (parent);
				if (parent != null && parent != AutomationElement.RootElement) {
					rect = GetScreenRectangle (parent);
					if (FtDebug.DEBUG)
						debug.warning ("GetScreenRectangle, (calc)new Rect : " + rect + " from parent " + parent.Current.ControlType.ProgrammaticName);
				}
			}
			return rect;
		}
		/// <summary>
		/// Like GetMappableParent, but keeps climbing past mappable AutomationElementProxy parents
		/// of the listed types. Parents of other proxy classes are returned as they are.
		/// </summary>
		protected ProxyTestObject GetRectContainedMappableParent (ProxyTestObject pto) {
			if (pto != null) {
				ProxyTestObject parent = pto.GetMappableParent ();
				if (FtDebug.DEBUG)
					debug.debug ("GetRectContainedMappableParent, mappable parent : " + parent);
				if (parent != null && parent is AutomationElementProxy) {
					if (IsListedInNonContainingControl (((AutomationElementProxy)parent).RootElement.Current.ControlType)) {
						if (FtDebug.DEBUG)
							debug.debug ("GetRectContainedMappableParent, parent does not contain child in its rect : " + ((AutomationElementProxy)parent).RootElement.Current.ControlType);
						return GetRectContainedMappableParent (parent);
					}
				}
				return parent;
			}
			return null;
		}
		protected System.Drawing.Point GetPointAtElement (AutomationElement element, System.Drawing.Point screenPoint) {
			System.Drawing.Rectangle elementRect = GetScreenRectangle (element);
			return GetPointAtRect (elementRect, screenPoint);
		}
		/// <summary>
		/// Example: a rectangle at (100, 200) and a screen point (130, 215) give (30, 15). The Rect
		/// overload below truncates toward zero after subtracting.
		/// </summary>
		protected System.Drawing.Point GetPointAtRect (System.Drawing.Rectangle rect, System.Drawing.Point screenPoint) {
			return new System.Drawing.Point (screenPoint.X - rect.X, screenPoint.Y - rect.Y);
		}
		protected System.Drawing.Point GetPointAtRect (System.Windows.Rect rect, System.Drawing.Point screenPoint) {
			return new System.Drawing.Point ((int)(screenPoint.X - rect.X), (int)(screenPoint.Y - rect.Y));
		}
		public bool HasFocus () {
			return myTestObject.Current.HasKeyboardFocus;
		}
		/// <summary>
		/// The hover overloads default to a zero delay and the element-relative center point.
		/// </summary>
		public void Hover (double secondDelay) {
			if (FtDebug.DEBUG)
				debug.debug ("Hover, secondDelay : " + secondDelay);
			Hover (secondDelay, GetCenterPoint ());
		}
		public void Hover () {
			if (FtDebug.DEBUG)
				debug.debug ("Hover");
			Hover (GetCenterPoint ());
		}
		public void Hover (System.Drawing.Point pt) {
			if (FtDebug.DEBUG)
				debug.debug ("Hover, point : " + pt.X + ", " + pt.Y);
			Hover (0, pt);
		}
		public void Hover (double secondDelay, System.Drawing.Point pt) {
			if (FtDebug.DEBUG)
				debug.debug ("Hover, second, point : " + secondDelay + " - " + pt.X + ", " + pt.Y);
			GetObjectReadyForAction ();
			BaseChannelScreen.Hover (secondDelay, PointToScreen (pt));
		}
		public bool IsEnabled () {
			return myTestObject.Current.IsEnabled;
		}
		public bool IsOpaque () {
			return true;
		}
		/// <summary>
		/// Takes screen coordinates. Combo boxes always count as containing the point, without a
		/// visibility check; otherwise the element must be showing and the point must lie in its
		/// clipped rectangle.
		/// </summary>
		public bool IsPointInObject (System.Drawing.Point pt) {
			if (FtDebug.DEBUG)
				debug.debug ("IsPointInObject : " + myTestObject.Current.ControlType.ProgrammaticName + " "
				             + myTestObject.Current.IsOffscreen + " " + pt);
			if (myTestObject.Current.ControlType.Equals (System.Windows.Automation.ControlType.ComboBox))
				return true;
			if (IsShowing ()) {
				return GetClippedScreenRectangle ().Contains (pt);
			}
			return false;
		}
		public bool IsShowing () {
			return !myTestObject.Current.IsOffscreen;
		}
		public void MouseMove (Rational.Test.Ft.Script.MouseModifiers modifiers, System.Drawing.Point pt) {
			BaseChannelScreen.MouseMove (modifiers, PointToScreen (pt));
		}
		public void MouseMove (System.Drawing.Point pt) {
			MouseMove (MouseModifiers.Left (), pt);
		}
		/// <summary>
		/// Readying comes before conversion, so the point is checked against the position after any
		/// scrolling.
		/// </summary>
		public void NClick (int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, System.Drawing.Point pt) {
			GetObjectReadyForAction ();
			if (FtDebug.DEBUG)
				debug.debug ("NClick on " + myTestObject.Current.ControlType.ProgrammaticName);
			System.Drawing.Point screenPt = PointToScreen (pt);
			BaseChannelScreen.NClick (clickCount, modifiers, screenPt);
		}
		public void NClickDrag (int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, System.Drawing.Point pt1, System.Drawing.Point pt2) {
			GetObjectReadyForAction ();
			BaseChannelScreen.NClickDrag (clickCount, modifiers, PointToScreen (pt1), PointToScreen (pt2));
		}
		public void NClickDragToScreenPoint (int clickCount, Rational.Test.Ft.Script.MouseModifiers modifiers, System.Drawing.Point objectPt, System.Drawing.Point screenPt) {
			GetObjectReadyForAction ();
			BaseChannelScreen.NClickDragToScreenPoint (clickCount, modifiers, PointToScreen (objectPt), screenPt);
		}
		/// <summary>
		/// Only a top parent implementing ITopWindow is activated; the result tells whether that
		/// happened.
		/// </summary>
		public virtual bool BringWindowToFront () {
			bool ret = false;
			ProxyTestObject ownParent = GetTopParent ();
			if (ownParent is ITopWindow) {
				((ITopWindow)ownParent).Activate ();
				ret = true;
			}
			return ret;
		}
		protected virtual bool GetObjectReadyForAction () {
			return GetObjectReadyForAction (myTestObject);
		}
		protected virtual bool GetObjectReadyForAction (System.Drawing.Point pt) {
			return GetObjectReadyForAction (myTestObject, pt);
		}
		/// <summary>
		/// Scrolling and the visibility check run only when the top window was activated; otherwise
		/// this returns true with no checks. Throws UnableToPerformActionException when the clipped
		/// rectangle is empty.
		/// </summary>
		protected virtual bool GetObjectReadyForAction (AutomationElement element) {
			bool ret = true;
			if (BringWindowToFront ()) {
				ScrollIntoView (element);
				if (GetClippedScreenRectangle (element) == System.Drawing.Rectangle.Empty)
					throw new Rational.Test.Ft.UnableToPerformActionException ("controlproxy.objectnotinview");
			}
			return ret;
		}
		/// <summary>
		/// Also throws when the given screen point lies outside the clipped rectangle.
		/// </summary>
		protected virtual bool GetObjectReadyForAction (AutomationElement element, System.Drawing.Point pt) {
			bool ret = true;
			if (BringWindowToFront ())	{
				ScrollIntoView (element);
				System.Drawing.Rectangle rect = GetClippedScreenRectangle (element);
				if (rect == System.Drawing.Rectangle.Empty)
					throw new Rational.Test.Ft.UnableToPerformActionException ("controlproxy.objectnotinview");
				if (!rect.Contains (pt))	{
					if (FtDebug.DEBUG)
						debug.warning ("GetObjectReadyForAction, No point found for subobject : " +
						               element.Current.ControlType.ProgrammaticName + ", " + rect + ", " + pt);
					throw new Rational.Test.Ft.UnableToPerformActionException ("No point found for subobject");
				}
			}
			return ret;
		}
		/// <summary>
		/// For elements that implement ScrollPattern, the rectangle is reduced by 20 in width and
		/// in height. Example: 300×200 at (0, 0) becomes 280×180 at (0, 0).
		/// </summary>
		private System.Windows.Rect GetScrollClippedRectangle (AutomationElement scrollElement) {
			double width = 0;
			double height = 0;
			if (AutomationHelper.ImplementsPattern (scrollElement, ScrollPattern.Pattern)) {
				height = 20;
				width = 20;
			}
			System.Windows.Rect rect = scrollElement.Current.BoundingRectangle;
			return new System.Windows.Rect (rect.X, rect.Y, rect.Width - width, rect.Height - height);
		}
		/// <summary>
		/// Works in two phases. The first walks the ancestors, asking each ScrollItemPattern to
		/// scroll itself and collecting the ancestors with ScrollPattern that did not scroll. The
		/// second scrolls each collected container, outermost first, in small steps until the next
		/// inner container (or, for the innermost, the element) fits in its reduced rectangle or
		/// the scroll percent reaches 0 or 100.
		/// </summary>
		protected virtual void ScrollIntoView (AutomationElement viewElement) {
			if (FtDebug.DEBUG)
				debug.debug ("ScrollIntoView, element : " + viewElement.Current.ControlType.ProgrammaticName + " : " + viewElement.Current.BoundingRectangle);
			
			// if this is part of a grid, do not use ScrollIntoView, tested with col headers
			if (AutomationHelper.GetGridOrTableItemPattern (viewElement) != null) {
				if (FtDebug.DEBUG)
					debug.debug ("ScrollIntoView, datagrid cell, return.");
				return;
			}
			
			// The walk starts with the element itself, so its own patterns are tried first.
			AutomationElement parent = viewElement;
			ArrayList scrolledElements = new ArrayList ();

			while (parent != null && parent != AutomationElement.RootElement) {
				bool scrolled = false;
				ScrollItemPattern pattern = AutomationHelper.GetControlPattern (parent, ScrollItemPattern.Pattern) as ScrollItemPattern;

				if (pattern != null) {
					if (FtDebug.DEBUG)
						debug.debug ("ScrollIntoView, scroll item pattern : " + parent.Current.ControlType.ProgrammaticName);

					// An InvalidOperationException leaves scrolled false, so this ancestor can
					// still be collected for ScrollPattern scrolling.
					try {
						pattern.ScrollIntoView ();
						scrolled = true;
						debug.debug ("ScrollIntoView, scrolled into view : " + parent.Current.ControlType.ProgrammaticName);
					}
					catch (System.InvalidOperationException e) {
						if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, cannot ScrollIntoView: " + e.Message);
					}
				}
				if (!scrolled && AutomationHelper.ImplementsPattern (parent, ScrollPattern.Pattern)) {
					debug.debug ("ScrollIntoView, adding : " + parent.Current.ControlType.ProgrammaticName);
					// Inserting at the front keeps the list ordered from outermost to innermost.
					scrolledElements.Insert (0, parent);
				}
				// At a scroll bar the walk steps two levels up, so the scroll bar's parent is not
				// examined; the loop stops if that first step reaches null or the root.
				if (ControlType.ScrollBar.Equals (parent.Current.ControlType)) {
					parent = TreeWalker.ControlViewWalker.GetParent (parent);

					if (parent == null || parent == AutomationElement.RootElement)
						break;
				}
				parent = TreeWalker.ControlViewWalker.GetParent (parent);
			}
			for (int i = 0; i < scrolledElements.Count; i++) {
				AutomationElement elem = (AutomationElement)scrolledElements[i];
				AutomationElement nextElement = viewElement;
				if (i != scrolledElements.Count - 1)
					nextElement = (AutomationElement)scrolledElements[i+1];
				if (!elem.Equals (nextElement)) {
					ScrollPattern spattern = AutomationHelper.GetControlPattern (elem, ScrollPattern.Pattern) as ScrollPattern;
					if (spattern != null) {
						if (FtDebug.DEBUG) {
							debug.debug ("ScrollIntoView, scroll, inside : " + elem.Current.ControlType.ProgrammaticName + " " + nextElement.Current.BoundingRectangle + " : " + elem.Current.BoundingRectangle);
						}
						// Computed once per container; the target's rectangle is read again on
						// every step because scrolling moves it.
						System.Windows.Rect rect = GetScrollClippedRectangle (elem);
						// Horizontal passes run right then left, and vertical passes up then down.
						// Each loop ends early on any exception from the scroll call.
						while (spattern.Current.HorizontallyScrollable && nextElement.Current.BoundingRectangle.Right > rect.Right && spattern.Current.HorizontalScrollPercent < 100
						       && !rect.Contains (nextElement.Current.BoundingRectangle)) {
							if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, scroll, scroll right : " + nextElement.Current.BoundingRectangle + " : " + rect + " : " + spattern.Current.HorizontalScrollPercent);
							try {
								spattern.ScrollHorizontal (ScrollAmount.SmallIncrement);
								System.Threading.Thread.Sleep (5);
							}
							catch (System.Exception exe) {
								if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, scroll, scroll right, exception : " + exe);
								break;
							}
						}
						while (spattern.Current.HorizontallyScrollable && nextElement.Current.BoundingRectangle.X < rect.X && spattern.Current.HorizontalScrollPercent > 0
						       && !rect.Contains (nextElement.Current.BoundingRectangle)) {
							if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, scroll, scroll left : " + nextElement.Current.BoundingRectangle + " : " + rect + " : " + spattern.Current.HorizontalScrollPercent);
							try {
								spattern.ScrollHorizontal (ScrollAmount.SmallDecrement);
								System.Threading.Thread.Sleep (5);
							}
							catch (System.Exception exe) {
								if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, scroll, scroll left, exception : " + exe);
								break;
							}
						}
						
						while (spattern.Current.VerticallyScrollable && nextElement.Current.BoundingRectangle.Y < rect.Y && spattern.Current.VerticalScrollPercent > 0
						       && !rect.Contains (nextElement.Current.BoundingRectangle)) {
							if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, scroll, scroll up : " + nextElement.Current.BoundingRectangle + " : " + rect + " : " + spattern.Current.VerticalScrollPercent);
							try {
								spattern.ScrollVertical (ScrollAmount.SmallDecrement);
								System.Threading.Thread.Sleep (5);
							}
							catch (System.Exception exe) {
								if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, scroll, scroll up, exception : " + exe);
								break;
							}
						}
						while (spattern.Current.VerticallyScrollable && nextElement.Current.BoundingRectangle.Bottom > rect.Bottom && spattern.Current.VerticalScrollPercent < 100
						       && !rect.Contains (nextElement.Current.BoundingRectangle)) {
							if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, scroll, scroll down : " + nextElement.Current.BoundingRectangle + " : " + rect + " : " + spattern.Current.VerticalScrollPercent);
							try {
								spattern.ScrollVertical (ScrollAmount.SmallIncrement);
								System.Threading.Thread.Sleep (5);
							}
							catch (System.Exception exe) {
								if (FtDebug.DEBUG) debug.debug ("ScrollIntoView, scroll, scroll down, exception : " + exe);
								break;
							}
						}
					}
				}
			}
			// Final pause after all scrolling, before the caller measures the clipped rectangle.
			System.Threading.Thread.Sleep (50);
		}
		/// <summary>
		/// Example: a rectangle at (100, 200) and pt (30, 15) give (130, 215). Throws
		/// UnableToPerformActionException when IsPointInObject rejects that screen point.
		/// </summary>
		public virtual System.Drawing.Point PointToScreen (System.Drawing.Point pt) {
			if (FtDebug.DEBUG)
				debug.debug ("PointToScreen : " + pt);
			System.Drawing.Rectangle screenRect = GetScreenRectangle ();
			System.Drawing.Point actualScreenPt = new System.Drawing.Point (screenRect.X + pt.X, screenRect.Y + pt.Y);
			if (!IsPointInObject(actualScreenPt)) {
				if (FtDebug.DEBUG)
					debug.warning ("PointToScreen, No point found for subobject : " +
					               myTestObject.Current.ControlType.ProgrammaticName + ", " + screenRect + ", " + actualScreenPt);
				throw new Rational.Test.Ft.UnableToPerformActionException ("No point found for subobject");
			}
			return actualScreenPt;
		}
        /// <summary>
        /// Element-relative, not screen coordinates, and integer division truncates. Example: a
        /// 101×40 element gives (50, 20).
        /// </summary>
        public virtual System.Drawing.Point GetCenterPoint() {
			System.Drawing.Rectangle rect = GetClientRectangle ();
            return new System.Drawing.Point((rect.Width) / 2, (rect.Height) / 2);
        }
        /// <summary>
        /// Zero origin with the screen rectangle's size, so client points match element-relative
        /// points.
        /// </summary>
        public virtual System.Drawing.Rectangle GetClientRectangle() {
            System.Drawing.Rectangle screenRect = GetScreenRectangle();

			System.Drawing.Rectangle clientRect = new System.Drawing.Rectangle(0, 0, screenRect.Width, screenRect.Height);
			if (FtDebug.DEBUG) debug.debug ("GetClientRactangle : " + clientRect);
			return clientRect;
        }
		/// <summary>
		/// A single static setting shared by all proxies and kept in AutomationHelper.
		/// </summary>
		public static int DelayPeriod {
			get { return Rational.Test.Ft.Domain.UIA.AutomationHelper.DelayPeriod; }
			set { Rational.Test.Ft.Domain.UIA.AutomationHelper.DelayPeriod = value; }
		}
		/// <summary>
		/// Exposes the wrapped element; GetRectContainedMappableParent reads other proxies' control
		/// types through it.
		/// </summary>
		public System.Windows.Automation.AutomationElement RootElement {
			get {
				return myTestObject;
			}
		}
		/// <summary>
		/// All enums share the converter registered for Enum rather than one per type. Values with
		/// no converter come back unchanged, and null stays null.
		/// </summary>
		private object ConvertProperty(object propertyValue) {
			if (propertyValue == null) return null;
			IConvertPropertyClass converter = propertyValue is Enum ? RegisteredConverters.ForPropertyClass(typeof(Enum)) : RegisteredConverters.ForPropertyClass(propertyValue.GetType());
			if (converter == null) {
				return propertyValue;
			}
			return converter.Convert(propertyValue);
		}
		/// <summary>
		/// Excludes System.Object, so a value whose type is exactly object is not accepted even if
		/// registered.
		/// </summary>
		private bool IsSupportedValueClass (System.Type cls) {
			return RegisteredConverters.IsValueClass(cls) && !cls.FullName.Equals("System.Object");
		}
	}
}
