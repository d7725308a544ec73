/*
 * Exposes Siebel UI controls as test objects, each turning a typed C# call into one proxy call
 * through InvokeProxyWithGuiDelay. A call packs its arguments into an object array, names the
 * proxy method as text, and gives a signature string whose type codes match the array positions in
 * order. Any returned object is then cast to the declared C# type. The ...Dictionary classes key
 * test objects of one class by their "RepositoryName" property and drop any object whose name
 * cannot be read or is already present. SiebScreenTestObject ties the two together by finding its
 * child views, threadbar and screen-views control through SiebTestObject.GetChildrenOfType, and it
 * repeats that search on every property read.
 */
namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
    using System;
    using System.Collections;
    using Rational.Test.Ft.Object;
    using Rational.Test.Ft.Object.Map;
    using Rational.Test.Ft.Object.Interfaces;
    
    /// <summary>
    /// Test object for the page-tab bar. It holds no state of its own: every member is one proxy
    /// call, so its results and errors come from the proxy side.
    /// </summary>
    public class SiebPageTabsTestObject : SiebTestObject
    {
        /// <summary>
        /// Class name for this control type. It is a public const, so other assemblies compile its
        /// value into their own code and must be rebuilt if it changes.
        /// </summary>
        public const string CLASSNAME = "SiebPageTabs";
        

        
        /// <summary>
        /// All five constructors pass their arguments straight to SiebTestObject. They cover a
        /// mapped object, a mapped object with an anchor, the same with script command flags, a
        /// reference, or an existing TestObject.
        /// </summary>
        public SiebPageTabsTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebPageTabsTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebPageTabsTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebPageTabsTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebPageTabsTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual void GoTo(string Screen)
        {
            // Array positions must line up with the signature string: "(L.String;)" describes
            // exactly one string argument at index 0.
            object[] args = new object[1];
            args[0] = Screen;
            // The C# method GoTo calls the proxy method "Goto". The name travels as text, so the
            // compiler does not check it, and renaming either side breaks the call only when it
            // runs.
            this.InvokeProxyWithGuiDelay("Goto", "(L.String;)", args);
        }
        
        public virtual void GotoScreen(string Screen)
        {
            object[] args = new object[1];
            args[0] = Screen;
            this.InvokeProxyWithGuiDelay("GotoScreen", "(L.String;)", args);
        }
        
        public virtual void GotoView(string View)
        {
            object[] args = new object[1];
            args[0] = View;
            // Same pattern as GotoScreen, but the argument is a view name rather than a screen
            // name.
            this.InvokeProxyWithGuiDelay("GotoView", "(L.String;)", args);
        }
        
        public virtual string GetRepositoryName(string UIName, string Origin)
        {
            object[] args = new object[2];
            args[0] = UIName;
            args[1] = Origin;
            // The result is cast to string, so a null result comes back as null, and any other
            // type throws InvalidCastException here.
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", args)));
        }
        
        public virtual string GetRepositoryNameByIndex(int Index, string Origin)
        {
            object[] args = new object[2];
            // The int is boxed into the array. The "I;" code marks position 0 as an integer and
            // "L.String;" marks position 1 as a string; changing the argument order means changing
            // both the array and the signature.
            args[0] = Index;
            args[1] = Origin;
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;L.String;)", args)));
        }
        
        public virtual string GetUIName(string RepositoryName, string Origin)
        {
            object[] args = new object[2];
            args[0] = RepositoryName;
            args[1] = Origin;
            // Does the reverse lookup of GetRepositoryName, with the same argument order and the
            // same Origin string passed through unchanged.
            return ((string)(this.InvokeProxyWithGuiDelay("GetUIName", "(L.String;L.String;)", args)));
        }
        
        public virtual bool IsExists(string RepositoryName, string Origin)
        {
            object[] args = new object[2];
            args[0] = RepositoryName;
            args[1] = Origin;
            // Unboxing to bool throws NullReferenceException if the proxy returns null and
            // InvalidCastException for any other type, so a missing answer surfaces as an
            // exception, not as false.
            return ((bool)(this.InvokeProxyWithGuiDelay("IsExists", "(L.String;L.String;)", args)));
        }
    }
    
    /// <summary>
    /// Typed map from repository name to page-tabs test object. It is built on DictionaryBase, so
    /// storage is a Hashtable and string keys match case-sensitively.
    /// </summary>
    public class SiebPageTabsTestObjectDictionary : System.Collections.DictionaryBase
    {
        
        /// <summary>
        /// Name of the property read from each object to form its key.
        /// </summary>
        private const string REPOSITORY_NAME = "RepositoryName";
        
        internal SiebPageTabsTestObjectDictionary()
        {
        }
        
        /// <summary>
        /// Builds the map from an array of children. The foreach casts each element outside the
        /// try, so an element of another type throws and aborts the whole build, and a null array
        /// also throws. Inside the try, a null element, a failed property read, a non-string value,
        /// a null name or a duplicate name makes that step throw, and the object is quietly left
        /// out. For example, names "Home", "Accounts", "Home" give two entries, and the first
        /// "Home" is kept.
        /// </summary>
        internal static SiebPageTabsTestObjectDictionary CreateDictionary(TestObject[] objects)
        {
            SiebPageTabsTestObjectDictionary dictionary = new SiebPageTabsTestObjectDictionary();
            foreach (SiebPageTabsTestObject obj in objects)
            {
                try
                {
                    dictionary.Add(((string)(obj.GetProperty(REPOSITORY_NAME))), obj);
                }
                catch (System.Exception)
                {
                }
            }
            return dictionary;
        }
        
        /// <summary>
        /// Looking up a missing key returns null rather than throwing, because the underlying
        /// Hashtable does that. The setter always throws NotSupportedException, so entries can only
        /// be added through Add or CreateDictionary.
        /// </summary>
        public SiebPageTabsTestObject this[string key]
        {
            get
            {
                return ((SiebPageTabsTestObject)(this.Dictionary[key]));
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        
        /// <summary>
        /// Returns the underlying Hashtable's key collection, whose order follows hashing and not
        /// insertion.
        /// </summary>
        public System.Collections.ICollection Keys
        {
            get
            {
                return this.Dictionary.Keys;
            }
        }
        
        public System.Collections.ICollection Values
        {
            get
            {
                return this.Dictionary.Values;
            }
        }
        
        /// <summary>
        /// Hides DictionaryBase.GetEnumerator. A foreach over a variable of this type walks the
        /// test objects themselves, while enumerating through IDictionary or IEnumerable still
        /// yields DictionaryEntry pairs.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.Dictionary.Values.GetEnumerator();
        }
        
        /// <summary>
        /// Goes through the IDictionary view, so DictionaryBase's validation and insert hooks run.
        /// A duplicate key throws ArgumentException and a null key throws ArgumentNullException.
        /// </summary>
        public void Add(string key, SiebPageTabsTestObject value)
        {
            this.Dictionary.Add(key, value);
        }
        
        public bool Contains(string key)
        {
            return this.Dictionary.Contains(key);
        }
        
        /// <summary>
        /// Removing a key that is not present does nothing.
        /// </summary>
        public void Remove(string key)
        {
            this.Dictionary.Remove(key);
        }
    }
    
    /// <summary>
    /// Test object for the PDQ control. Select and IsExists pass an item name and GetPDQByIndex
    /// passes a position, each as one proxy call.
    /// </summary>
    public class SiebPDQTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebPDQ";
        

        
        public SiebPDQTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebPDQTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebPDQTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebPDQTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebPDQTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual void Select(string ItemName)
        {
            object[] args = new object[1];
            args[0] = ItemName;
            this.InvokeProxyWithGuiDelay("Select", "(L.String;)", args);
        }
        
        public virtual string GetPDQByIndex(int Index)
        {
            object[] args = new object[1];
            args[0] = Index;
            // The index is boxed to match "(I;)". The returned object is cast to string, so null
            // passes through and a non-string throws.
            return ((string)(this.InvokeProxyWithGuiDelay("GetPDQByIndex", "(I;)", args)));
        }
        
        public virtual bool IsExists(string ItemName)
        {
            object[] args = new object[1];
            args[0] = ItemName;
            // The bool is unboxed the same way as in the page-tabs IsExists, so a null or non-bool
            // reply throws instead of reading as false.
            return ((bool)(this.InvokeProxyWithGuiDelay("IsExists", "(L.String;)", args)));
        }
    }
    
    /// <summary>
    /// Test object for a picklist. Select, SetText and ProcessKey act on the control, while
    /// GetItemByIndex and IsExists query it; each takes a single argument.
    /// </summary>
    public class SiebPicklistTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebPicklist";
        

        
        public SiebPicklistTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebPicklistTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebPicklistTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebPicklistTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebPicklistTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual void Select(string LOVItem)
        {
            object[] args = new object[1];
            args[0] = LOVItem;
            // Sends the list item to the proxy "Select" method as one string.
            this.InvokeProxyWithGuiDelay("Select", "(L.String;)", args);
        }
        
        public virtual void SetText(string Text)
        {
            object[] args = new object[1];
            args[0] = Text;
            // Sends the text itself rather than picking a listed item; the proxy method name is
            // "SetText".
            this.InvokeProxyWithGuiDelay("SetText", "(L.String;)", args);
        }
        
        public virtual string GetItemByIndex(int Index)
        {
            object[] args = new object[1];
            args[0] = Index;
            return ((string)(this.InvokeProxyWithGuiDelay("GetItemByIndex", "(I;)", args)));
        }
        
        public virtual bool IsExists(string LOVItem)
        {
            object[] args = new object[1];
            args[0] = LOVItem;
            return ((bool)(this.InvokeProxyWithGuiDelay("IsExists", "(L.String;)", args)));
        }
        
        public virtual void ProcessKey(string KeyName)
        {
            object[] args = new object[1];
            args[0] = KeyName;
            // The key is passed as a name string, not as a numeric key code.
            this.InvokeProxyWithGuiDelay("ProcessKey", "(L.String;)", args);
        }
    }
    
    /// <summary>
    /// Test object for a rich-text control. Its only action, SetText, sends one string to the
    /// proxy.
    /// </summary>
    public class SiebRichTextTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebRichText";
        

        
        public SiebRichTextTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebRichTextTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebRichTextTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebRichTextTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebRichTextTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual void SetText(string Text)
        {
            object[] args = new object[1];
            args[0] = Text;
            this.InvokeProxyWithGuiDelay("SetText", "(L.String;)", args);
        }
    }
    /// <summary>
    /// Test object for a screen. Besides proxy queries that take a class name first, it exposes
    /// child controls found through SiebTestObject.GetChildrenOfType.
    /// </summary>
    public class SiebScreenTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebScreen";
        

        
        public SiebScreenTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebScreenTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebScreenTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebScreenTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebScreenTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        /// <summary>
        /// Takes the class name to count. Together with GetRepositoryNameByIndex, a caller can
        /// count the children of a class and then ask for their names by position.
        /// </summary>
        public virtual int GetClassCount(string ClassName)
        {
            object[] args = new object[1];
            args[0] = ClassName;
            return ((int)(this.InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", args)));
        }
        
        public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            object[] args = new object[2];
            args[0] = ClassName;
            args[1] = Index;
            // The order is string then int, "(L.String;I;)", which is the reverse of
            // SiebPageTabsTestObject's "(I;L.String;)".
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", args)));
        }
        
        public virtual string GetRepositoryName(string ClassName, string UIName)
        {
            object[] args = new object[2];
            args[0] = ClassName;
            args[1] = UIName;
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", args)));
        }
        
        /// <summary>
        /// Builds a new dictionary from the "SiebView" children on every read. Repeated reads
        /// repeat the child search, so keep the result in a local variable when using it several
        /// times.
        /// </summary>
        public SiebViewTestObjectDictionary Views
        {
            get
            {
                return SiebViewTestObjectDictionary.CreateDictionary(SiebTestObject.GetChildrenOfType(this, "SiebView"));
            }
        }
        
        public SiebThreadbarTestObject Threadbar
        {
            get
            {
                // Returns the threadbar only when exactly one "SiebThreadbar" child exists. None,
                // several, or a null array give null, and a child of another type makes the cast
                // throw.
                TestObject[] objects = SiebTestObject.GetChildrenOfType(this, "SiebThreadbar");
                if (((objects != null) 
                            && (objects.Length == 1)))
                {
                    return ((SiebThreadbarTestObject)(objects[0]));
                }
                return null;
            }
        }
        
        public SiebScreenViewsTestObject ScreenViews
        {
            get
            {
                // The literal "SiebScreenViews" equals SiebScreenViewsTestObject.CLASSNAME. The
                // same exactly-one-child rule as Threadbar applies.
                TestObject[] objects = SiebTestObject.GetChildrenOfType(this, "SiebScreenViews");
                if (((objects != null) 
                            && (objects.Length == 1)))
                {
                    return ((SiebScreenViewsTestObject)(objects[0]));
                }
                return null;
            }
        }
    }
    
    /// <summary>
    /// Repository-name map for screen test objects. It follows the same rules as the page-tabs map:
    /// elements of the wrong type abort the build, unreadable or duplicate names are dropped, and
    /// the first duplicate wins.
    /// </summary>
    public class SiebScreenTestObjectDictionary : System.Collections.DictionaryBase
    {
        
        private const string REPOSITORY_NAME = "RepositoryName";
        
        internal SiebScreenTestObjectDictionary()
        {
        }
        
        /// <summary>
        /// Each element is cast to SiebScreenTestObject before the try, so only the property read
        /// and the Add are guarded.
        /// </summary>
        internal static SiebScreenTestObjectDictionary CreateDictionary(TestObject[] objects)
        {
            SiebScreenTestObjectDictionary dictionary = new SiebScreenTestObjectDictionary();
            foreach (SiebScreenTestObject obj in objects)
            {
                try
                {
                    dictionary.Add(((string)(obj.GetProperty(REPOSITORY_NAME))), obj);
                }
                catch (System.Exception)
                {
                }
            }
            return dictionary;
        }
        
        /// <summary>
        /// A missing key gives null, and assigning through the indexer always throws
        /// NotSupportedException.
        /// </summary>
        public SiebScreenTestObject this[string key]
        {
            get
            {
                return ((SiebScreenTestObject)(this.Dictionary[key]));
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        
        public System.Collections.ICollection Keys
        {
            get
            {
                return this.Dictionary.Keys;
            }
        }
        
        public System.Collections.ICollection Values
        {
            get
            {
                return this.Dictionary.Values;
            }
        }
        
        /// <summary>
        /// Yields the screen test objects, not key/value pairs, when enumerated through this type.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.Dictionary.Values.GetEnumerator();
        }
        
        /// <summary>
        /// Throws on a null or duplicate key, unlike CreateDictionary, which skips such entries.
        /// </summary>
        public void Add(string key, SiebScreenTestObject value)
        {
            this.Dictionary.Add(key, value);
        }
        
        public bool Contains(string key)
        {
            return this.Dictionary.Contains(key);
        }
        
        public void Remove(string key)
        {
            this.Dictionary.Remove(key);
        }
    }
    
    /// <summary>
    /// Test object for a screen's list of views. Each call pairs a view argument with a Level
    /// string that is passed to the proxy unchanged.
    /// </summary>
    public class SiebScreenViewsTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebScreenViews";
        

        
        public SiebScreenViewsTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebScreenViewsTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebScreenViewsTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebScreenViewsTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebScreenViewsTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual void GoTo(string View, string Level)
        {
            object[] args = new object[2];
            args[0] = View;
            args[1] = Level;
            // The C# name GoTo calls the proxy method "Goto" with the view first and the level
            // second.
            this.InvokeProxyWithGuiDelay("Goto", "(L.String;L.String;)", args);
        }
        
        public virtual string GetRepositoryName(string ViewUIName, string Level)
        {
            object[] args = new object[2];
            args[0] = ViewUIName;
            args[1] = Level;
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", args)));
        }
        
        public virtual string GetRepositoryNameByIndex(int Index, string Level)
        {
            object[] args = new object[2];
            args[0] = Index;
            args[1] = Level;
            // The index comes first here, "(I;L.String;)", the same order as in the page-tabs
            // version.
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(I;L.String;)", args)));
        }
        
        public virtual string GetUIName(string ViewRepositoryName, string Level)
        {
            object[] args = new object[2];
            args[0] = ViewRepositoryName;
            args[1] = Level;
            // Maps a repository name back to the name shown in the UI at the given Level. A null
            // result stays null.
            return ((string)(this.InvokeProxyWithGuiDelay("GetUIName", "(L.String;L.String;)", args)));
        }
        
        public virtual bool IsExists(string ViewRepositoryName, string Level)
        {
            object[] args = new object[2];
            args[0] = ViewRepositoryName;
            args[1] = Level;
            // A null or non-bool reply makes the unboxing throw.
            return ((bool)(this.InvokeProxyWithGuiDelay("IsExists", "(L.String;L.String;)", args)));
        }
    }
    
    /// <summary>
    /// Repository-name map for screen-views test objects, built and queried the same way as the
    /// other two maps in this file.
    /// </summary>
    public class SiebScreenViewsTestObjectDictionary : System.Collections.DictionaryBase
    {
        
        private const string REPOSITORY_NAME = "RepositoryName";
        
        internal SiebScreenViewsTestObjectDictionary()
        {
        }
        
        internal static SiebScreenViewsTestObjectDictionary CreateDictionary(TestObject[] objects)
        {
            SiebScreenViewsTestObjectDictionary dictionary = new SiebScreenViewsTestObjectDictionary();
            // A non-null element of another type throws InvalidCastException here, outside the
            // try, and stops the build.
            foreach (SiebScreenViewsTestObject obj in objects)
            {
                try
                {
                    dictionary.Add(((string)(obj.GetProperty(REPOSITORY_NAME))), obj);
                }
                catch (System.Exception)
                {
                }
            }
            return dictionary;
        }
        
        public SiebScreenViewsTestObject this[string key]
        {
            get
            {
                // Returns null for an unknown key.
                return ((SiebScreenViewsTestObject)(this.Dictionary[key]));
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        
        public System.Collections.ICollection Keys
        {
            get
            {
                return this.Dictionary.Keys;
            }
        }
        
        public System.Collections.ICollection Values
        {
            get
            {
                return this.Dictionary.Values;
            }
        }
        
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Enumerates the values only, in Hashtable order.
            return this.Dictionary.Values.GetEnumerator();
        }
        
        public void Add(string key, SiebScreenViewsTestObject value)
        {
            this.Dictionary.Add(key, value);
        }
        
        public bool Contains(string key)
        {
            return this.Dictionary.Contains(key);
        }
        
        public void Remove(string key)
        {
            this.Dictionary.Remove(key);
        }
    }
    
    /// <summary>
    /// Test object for the task assistant. Start, Step and StepView send their argument as a
    /// string, so a numeric task or step must be turned into text first. Close, Done and Next call
    /// the proxy with no arguments.
    /// </summary>
    public class SiebTaskAssistantTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebTaskAssistant";
        

        
        public SiebTaskAssistantTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebTaskAssistantTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebTaskAssistantTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebTaskAssistantTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebTaskAssistantTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual void Start(string TaskIndex)
        {
            object[] args = new object[1];
            args[0] = TaskIndex;
            // TaskIndex is sent as a string under "(L.String;)", not as an int.
            this.InvokeProxyWithGuiDelay("Start", "(L.String;)", args);
        }
        
        public virtual void Step(string StepNum)
        {
            object[] args = new object[1];
            args[0] = StepNum;
            this.InvokeProxyWithGuiDelay("Step", "(L.String;)", args);
        }
        
        public virtual void StepView(string StepNum)
        {
            object[] args = new object[1];
            args[0] = StepNum;
            this.InvokeProxyWithGuiDelay("StepView", "(L.String;)", args);
        }
        
        /// <summary>
        /// Uses the overload that takes only a method name, with no signature and no argument
        /// array.
        /// </summary>
        public virtual void Close()
        {
            this.InvokeProxyWithGuiDelay("Close");
        }
        
        public virtual void Done()
        {
            this.InvokeProxyWithGuiDelay("Done");
        }
        
        public virtual void Next()
        {
            this.InvokeProxyWithGuiDelay("Next");
        }
    }
    
    /// <summary>
    /// Test object for a task link. Its single action calls the proxy method "PerformAction" with
    /// no arguments.
    /// </summary>
    public class SiebTaskLinkTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebTaskLink";
        

        
        public SiebTaskLinkTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebTaskLinkTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebTaskLinkTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebTaskLinkTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebTaskLinkTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual void PerformAction()
        {
            this.InvokeProxyWithGuiDelay("PerformAction");
        }
    }
    /// <summary>
    /// Test object for a task step. It offers the same three class-name queries as
    /// SiebTaskTestObject and SiebScreenTestObject, with the same argument orders.
    /// </summary>
    public class SiebTaskStepTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebTaskStep";
        

        
        public SiebTaskStepTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebTaskStepTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebTaskStepTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebTaskStepTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebTaskStepTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual string GetRepositoryName(string ClassName, string UIName)
        {
            object[] args = new object[2];
            args[0] = ClassName;
            args[1] = UIName;
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", args)));
        }
        
        public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            object[] args = new object[2];
            args[0] = ClassName;
            args[1] = Index;
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", args)));
        }
        
        public virtual int GetClassCount(string ClassName)
        {
            object[] args = new object[1];
            args[0] = ClassName;
            // The reply is unboxed to int, so a null or non-int reply throws.
            return ((int)(this.InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", args)));
        }
    }
    
    /// <summary>
    /// Test object for a task. Each method queries children of a given class through the proxy.
    /// </summary>
    public class SiebTaskTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebTask";
        

        
        public SiebTaskTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebTaskTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebTaskTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebTaskTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebTaskTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual string GetRepositoryName(string ClassName, string UIName)
        {
            object[] args = new object[2];
            args[0] = ClassName;
            args[1] = UIName;
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryName", "(L.String;L.String;)", args)));
        }
        
        public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            object[] args = new object[2];
            args[0] = ClassName;
            args[1] = Index;
            // The class name comes before the index, matching "(L.String;I;)".
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", args)));
        }
        
        public virtual int GetClassCount(string ClassName)
        {
            object[] args = new object[1];
            args[0] = ClassName;
            return ((int)(this.InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", args)));
        }
    }
    
    /// <summary>
    /// Test object for the task pane. It combines class-name queries with actions that start and
    /// close tasks and move to the inbox.
    /// </summary>
    public class SiebTaskUIPaneTestObject : SiebTestObject
    {
        public const string CLASSNAME = "SiebTaskUIPane";
        
        public SiebTaskUIPaneTestObject(SpyMappedTestObject mappedObject) : 
                base(mappedObject)
        {
        }
        
        public SiebTaskUIPaneTestObject(SpyMappedTestObject mappedObject, TestObject anchor) : 
                base(mappedObject, anchor)
        {
        }
        
        public SiebTaskUIPaneTestObject(SpyMappedTestObject mappedObject, TestObject anchor, long scriptCommandFlags) : 
                base(mappedObject, anchor, scriptCommandFlags)
        {
        }
        
        public SiebTaskUIPaneTestObject(TestObjectReference ref_Renamed) : 
                base(ref_Renamed)
        {
        }
        
        public SiebTaskUIPaneTestObject(TestObject obj) : 
                base(obj)
        {
        }
        
        public virtual string GetRepositoryNameByIndex(string ClassName, int Index)
        {
            object[] args = new object[2];
            args[0] = ClassName;
            args[1] = Index;
            return ((string)(this.InvokeProxyWithGuiDelay("GetRepositoryNameByIndex", "(L.String;I;)", args)));
        }
        
        public virtual int GetClassCount(string ClassName)
        {
            object[] args = new object[1];
            args[0] = ClassName;
            return ((int)(this.InvokeProxyWithGuiDelay("GetClassCount", "(L.String;)", args)));
        }
        
        /// <summary>
        /// Sends two strings in order, task name then task group, under "(L.String;L.String;)".
        /// </summary>
        public virtual void Start(string taskName, string taskGroup)
        {
            object[] args = new object[2];
            args[0] = taskName;
            args[1] = taskGroup;
            this.InvokeProxyWithGuiDelay("Start", "(L.String;L.String;)", args);
        }
        
        public virtual void Close()
        {
            this.InvokeProxyWithGuiDelay("Close");
        }
        
        /// <summary>
        /// The C# name GotoInBox calls the proxy method "GotoInbox"; the proxy name travels as
        /// text.
        /// </summary>
        public virtual void GotoInBox()
        {
            this.InvokeProxyWithGuiDelay("GotoInbox");
        }
        
        public virtual string GetTaskByIndex(int taskIndex)
        {
            object[] args = new object[1];
            args[0] = taskIndex;
            // The boxed index is sent under the signature "(I)". The reply is cast to string, so
            // null passes through.
            return ((string)(this.InvokeProxyWithGuiDelay("GetTaskByIndex", "(I)", args)));
        }
        
        public virtual string GetStepByIndex(int stepIndex)
        {
            object[] args = new object[1];
            args[0] = stepIndex;
            // Same call shape as GetTaskByIndex, but it targets the proxy method "GetStepByIndex".
            return ((string)(this.InvokeProxyWithGuiDelay("GetStepByIndex", "(I)", args)));
        }
    }
}
