using Rational.Test.Ft.Sys.Graphical;
using System.Collections;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Runtime.InteropServices;
using Rational.Test.Ft;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Library;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain.Siebel.Internal;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Value;
using System.Collections.Generic;
using Rational.Test.Ft.Sys;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Xml;
namespace Rational.Test.Ft.Domain.Siebel
{

	/// <summary> 
    /// <para> Defines the base class for all other Siebel proxies.
    /// The SiebelObjectProxy class provides a consistent interface for manipulation of a Siebel
    /// object.  This class is not to be used directly but rather to provide the fundamental Siebel object proxy
    /// abilites to all other Siebel object proxie,like Siebel button,Siebel Text ... etc.<para>
	/// </summary>

	public class SiebelObjectProxy : ProxyTestObject, System.IDisposable, IGraphical
    {
        /// <summary>
        /// The domain that creates proxies for child and parent objects; cleared by Dispose, after
        /// which any navigation call fails.
        /// </summary>
        protected SiebelTestDomainImplementation domain;
        /// <summary>
        /// Recognition properties added at record time; GetProperty answers from this table before
        /// asking the client, so an added value hides the live one.
        /// </summary>
        protected System.Collections.Hashtable addedProperties;  
        /// <summary>
        /// Weights stored beside addedProperties under the same keys; the two tables are always
        /// written together.
        /// </summary>
        protected System.Collections.Hashtable addedPropWeights; 
        protected IChannel channel;
        protected const string TESTDATA_TEXT = "text";
        protected const string TESTDATA_TABLE = "table";
        protected const string REPOSITORY_NAME = "RepositoryName";
        protected const string CLASS_NAME = "ClassName";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBAPPLETOBJECT_CLASSNAME = "SiebAppletTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBAPPLICATIONOBJECT_CLASSNAME = "SiebApplicationTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBBUTTONOBJECT_CLASSNAME = "SiebButtonTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBCALCULATOROBJECT_CLASSNAME = "SiebCalculatorTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBCALENDAROBJECT_CLASSNAME = "SiebCalendarTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBCHECKBOXOBJECT_CLASSNAME = "SiebCheckboxTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBCOMMUNICATIONSTOOLBAROBJECT_CLASSNAME = "SiebCommunicationsToolbarTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBCURRENCYOBJECT_CLASSNAME = "SiebCurrencyTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBLISTOBJECT_CLASSNAME = "SiebListTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBMENUOBJECT_CLASSNAME = "SiebMenuTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBPAGETABSOBJECT_CLASSNAME = "SiebPageTabsTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBPDQOBJECT_CLASSNAME = "SiebPDQTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBPICKLISTOBJECT_CLASSNAME = "SiebPicklistTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBRICHTEXTOBJECT_CLASSNAME = "SiebRichTextTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBSCREENOBJECT_CLASSNAME = "SiebScreenTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBSCREENVIEWSOBJECT_CLASSNAME = "SiebScreenViewsTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTASKASSISTANTOBJECT_CLASSNAME = "SiebTaskAssistantTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTEXTAREAOBJECT_CLASSNAME = "SiebTextAreaTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTEXTOBJECT_CLASSNAME = "SiebTextTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTHREADBAROBJECT_CLASSNAME = "SiebThreadbarTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTOOLBAROBJECT_CLASSNAME = "SiebToolbarTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTREEOBJECT_CLASSNAME = "SiebTreeTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBVIEWAPPLETSOBJECT_CLASSNAME = "SiebViewAppletsTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBVIEWOBJECT_CLASSNAME = "SiebViewTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTASKOBJECT_CLASSNAME = "SiebTaskTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTASKSTEPOBJECT_CLASSNAME = "SiebTaskStepTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTASKUIPANEOBJECT_CLASSNAME = "SiebTaskUIPaneTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBTASKLINKOBJECT_CLASSNAME = "SiebTaskLinkTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBINKDATAOBJECT_CLASSNAME = "SiebInkDataTestObject";

        /// <summary> 
        /// 
        /// </summary>
        public const string SIEBALPHATABSOBJECT_CLASSNAME = "SiebAlphaTabsTestObject";

        /// <summary>
        /// Error codes returned by the client's Submit; HandleError maps each group to one
        /// exception type.
        /// </summary>
        private const int CAS_METHOD_INVALID = -12;
        private const int CAS_ODS_EMPTY = -1008;
        private const int CAS_INVALID_ODS = -1009;
        private const int CAS_METHOD_EMPTY = -1010;
        private const int CAS_INVALID_METHOD = -1011;
        private const int CAS_INVALID_ARG_COUNT = -1012;
        private const int CAS_INVALID_ARG_TYPE = -1013;
        private const int CAS_INVALID_ARG_VALUE = -1014;
        private const int CAS_ODS_NOT_UNIQUE = -1015;
        private const int SIEBEL_APP_NOT_FOUND = -1018;
        /// <summary>
        /// The busy code is the one error HandleError lets pass without throwing.
        /// </summary>
        private const int CAS_APPLICATION_BUSY = -1019;
        private const int CAS_EXECUTION_FAILURE = -1022;

        public static Rational.Test.Ft.Util.FtDebug debug = new Rational.Test.Ft.Util.FtDebug("SiebelObjectProxy");


        /// <summary>
        /// Flag for CreateToolhelp32Snapshot asking for a snapshot of all processes.
        /// </summary>
        private static uint TH32CS_SNAPPROCESS = 2;

        /// <summary>
        /// Version strings compared against the client version before a list child is activated in
        /// Submit and SubmitAsync.
        /// </summary>
        public string siebel77Version = "7.8.7";
        public string siebel77NewVersion = "7.8.9";

        /// <summary>
        /// Each row is name, client method, data kind, description and a by-column flag where "1"
        /// means by column; GetTestData and GetTestDataTypes read the columns by these positions.
        /// </summary>
        protected static string[,] m_defaultDataMethods = new string[,]
		{
           {TESTDATA_TEXT,"GetTextData",TESTDATA_TEXT,TESTDATA_TEXT,"0"},
           {TESTDATA_TABLE,"GetData",TESTDATA_TABLE,TESTDATA_TABLE,"0"}
		};
        #region Sub classes
        /// <summary>
        /// Runs on a thread channel so that focus is set from the thread that owns the hosting
        /// window.
        /// </summary>
        protected class ClearFocusRunnable : ChannelRunnable
        {
            public ClearFocusRunnable() { }
            public override object Send()
            {
                Rational.Test.Ft.Sys.Graphical.Window window = new Rational.Test.Ft.Sys.Graphical.Window();
                window.SetFocus();
                return null;
            }
        }
        #endregion

        #region Win32 API Declarations
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetWindow(IntPtr hWnd, GetWindow_Cmd uCmd);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr CreateToolhelp32Snapshot(uint dwFlags, uint th32ProcessID);
        [DllImport("kernel32.dll")]
        static extern bool Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);
        [DllImport("kernel32.dll")]
        static extern bool Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 lppe);
     
            [DllImport("kernel32.dll")]
        private static extern void OutputDebugString(string lpOutputString);
        #endregion
     
        #region Win32 Constants and Structures

        /// <summary>
        /// Layout must match the native process entry; szExeFile is a fixed 260-character buffer,
        /// and dwSize must be set before the first call.
        /// </summary>
        public struct PROCESSENTRY32
        {
            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public IntPtr th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            public uint th32ParentProcessID;
            public int pcPriClassBase;
            public uint dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szExeFile;
        }

        private enum GetWindow_Cmd : uint
        {
            GW_HWNDFIRST = 0,
            GW_HWNDLAST = 1,
            GW_HWNDNEXT = 2,
            GW_HWNDPREV = 3,
            GW_OWNER = 4,
            GW_CHILD = 5,
            GW_ENABLEDPOPUP = 6
        }
        #endregion

        #region ProxyTestObject
        /// <summary>
        /// internal constructor to help plumb our interfaces into NetDomainProxies
        /// </summary>
        public SiebelObjectProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
            : base(theObject)
        {
            this.domain = domain;
            this.channel = channel;
            addedProperties = new System.Collections.Hashtable();
            addedPropWeights = new System.Collections.Hashtable();
        }

        /// <summary>
        /// Clears the tables and drops domain and channel; later calls that use them will fail with
        /// null references.
        /// </summary>
        public void Dispose()
        {
            if (addedProperties != null)
            {
                addedProperties.Clear();
                addedProperties = null;
            }
            if (addedPropWeights != null)
            {
                addedPropWeights.Clear();
                addedPropWeights = null;
            }
            domain = null;
            channel = null;
        }

        /// <summary>
        /// Children of a list always report zero flags; otherwise bit 1 means disabled and bit 2
        /// means not showing, so a hidden and disabled object gives 3.
        /// </summary>
        public override ScriptCommandFlags GetScriptCommandFlags()
        {
            long flags = 0;
            if (GetParent() is SiebListProxy)
                return new ScriptCommandFlags(flags);
            try
            {
                // The base IsEnabled and IsShowing return false, so a proxy that overrides neither
                // always reports 3.
                flags = (IsEnabled() ? 0 : 1) | (IsShowing() ? 0 : 2);
            }
            catch (System.Exception ex)
            {
                debug.Warning("Error finding script command flags : {0}", ex.Message);
            }
            return new ScriptCommandFlags(flags);
        }

        public override IChannel GetChannel()
        {
            return channel;
        }

        public override bool ShouldBeMapped()
        {
            return true;
        }

        /// <summary>
        /// Two proxies are equal when they wrap equal test objects, whatever their proxy class.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool equal = false;
            if (obj == null)
                equal = false;
            else if (obj is SiebelObjectProxy)
                equal = theTestObject.Equals(((SiebelObjectProxy)obj).theTestObject);
            else
                equal = base.Equals(obj);
            return equal;
        }

        /// <summary>
        /// Hashes the wrapped object so that it agrees with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return theTestObject != null ? theTestObject.GetHashCode() : 0;
        }

        /// <summary>
        /// Returns null when the wrapped object is not a SiebelWrapperObject.
        /// </summary>
        public override string GetObjectClassName()
        {
            SiebelWrapperObject sObj = theTestObject as SiebelWrapperObject;
            // This log line reads sObj.ClassName before the null check, so a non-wrapper object
            // throws here once the log is built.
            Log("GetObjectClassName - Returning:" + sObj.ClassName);
            if (sObj == null)
                return null;
            return sObj.ClassName;
        }

        public override ProxyTestObject[] GetChildren()
        {
            Log("GetChildren - ");
            return PvtGetOwnedObjects();
        }

        public override ProxyTestObject GetParent()
        {
            Log("GetParent -");
            return PvtGetOwner();
        }

        public override ProxyTestObject GetMappableParent()
        {
            Log("GetMappableParent -");
            return GetParent();
        }

        public override ProxyTestObject GetTopParent()
        {
            Log("GetTopParent -");
            ProxyTestObject top = GetParent();
            // Walks up until an object has no parent; an object with no parent gives null.
            while (top != null && top.GetParent() != null)
                top = top.GetParent();
            return top;
        }

        /// <summary>
        /// The ODS string doubles as the unique id; "SiebelControl" is the fallback for non-wrapper
        /// objects.
        /// </summary>
        public override string GetUniqueId()
        {
            SiebelWrapperObject sObj = theTestObject as SiebelWrapperObject;
            if (sObj != null)
                return sObj.ODS;
            return "SiebelControl";
        }

        public override object GetIndexer(string name, object[] indexes)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexer");
        }

        public override IndexerInfo[] GetIndexers()
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexers");
        }

        public override void SetIndexer(string name, object[] indexes, object val)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "SetIndexer");
        }

        public override void SetProperty(string propertyName, object value)
        {
            Log("SetProperty -");
        }

        /// <summary>
        /// Mouse actions are never recorded for these objects; the recorder is told to ignore them.
        /// </summary>
        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
            action.SetActionMethodSpecification(MethodSpecification.Ignore(""));
        }

        public override bool SuppressKeyAction()
        {
            return true;
        }

        public override bool HasAddedRecognitionProperties()
        {
            return (addedProperties != null && addedProperties.Count > 0);
        }

        public override string GetDescriptiveName()
        {
            Log("GetDescriptiveName -");
            SiebelWrapperObject sObj = theTestObject as SiebelWrapperObject;
            if (sObj != null)
            {
                string desc = null;
                // The UI name is used only when configured and present; otherwise the repository
                // name is used.
                if (PELMEVANConfig.UseUINameInScript)
                    desc = sObj.UIName;
                if (desc == null)
                    desc = sObj.RepositoryName;
                return desc;
            }
            return null;
        }

        public override string GetRole()
        {
            Log("GetRole -");
            SiebelWrapperObject sObj = theTestObject as SiebelWrapperObject;
            string role = sObj != null ? sObj.ClassName : null;
            Log("GetRole returning " + role);
            return role;
        }

        public override ProxyTestObject[] GetMappableChildren()
        {
            return GetChildren();
        }

        public override Rational.Test.Ft.Value.MethodInfo[] GetMethods()
        {
            return null;
        }

        public override MethodSpecification GetMethodSpecForPoint(Point pt)
        {
            Log("GetMethodSpecForPoint -");
            return null;
        }

        public override System.Collections.Hashtable GetNonValueProperties()
        {
            Log("GetNonValueProperties -");
            return new HashtableEx();
        }

        /// <summary>
        /// Asks the client for the children's ODS strings and wraps each one in a proxy from the
        /// domain.
        /// </summary>
        public ProxyTestObject[] PvtGetOwnedObjects()
        {
            Log("PvtGetOwnedObjects - " + GetRepositoryName());
            SiebelWrapperObject sObj = theTestObject as SiebelWrapperObject;
            if (sObj == null)
                return null;
            object retVal = null;
            string casErr = null;
            int retCode = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(sObj.ODS, "GetChildren", null, out retVal, out casErr);
            Log(String.Format("Submit - ReturnValue:({0},{1}) Err:{2}", retCode, retVal, casErr));
            // A busy code is rethrown here, because this call passes throwOnApplicationBusy as
            // true.
            if (retVal == null && casErr != null && casErr.Length != 0)
                HandleError(sObj.ODS, "GetChildren", null, retCode, retVal, casErr, true);
            if (retVal != null)
            {
                Array children = retVal as Array;
                if (children != null && children.Length > 0)
                {
                    ProxyTestObject[] proxies = new ProxyTestObject[children.Length];
                    int i = 0;
                    foreach (object child in children)
                    {
                        // Each element must be a string ODS; any other element type throws on the
                        // cast.
                        SiebelWrapperObject childObj = SiebelWrapperObject.Get((string)child, Rectangle.Empty);
                        proxies[i++] = domain.GetProxy(childObj, channel);
                    }
                    return proxies;
                }
            }
            // An empty result or a non-array result gives an empty array, never null, once the
            // wrapper check has passed.
            return new ProxyTestObject[0];
        }

        /// <summary>
        /// The framework sees no owned objects; ownership is exposed only through
        /// PvtGetOwnedObjects and GetChildren.
        /// </summary>
        public override ProxyTestObject[] GetOwnedObjects()
        {
            return new ProxyTestObject[0];
        }

        public override ProxyTestObject GetOwner()
        {
            return null;
        }

        public ProxyTestObject PvtGetOwner()
        {
            Log("PvtGetOwner -");
            SiebelWrapperObject parent = SiebelWrapperObject.GetParent(theTestObject as SiebelWrapperObject);
            if (parent == null)
            {
                Log("Parent is NULL : returning");
                return null;
            }
            ProxyTestObject proxy = domain.GetProxy(parent, channel);
            Log("PvtGetOwner -" + parent.ODS);
            return proxy;
        }

        /// <summary>
        /// Failures from the client are logged and turn into an empty table rather than an
        /// exception.
        /// </summary>
        public override System.Collections.Hashtable GetProperties()
        {
            Log("GetProperties -:");
            // A non-wrapper object throws a null reference here, because the cast result is used
            // directly.
            string ods = (theTestObject as SiebelWrapperObject).ODS;
            if (ods == null || ods == string.Empty)
                return new HashtableEx();
            object retVal = null;
            string casErr = null;
            if (SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, "GetProperties", GetPropertyNames(), out retVal, out casErr) != 0 || retVal == null)
            {
                Log("GetProperties:Failed to get properties from siebel, err:" + casErr);
                return new HashtableEx();
            }
            try
            {
                System.Collections.Hashtable props = new HashtableEx();
                object[,] propArray = retVal as object[,];
                // GetUpperBound(0) > 0 needs at least two rows, so a reply with a single property
                // is dropped and an empty table is returned.
                if (propArray != null && propArray.GetUpperBound(0) > 0)
                {
                    for (int i = 0, n = propArray.GetUpperBound(0); i <= n; i++)
                    {
                        // Rows with a null or empty name are skipped; a repeated name makes Add
                        // throw, which the catch turns into an empty table.
                        if (propArray[i, 0] != null && !propArray[i, 0].Equals(""))
                            props.Add(propArray[i, 0].ToString(), propArray[i, 1]);
                        Log("GetProperties:PropName:" + propArray[i, 0] + " value:" + propArray[i, 1]);
                    }
                    return props;
                }
            }
            catch (System.Exception ex)
            {
                Log("GetProperties:Exception message is:" + ex.Message);
            }
            return new HashtableEx();
        }

        public override object GetProperty(string propertyName)
        {
            Log("GetProperty - " + propertyName);
            object retVal = null;
            // RepositoryName and ClassName are answered locally without a round trip to the
            // client.
            switch (propertyName)
            {
                case REPOSITORY_NAME:
                    retVal = GetRepositoryName();
                    break;
                case CLASS_NAME:
                    retVal = GetObjectClassName();
                    break;
                default:
                    if (addedProperties.Contains(propertyName))
                    {
                        retVal = addedProperties[propertyName];
                    }
                    else
                    {
                        string casErr = null;
                        SiebelWrapperObject sObj = theTestObject as SiebelWrapperObject;
                        int retCode = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(sObj.ODS, "GetProperty", propertyName, out retVal, out casErr);
                        // Only a non-empty error text triggers HandleError; a non-zero code with
                        // an empty text returns retVal silently.
                        if (casErr != null && casErr != string.Empty)
                        {
                            ArrayList args = new ArrayList();
                            args.Add(propertyName);
                            HandleError(sObj.ODS, "GetProperty", args.ToArray(typeof(object)) as object[], retCode, retVal, casErr);
                        }
                    }
                    break;
            }
            Log("GetProperty, Property:" + propertyName + ", value:" + retVal);
            return retVal;
        }

        public override void AddRecognitionProperty(string property, object val, int weight)
        {
            // The indexer overwrites, so adding a property twice keeps the last value and weight.
            addedProperties[property] = val;
            addedPropWeights[property] = weight;
        }

        public override ProxyTestObject GetProxy()
        {
            return this;
        }

        /// <summary>
        /// Looks up the attributes by Siebel class name first, then by the wrapped object's .NET
        /// base types, and throws if neither is found.
        /// </summary>
        public override System.Collections.Hashtable GetRecognitionProperties()
        {
            string domainName = ((TestDomain)domain).GetName();
            System.Collections.Hashtable attributes = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), domainName);
            if (attributes == null)
            {
                for (Type type = theTestObject.GetType().BaseType; type != null; type = type.BaseType)
                {
                    attributes = RecognitionAttributesManager.GetRecognitionAttributes(type.FullName, domainName);
                    if (attributes != null)
                        break;
                }
                if (attributes == null)
                    throw new RecognitionAttributesManagerException("Recognition Attributes of class " + GetObjectClassName() + " are not found");
            }
            HashtableEx props = new HashtableEx();
            foreach (string key in attributes.Keys)
            {
                try
                {
                    // A property the object lacks is logged and left out instead of failing the
                    // whole set.
                    props.Put(key, GetProperty(key));
                }
                catch (PropertyNotFoundException ex)
                {
                    debug.Debug(ex.ToString());
                }
            }
            return props;
        }

        /// <summary>
        /// A blank name weighs 0; a name with no configured weight throws instead of defaulting.
        /// </summary>
        public override int GetRecognitionPropertyWeight(string propertyName)
        {
            if (propertyName == null || propertyName.Trim().Length == 0)
                return 0;
            string domainName = ((TestDomain)domain).GetName();
            System.Collections.Hashtable attributes = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), domainName);
            if (attributes == null)
            {
                for (Type type = theTestObject.GetType().BaseType; type != null; type = type.BaseType)
                {
                    attributes = RecognitionAttributesManager.GetRecognitionAttributes(type.FullName, domainName);
                    if (attributes != null)
                        break;
                }
                if (attributes == null)
                    throw new RecognitionAttributesManagerException("Unable to find the recognition properties of class" + GetObjectClassName() + propertyName + " properties weight");
            }
            string weight = (string)attributes[propertyName];
            if (weight != null && weight.Trim().Length > 0)
                return int.Parse(weight);
            throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class" + GetObjectClassName() + propertyName + " properties weight");
        }

        public override object GetRegisteredId()
        {
            return base.GetRegisteredId();
        }

        /// <summary>
        /// When several rows share the requested name, a later row overwrites testData from an
        /// earlier one.
        /// </summary>
        public override ITestData GetTestData(string testDataType)
        {
            Log("GetTestData - " + testDataType);
            SiebelWrapperObject sObj = theTestObject as SiebelWrapperObject;
            if (sObj == null)
                return null;
            string ods = sObj.ODS;
            ITestData testData = null;
            string[,] dataMethods = GetDataMethods();
            for (int i = 0, n = dataMethods.GetUpperBound(0); i <= n; i++)
            {
                if (!dataMethods[i, 0].Equals(testDataType))
                    continue;
                string method = dataMethods[i, 1];
                string dataKind = dataMethods[i, 2];
                bool byColumn = true;
                try
                {
                    // A missing or malformed flag leaves byColumn true.
                    byColumn = int.Parse(dataMethods[i, 4]) == 1;
                }
                catch
                {
                }
                object retVal = null;
                string casErr = null;
                if (dataKind == TESTDATA_TEXT)
                {
                    // If the text method fails or reports an error, this row gives no data at all.
                    if (SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, method, null, out retVal, out casErr) != 0 || !string.IsNullOrEmpty(casErr))
                        continue;
                    if (retVal != null)
                    {
                        testData = new TestDataText(retVal.ToString());
                        continue;
                    }
                    // When the text method returns null, all cells of GetData are joined instead,
                    // each followed by a space; a 2×2 grid a,b,c,d gives "a b c d ".
                    int retCode = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, "GetData", null, out retVal, out casErr);
                    string text = "";
                    if (retCode == 0 && string.IsNullOrEmpty(casErr) && retVal != null)
                    {
                        // A reply that is not a 2-D array leaves data null, and the loop throws.
                        object[,] data = retVal as object[,];
                        for (int row = 0; row <= data.GetUpperBound(0); row++)
                        {
                            if (data.GetUpperBound(1) == 0)
                            {
                                text = text + data[row, 0] + " ";
                            }
                            else
                            {
                                for (int col = 0; col <= data.GetUpperBound(1); col++)
                                    text = text + data[row, col] + " ";
                            }
                        }
                    }
                    testData = new TestDataText(text);
                }
                else if (dataKind == TESTDATA_TABLE)
                {
                    if (SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, method, null, out retVal, out casErr) == 0
                        && string.IsNullOrEmpty(casErr) && retVal != null)
                    {
                        TestDataTable table = new TestDataTable("Table data", "Table data", "TESTDATA_TABLE");
                        object[,] data = retVal as object[,];
                        // By column, each column becomes one table row, so a 3×2 grid gives 2 rows
                        // of 3 cells; null cells become empty strings.
                        if (byColumn)
                        {
                            // One buffer is reused for every row, so table.Add must copy it or all
                            // rows end up the same.
                            object[] rowData = new object[data.GetUpperBound(0) + 1];
                            for (int col = data.GetLowerBound(1); col <= data.GetUpperBound(1); col++)
                            {
                                for (int row = data.GetLowerBound(0); row <= data.GetUpperBound(0); row++)
                                {
                                    object cell = data[row, col];
                                    if (cell == null)
                                        cell = string.Empty;
                                    rowData[row] = cell;
                                }
                                table.Add(rowData);
                            }
                        }
                        else
                        {
                            object[] rowData = new object[data.GetUpperBound(1) + 1];
                            for (int row = data.GetLowerBound(0); row <= data.GetUpperBound(0); row++)
                            {
                                for (int col = data.GetLowerBound(1); col <= data.GetUpperBound(1); col++)
                                {
                                    object cell = data[row, col];
                                    if (cell == null)
                                        cell = string.Empty;
                                    rowData[col] = cell;
                                }
                                table.Add(rowData);
                            }
                        }
                        testData = table;
                    }
                    else
                    {
                        // A failed table call yields empty text, not a table, so callers must not
                        // assume the type.
                        testData = new TestDataText("");
                    }
                }
            }
            return testData;
        }

        /// <summary>
        /// Lists only rows whose kind is text or table, keyed by name, with the description as the
        /// value; a repeated name throws.
        /// </summary>
        public override System.Collections.Hashtable GetTestDataTypes()
        {
            Log("GetTestDataTypes -");
            System.Collections.Hashtable types = new HashtableEx();
            string[,] dataMethods = GetDataMethods();
            for (int i = 0, n = dataMethods.GetUpperBound(0); i <= n; i++)
            {
                string name = dataMethods[i, 0];
                string dataKind = dataMethods[i, 2];
                string description = dataMethods[i, 3];
                if (dataKind == TESTDATA_TEXT || dataKind == TESTDATA_TABLE)
                    types.Add(name, description);
            }
            return types;
        }

        public override TestDomainImplementation GetTestDomain()
        {
            return domain;
        }

        public override System.Collections.Hashtable GetStandardProperties()
        {
            return GetProperties();
        }

        public override string GetTestObjectClassName()
        {
            return "TestObject";
        }

        public override ProxyTestObject GetTopMappableParent()
        {
            return null;
        }

        public override ProxyTestObject GetVisualTopParent()
        {
            return null;
        }

        /// <summary>
        /// Submits a method on the Siebel object represented by this proxy.
        /// </summary>
        public object Submit(string method, params object[] subItems)
        {
            SiebelWrapperObject sObj = theTestObject as SiebelWrapperObject;
            // Uses this object's ODS; a non-wrapper object throws a null reference.
            return Submit(sObj.ODS, method, subItems);
        }

        public bool EnsureObjectIsVisible()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Walks a process snapshot to find the parent of pid; returns null when the snapshot or
        /// the first entry fails.
        /// </summary>
        private static System.Diagnostics.Process GetParentProcess(int pid)
        {
            int ParentPID = 0;
            int iPid = pid;

            // The snapshot handle is never closed on any path here.
            IntPtr pHandle = CreateToolhelp32Snapshot(TH32CS_SNAPPROCESS, 0);
            if (pHandle == IntPtr.Zero)
                return null;

            PROCESSENTRY32 pEntry = new PROCESSENTRY32();
            pEntry.dwSize = (uint)Marshal.SizeOf(typeof(PROCESSENTRY32));
            if (Process32First(pHandle, ref pEntry) == false)
                return null;
            do
            {
                // Stops at the first match because ParentPID turns non-zero; a parent id of 0
                // keeps scanning to the end.
                if ((long)iPid == (long)pEntry.th32ProcessID)
                    ParentPID = (int)pEntry.th32ParentProcessID;
            } while (ParentPID == 0 && Process32Next(pHandle, ref pEntry) != false);

            if (ParentPID > 0)
                return System.Diagnostics.Process.GetProcessById(ParentPID);
            else
                return null;
        }

        private bool IsIEFrameWindow(IntPtr hWndChild)
        {
            return Win32Layer.GetClassName(hWndChild).Equals("Internet Explorer_Server");
        }
        private bool IsRebarWindow(IntPtr hWnd)
        {
            return Win32Layer.GetClassName(hWnd).Equals("ReBarWindow32");
        }

        /// <summary>
        /// Depth-first search for the first browser rendering window, skipping rebar subtrees;
        /// returns zero if none is found.
        /// </summary>
        private IntPtr FindFirstHTML(IntPtr hWnd)
        {
            IntPtr retval = IntPtr.Zero;
            if (IsIEFrameWindow(hWnd))
                return hWnd;
            for (IntPtr hWndChild = GetWindow(hWnd, GetWindow_Cmd.GW_CHILD); hWndChild != IntPtr.Zero && retval == IntPtr.Zero; hWndChild = GetWindow(hWndChild, GetWindow_Cmd.GW_HWNDNEXT))
            {
                if (IsIEFrameWindow(hWndChild))
                    retval = hWndChild;
                else if (!IsRebarWindow(hWndChild))
                    retval = FindFirstHTML(hWndChild);
            }
            return retval;
        }

        /// <summary>
        /// Deals with loss of focus after siebel experiences a "busy: please wait dialog" (-1019).
        /// </summary>
        public void ClearFocus()
        {
            IntPtr hWnd = Process.GetCurrentProcess().MainWindowHandle;
            if (hWnd == IntPtr.Zero)
            {
                Process process = GetParentProcess(Process.GetCurrentProcess().Id);
                if (process == null && FtDebug.DEBUG)
                    debug.Error("Trouble in fetching Parent Process ot iexplore.exe");
                if (process != null && process.ProcessName.ToLower().Equals("iexplore"))
                {
                    IntPtr ieHandle = process.MainWindowHandle;
                    // Siebel use a FF01 IE Browse (HTMLDocument) window to host their Siebel Web Page.  In cases where more than one window (dialogs)
                    // are spanwed by the application the root (topmost) HTML activity window is not the HTMLDocument window, leading to confusion mapping 
                    // Out-of-process HTML objects (it tries them against the topmost window if non matches, can fail miserably if activity spans more
                    // than one window like a modal, or at various times, the HTML hangs off a topmost window occluding it).
                    // 
                    // Find the first HTMLDocument class window
                    hWnd = FindFirstHTML(ieHandle);
                    if (FtDebug.DEBUG)
                        debug.debug(String.Format("Found the First HTMLDocument {0:X} ClassName = {1} WindowName = {2} ", hWnd.ToInt32(), Win32Layer.GetClassName(hWnd), Win32Layer.GetWindowText(hWnd)));
                }
            }
            if (hWnd != IntPtr.Zero)
            {
                int threadId;
                int processId = Win32Layer.GetWindowThreadProcessId(hWnd, out threadId);
                // Sending through a channel bound to the window's thread runs the focus change in
                // that thread's context.
                ThreadChannel ch = new ThreadChannel(hWnd,processId);
                ch.Send(new ClearFocusRunnable());
            }
            else
            {
                if (FtDebug.DEBUG)
                    debug.Error("Trouble in fetching handle for html document");
            }
        }

        /// <summary> 
        /// Subtmit a method on a siebel applet.
        /// The method argument can be any of the Siebel applet, control or list methods that its object class supports.
        /// The subItems can contain a numeric value that is used to identify the
        /// particular method call that is being made. The subItems can contain numeric or string values
        /// that are used in the method. Note that subItems are method specific.
        /// Not all methods require subItems.
        /// <p/>
        /// For more details on applet methods please refer to
        /// <a target="_blank" href="http://edocs.siebel.com/annotation_7_7/books_api/PDF/siebvbl.pdf">Siebel Visual Basic Reference</a><br/>
        /// Object Models,Siebel 7.7 Bookshelf.
        /// <para>
        /// The method is executed on a separate worker thread; the caller waits up to two seconds
        /// while it runs and then restores the focus.
        /// </para>
        /// <p>
        /// Note: a subitem can also be a string expression, such as HOriz=TRUE|VertScroll=1.</p>
        /// </summary>
        /// <returns>
        /// Always null; the result of the method call is not returned.
        /// </returns>
		protected object SubmitAsync( string ods, string method, params object [] subItems )
		{
            // Starts the method on a worker thread and does not wait for it to finish or look at
            // its result.
            if(FtDebug.DEBUG) 
			debug.Verbose("Submit Async - {0} {1} {2}",ods,method,(subItems != null ? subItems.Length : 0));
			object retVal = null; 

            string siebVersion = SiebelWrapperObject.GetVersion();
            if(FtDebug.DEBUG) debug.Verbose("Submit - CurrentSiebel Version = "+ siebVersion);
            // Under a list, with a client version above 7.8.7 other than exactly 7.8.9, the list's
            // active control is first set to this child.
            if (this.GetParent() is SiebListProxy && compareVersion(SiebelWrapperObject.GetVersion(), this.siebel77Version) > 0)
            {
                //double version => change only after 7.7 is deprecated
                if (!this.siebel77NewVersion.CompareTo(siebVersion).Equals(0))
                {
                    //we're with Siebel 7.8 for example
                    if (FtDebug.DEBUG) debug.Verbose("Submit - Activate the child control if its parent is a SiebList and sibel version > 7.7");
                    (this.GetParent() as SiebListProxy).SetActiveControl((String)this.GetProperty(REPOSITORY_NAME));
                }
                else
                {
                    if (FtDebug.DEBUG) debug.Verbose("Submit - Still with Siebel 7.7  : Stay away from 'SetActiveControl' method");
                }
            }


            if(FtDebug.DEBUG) debug.Debug("Create new thread to performaction");

            // The worker thread is a foreground thread, so a Submit that hangs can keep the
            // process alive.
            Thread submitExec = new Thread(new ThreadStart(new Work(ods,method,subItems).submitExecThreadProc));
            submitExec.Start();
            if (submitExec.IsAlive)
            {
                if (FtDebug.DEBUG) debug.Debug("New Thread is running.. just wait here for two seconds");
                // The wait is a fixed two seconds, not a join; the call may still be running when
                // focus is cleared.
                Thread.Sleep(2000);
            }
			// Restores the focus.
			 ClearFocus();
			if( FtDebug.DEBUG ) 
				debug.Verbose("SubmitAsync End");
			return retVal;

		}


        /// <summary>
        /// Holds the arguments for one asynchronous Submit; errors reported by the client are
        /// dropped.
        /// </summary>
        public class Work
        {
            public string ods;
            public string method;
            public object[] subItems;
            
            
            public Work(string ods, string method,params object[] subItems)
            {
                if (FtDebug.DEBUG) debug.verbose("WorkerThread");
                this.ods = ods;
                this.method = method;
                this.subItems = subItems;
            }
            public void submitExecThreadProc()
            {
                object[] items = subItems;
                string casErr = null;
                int retCode = 0;
                object retVal = null;
                if (FtDebug.DEBUG)
                debug.Verbose("SubmitAsync From Worker Thread - {0} {1} {2}  ", ods, method, (subItems != null ? subItems.Length : 0));
                retCode = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, method, items, out retVal, out casErr);
                if (FtDebug.DEBUG)
                    debug.Verbose("SubmitAsync From Worker Thread End here.. retcode = {0} ", retCode);
            }
        }
        


        /// <summary> 
        /// Submit a method on a siebel applet.
        /// The method argument may be used to name one of the Siebel applet, control or list methods.
        /// The subItems is used to pass the parameters for the method that is being invoked.
        /// <para>
        /// For consistency with the VBA objects SubmitSync() method is renamed as Submit. 
        ///
        /// Please use of Submit thru this method allows the automation engine to look at the result 
        /// of the operation and throw exception in case of submit failures.
        /// <p>
        /// This API should only be used where the Rational products don't provide a method to perform the requested
        /// operation in a fully portable manner.
        /// </p>
        /// </para>
        /// Please refer <a href="http://edocs.siebel.com/annotation_7_7/books_api/PDF/siebcust.pdf">
        /// Siebel eBusiness Applications Siebel Object Interfaces Reference</a>
        /// </summary>
        /// <param name="ods">The ODS identifier of the Siebel object.</param>
        /// <param name="method">The name of the method to invoke.</param>
        /// <param name="subItems">The Argument List for the methods that we support.
        /// The Subitems can contain numeric values used to identify the particular method
        /// call that is being made. It can contain different numeric or string values to be used in 
        /// the method.  Note that subItems will always be method specific.
		/// Not all methods require these subItems.
        /// </param>
        /// <returns> 
        /// The value returned by the method call.
        /// </returns>

        protected object Submit(string ods,string method, params object[] subItems)
        {
            if (FtDebug.DEBUG)
                debug.Verbose("Submit - {0} {1} {2}", ods, method, (subItems != null ? subItems.Length : 0));
            object[] items = subItems;
            string casErr = null;
            
            int retCode = 0;
            object retVal = null;

            // The version check must run before Submit, because the list child has to be active
            // for the method to reach it.
            string siebVersion = SiebelWrapperObject.GetVersion();
            if(FtDebug.DEBUG) debug.Verbose("Submit - CurrentSiebel Version = "+ siebVersion);
            if (this.GetParent() is SiebListProxy && compareVersion(SiebelWrapperObject.GetVersion(), this.siebel77Version) > 0)
            {
                //double version => change only after 7.7 is deprecated
                if (!this.siebel77NewVersion.CompareTo(siebVersion).Equals(0))
                {
                    //we're with Siebel 7.8 for example
                    if (FtDebug.DEBUG) debug.Verbose("Submit - Activate the child control if its parent is a SiebList and sibel version > 7.7");
                    (this.GetParent() as SiebListProxy).SetActiveControl((String)this.GetProperty(REPOSITORY_NAME));
                }
                else
                {
                    if (FtDebug.DEBUG) debug.Verbose("Submit - Still with Siebel 7.7  : Stay away from 'SetActiveControl' method");
                }
            }

            retCode = SiebelInfoProviderHelper.GetSiebelCASInfoProvider().Submit(ods, method, items, out retVal, out casErr);

            // Only a non-empty error text raises; a busy code returns retVal without an exception,
            // since throwOnApplicationBusy is false.
            if (casErr != null && casErr.Length != 0)
            {
                HandleError(ods,method,items, retCode, retVal, casErr);
            }

            return retVal;
        }



        protected int compareVersion(string source, string target)
        {
            string[] srcSplit = source.Split('.');
            string[] tgtSplit = target.Split('.');
            int srcL = srcSplit.GetLength(0);
            int tgtL = tgtSplit.GetLength(0);
            int limit = (srcL < tgtL ? srcL : tgtL);

            for (int i = 0; i < limit; i++)
            {
                int sourcePart = Convert.ToInt32(srcSplit[i]);
                int targetPart = Convert.ToInt32(tgtSplit[i]);
                if (sourcePart > targetPart)
                {
                    return 1;
                }
                else if (sourcePart < targetPart)
                {
                    return -1;
                }
            }
            if (srcL > tgtL)
            {
                return 1;
            }
            else if (srcL < tgtL)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Builds the name and signature of the calling method from the stack, so it must be called
        /// directly from the method that is not supported.
        /// </summary>
        internal void ThrowUnsupportedMethodException()
        {
            MethodBase method = new StackTrace().GetFrame(1).GetMethod();
            ParameterInfo[] args = method.GetParameters();
            string sig = "";
            for (int i = 0, n = args.Length; i < n; i++)
            {
                sig += args[i].ParameterType.Name + ", ";
            }
            if (sig.Length > 2) sig = sig.Substring(0, sig.Length - 2);
            throw new UnsupportedMethodException(GetObjectClassName(), method.Name + "(" + sig + ")", "This method is not supported for Siebel Test Objects");
        }

        internal static void HandleError(string ods, string method, object[] args, int errValue, object methodReturnValue, string errorDescription)
        {
            HandleError(ods, method, args, errValue, methodReturnValue, errorDescription, false);
        }

        /// <summary>
        /// The busy code never throws here, whatever throwOnApplicationBusy is set to; a code of 0
        /// never throws.
        /// </summary>
        internal static void HandleError(string ods, string method, object[] args, int errValue, object methodReturnValue, string errorDescription, bool throwOnApplicationBusy)
        {
            if (errValue != 0)
            {
                string suppliedArgs = "";
                if (args != null)
                {
                    for (int i = 0, n = args.Length; i < n; i++)
                    {
                        // A null argument throws a null reference while the message is being
                        // built.
                        suppliedArgs += "\"" + args[i].ToString() + "\", ";
                    }
                    if (suppliedArgs.Length > 2) suppliedArgs = suppliedArgs.Substring(0, suppliedArgs.Length - 2);
                }
                // Placeholder {0} is never used, so the ODS does not appear in the message.
                string message = String.Format("\n{1}({2}); Error:({3}) - {4}", ods, method, suppliedArgs, errValue, errorDescription);
                debug.Error(message);
                switch (errValue)
                {
                    case CAS_INVALID_ARG_COUNT:
                    case CAS_INVALID_ARG_TYPE:
                    case CAS_INVALID_ARG_VALUE:
                        throw new SiebelInvalidArgumentsException(message);

                    case CAS_ODS_EMPTY:
                    case CAS_INVALID_ODS:
                    case CAS_ODS_NOT_UNIQUE:
                        throw new SiebelInvalidODSException(message);

                    case CAS_INVALID_METHOD:
                    case CAS_METHOD_INVALID:
                    case CAS_METHOD_EMPTY:
                        throw new SiebelInvalidMethodException(message);

                    case CAS_APPLICATION_BUSY:
                        break;

                    case CAS_EXECUTION_FAILURE:
                        throw new SiebelMethodExecutionFailureException(message);

                    // Unknown codes are treated as an execution failure.
                    default:
                        throw new SiebelMethodExecutionFailureException(message);
                }
            }
        }

        /// <summary>
        /// Gets the specified Object's RepositoryName attribute, this method is also accesssible as a ProxyMethod.
        /// </summary>
        /// <returns>An object representing the Repository name.</returns>
        public string GetRepositoryName()
        {
            Log("GetRepositoryName -");
            if (theTestObject is SiebelWrapperObject)
                return ((SiebelWrapperObject)theTestObject).RepositoryName;
            return null;
        }


        /// <summary>
        /// Gets the specified Object's ClassName. This method is also
		/// accesssible as a ProxyMethod.
        /// </summary>
        /// <returns>An object representing object's class. The class name will not be returned if the underlying
        /// siebel object is of unknown class.
        /// </returns>
        public string GetClassName()
        {
            Log("GetClassName -");
            if (theTestObject is SiebelWrapperObject)
                return ((SiebelWrapperObject)theTestObject).ClassName;
            return null;
        }


        /// <summary>
        /// Gets the Siebel HTML Id of the Siebel object represented by this Proxy object (note: this is the Siebel 76 mechanism for the ID)
        /// </summary>
        /// <returns>A string value representing the HTML Id.
        /// </returns>
        public string GetHTMLId()
        {
            Log("GetHTMLId -");
            object t = theTestObject;
            String htmlId = null;
            XmlDocument doc = new XmlDocument();
            // Parses the global object dump; an invalid dump throws here, outside the try block.
            doc.LoadXml(SiebelWrapperObject.ObjectDump);
            Rational.Test.Ft.Sys.TestContext ctx =
                Rational.Test.Ft.Sys.TestContext.GetRunningTestContext();
            TestDomainImplementation hdi = ctx.FindDomainImplementation
                ("Html");
            try
            {
                XmlElement nodes = SiebelWrapperObject.GetNode(doc.DocumentElement, GetClassName(), GetRepositoryName());
                String s = SiebelWrapperObject.GetLastChild(nodes).OuterXml;
                int i = s.IndexOf("s_");
                // Takes the text from the first "s_" up to the last double quote of the last
                // child's XML; any lookup failure returns null.
                htmlId = s.Substring(i, s.LastIndexOf('\"') - i);
                return htmlId;
            }
            catch (System.Exception)
            {
            }
            return htmlId;
        }

        /// <summary>
        /// This is an internal method that looks at the local storage for PELMEVAN to find any associated children events that are 
        /// assoicated with this siebel object, we use this to replay events that were recorded at design time.
        /// </summary>
        /// <returns>MethodSpecification value representing the actual proxy event ie select event on siebel list.
        /// </returns>
        public MethodSpecification GetProxyEvents()
        {
            MethodSpecification retVal = null;
            ArrayList mList = new ArrayList();
            while (true)
            {
                string odsID = null;
                string method = null;
                object args = null;
                ArrayList argList = new ArrayList();
                SiebelInfoProviderHelper.GetSiebelCASInfoProvider().GetLastCASInfo(out odsID, out method, out args);
                if (odsID == null) break;


                SiebelWrapperObject cObject = theTestObject as SiebelWrapperObject;
                // For page tabs the dump is refreshed for each recorded ODS before that ODS is
                // looked up.
                if (cObject.ClassName == "SiebPageTabs")
                    SiebelWrapperObject.SetObjectDump(odsID);


                SiebelObjectProxy oProxy = this;
                try
                {
                    if (odsID != cObject.ODS)
                    {
                        SiebelWrapperObject obj = SiebelWrapperObject.Get(odsID, Rectangle.Empty);
                        oProxy = domain.GetProxy(obj) as SiebelObjectProxy;
                    }
                    if (method != null)
                    {
                        // The call is made through the base type, so it uses the virtual
                        // SuggestEventName and not the public overloads declared in subclasses.
                        method = oProxy.SuggestEventName(method);
                        FillActionArgs(argList, method, args);
                    }
                    else
                        break;

                    // For this method only the first argument is kept when several were recorded.
                    if(method.Equals("ProcessKeyboardAccelerator") && argList.Count > 1)
                    {
                        object data = argList[0];
                        argList.Clear();
                        argList.Add(data);
                    }

                    MethodSpecification mspec = oProxy.GetMethodSpecification(method, argList.ToArray(typeof(object)) as object[], oProxy.GetScriptCommandFlags());
                    if (mspec == null)
                        break;
                    mList.Add(mspec);
                }
                catch (System.Exception ex)
                {
                    // Any failure stops the scan and keeps the specifications built so far.
                    Log("ProcessPostUpEvent::Exception:"+ex.Message);
                    break;
                }
            }
            if (mList.Count > 0)
                retVal = MethodSpecification.Sequence(mList);
            return retVal;
        }
                     
        /// <summary>
        /// Used to fill an ACtion arugment list, this is an internal function used to mirror dynamic invokation of Siebel methods
        /// </summary>
        /// <param name="list">The list that receives the arguments.</param>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="args">Arguments.</param>
        protected virtual void FillActionArgs(ArrayList list, string eventName, object args)
        {
            // Strings and primitives are added as one argument; only object[] arrays are spread;
            // other arrays and other types add nothing.
            if (args != null)
            {
                Log("FillActionArgs - " + args.ToString());
                if (args is string)
                {
                    list.Add(args.ToString());
                    return;
                }
                else if (args is Array)
                {
                    object[] objArray = args as object[];
                    if (objArray != null)
                    {
                        list.AddRange(objArray);
                    }
                    return;
                }
                else if (args.GetType().IsPrimitive)
                {
                    list.Add(args);
                    return;
                }
            }
            else
            {
                Log("FillActionArgs - null");
            }
        }

        protected void Log(string msg)
        {
            if (FtDebug.DEBUG) debug.Verbose(this.GetType().FullName + ":" + msg);
        }
        protected void Log(string format, string msg)
        {
            Log(String.Format(format, msg));
        }
        protected void Log(string format, string msg1, string msg2)
        {
            Log(String.Format(format, msg1, msg2));
        }

        protected bool GetBrowserState()
        {
            return  SiebelInfoProviderHelper.GetSiebelCASInfoProvider().IsDocumentComplete();
        }

        /// <summary>
        /// Property name list that can be passed to GetProperties, if the object supports
        /// this method to allow for a better peformance.
        /// </summary>
        protected virtual object[] GetPropertyNames()
        {
            return null;
        }


        /// <summary>
        /// Supports Siebel applets, a utility routine that walks up the heirarchy until
        /// it finds a Siebel applet and asks it to get active control name.
        /// </summary>
        protected string GetActiveControlName()
        {
            string retVal = null;
            try
            {
                // Stops at the nearest applet ancestor; if none is found topParent ends as null
                // and the result is null.
                ProxyTestObject topParent = this;
                while ((topParent = topParent.GetParent()) != null)
                {
                    if (topParent is SiebAppletProxy)
                        break;
                }

                if (topParent != null)
                    retVal = ((SiebAppletProxy)topParent).GetActiveControlName();
            }
            catch (System.Exception )
            {
            }
            return retVal;
        }
        public virtual bool IsShowing()
        {
            return false;
        }


        public object GetChildAtPoint(Point pt)
        {
            return null;
        }

        public bool IsPointInObject(Point pt)
        {
            // Rect is in screen coordinates, so pt must be a screen point too.
            return ((SiebelWrapperObject)theTestObject).Rect.Contains(pt);
        }

        #region IGraphical
        /* graphical members required by the contract; mouse actions are not supported.*/


        /// <summary>
        /// Multiple clicks and drag; not supported; off by design. 
        /// </summary>
        /// <param name="clickCount">The number of clicks to send.</param>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}..</param>
        /// <param name="objectPt">The localized point in the object's coordinate space that will be dragged</param>
        /// <param name="screenPt">The screen point in Windows screen coordinates to be dragged to.
        /// The screen point will get localized to the object's coordinate space 
        ///	before it is dragged to.</param>
        public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt)
        {
            ThrowUnsupportedMethodException();
        }

        /// <summary>
        /// Move the mouse to the specified point in the target object's coordinate space.
        /// </summary>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}.</param>
        /// <param name="pt">The location (in the object's coordinate space) to move the mouse to.</param>
        public void MouseMove(MouseModifiers modifiers, Point pt)
        {
            ThrowUnsupportedMethodException();
        }
        /// <summary>
        /// Move the mouse to the specified point in the target object's coordinate space.
        /// </summary>
        /// <param name="pt">The location (in the object's coordinate space) to move the mouse to.</param>
        void IGraphical.MouseMove(Point pt)
        {
           ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Begins a series of discrete mouse actions at two points.  First, the left (primary) mouse button 
        /// is pressed down at the first specified location, then the mouse is moved to the second location, and then the
        /// primary mouse button is released.  Locations are in this object's coordinate
        /// space.
        /// </summary>
        /// <param name="clickCount">The number of clicks to send.</param>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}.</param>
        /// <param name="pt1">The object point in the coordinate space of this object
        /// where the primary mouse button is pressed.</param>
        /// <param name="pt2">The object point in the coordinate space of this object
        /// where the primary mouse button is released.</param>
        public void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2)
        {
           ThrowUnsupportedMethodException();
        }

        /// <summary> 
        /// Not supported; off by design. 
        /// </summary>
        /// <param name="clickCount">The number of clicks to send.</param>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}.</param>
        /// <param name="pt">The localized point in the object's coordinate space to click.</param>
        public void NClick(int clickCount, MouseModifiers modifiers, Point pt)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Begins a series of discrete mouse actions at two points.  First, the left (primary) mouse button 
        /// is pressed down at the first specified location, then the mouse is moved to the second location, and then the
        /// primary mouse button is released.  Locations are in this object's coordinate
        /// space.
        /// </summary>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}.</param>
        /// <param name="pt1">The object point in the coordinate space of this object
        /// where the primary mouse button is pressed.</param>
        /// <param name="pt2">The object point in the coordinate space of this object
        /// where the primary mouse button is released.</param>
        public void Drag(MouseModifiers modifiers, Point pt1, Point pt2)
        {
            ThrowUnsupportedMethodException();
        }

        /// <summary>
        /// Begins a series of discrete mouse actions at two points.  First, the left (primary) mouse button 
        /// is pressed down at the first specified location, then the mouse is moved to the second location, and then the
        /// primary mouse button is released.  Locations are in this object's coordinate
        /// space.
        /// </summary>
        /// <param name="pt1">The object point in the coordinate space of this object
        /// where the primary mouse button is pressed.</param>
        /// <param name="pt2">The object point in the coordinate space of this object
        /// where the primary mouse button is released.</param>
        void IGraphical.Drag(Point pt1, Point pt2)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Begins a series of discrete mouse actions at the center of this object.  First, the left mouse
        /// up primary button is pressed down, then the mouse is moved to another random point on
        /// the object, and then the primary mouse button is released.  Releasing the mouse 
        /// button usually results in a <tt>DragEnter</tt> and <tt>DragExit</tt>
        /// action.
        /// The specified click modifiers determine which modifier keys will be pressed before the mouse 
        /// is moved and will continue to be pressed until the end of play back.
        /// </summary>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}.</param>
        void IGraphical.Drag(MouseModifiers modifiers)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Begins a series of discrete mouse actions at the center of this object.  First, the left mouse
        /// up primary button is pressed down, then the mouse is moved to another random point on
        /// the object, and then the primary mouse button is released.  Releasing the mouse 
        /// button usually results in a <tt>DragEnter</tt> and <tt>DragExit</tt>
        /// action.
        /// The specified click modifiers determine which modifier keys will be pressed before the mouse 
        /// is moved and will continue to be pressed until the end of play back.
        /// </summary>
        void IGraphical.Drag()
        {
            ThrowUnsupportedMethodException();
        }

        /// <summary> 
        /// Not supported; off by design.
        /// </summary>
        /// <param name="secondDelay">Number of seconds to wait before moving on to the next step in play back.
        /// This number of seconds may be fractional.</param>
        /// <param name="pt">The point in the object's coordinate space to hover the mouse over.</param>
        public void Hover(double secondDelay, Point pt)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Pauses play back for approximately {@link
        /// Test#DEFAULT_HOVER_TIME_SEC DEFAULT_HOVER_TIME_SEC} seconds.
        /// This gives displayable a chance to react.  For example, exposing a lag image, 
        /// or whatever the displayable does when the mouse stops at a point for a short period of time.  
        /// This application
        /// is restricted to waiting at most {@link
        /// Test#MAX_HOVER_TIME_SEC MAX_HOVER_TIME_SEC} seconds.
        /// </summary>
        /// <param name="pt">The point in the object's coordinate space to hover the mouse over.</param>
        void IGraphical.Hover(Point pt)
        {
			ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Pauses play back for approximately {@link
        /// Test#DEFAULT_HOVER_TIME_SEC DEFAULT_HOVER_TIME_SEC} seconds.
        /// This gives displayable a chance to react.  For example, exposing a lag image, 
        /// or whatever the displayable does when the mouse stops at a point for a short period of time.  
        /// This application
        /// is restricted to waiting at most {@link
        /// Test#MAX_HOVER_TIME_SEC MAX_HOVER_TIME_SEC} seconds.
        /// </summary>
        void IGraphical.Hover()
        {
            ThrowUnsupportedMethodException();
        }

        /// <summary>
        /// Pauses play back for a specified number of seconds, default is {@link
        /// Test#DEFAULT_HOVER_TIME_SEC DEFAULT_HOVER_TIME_SEC} seconds.
        /// This gives displayable a chance to react.  For example, exposing a lag image, 
        /// or whatever the displayable does when the mouse stops at a point for a short period of time.  
        /// This application
        /// is restricted to waiting at least {@link
        /// Test#MIN_HOVER_TIME_SEC MIN_HOVER_TIME_SEC} sec. and at most {@link
        /// Test#MAX_HOVER_TIME_SEC MAX_HOVER_TIME_SEC} seconds.
        /// </summary>
        /// <param name="secondDelay">Number of seconds to wait before moving on to the next step in play back.
        /// This number of seconds may be fractional.</param>
        void IGraphical.Hover(double secondDelay)
        {
            ThrowUnsupportedMethodException();
        }



        /// <summary>
        /// Multiple clicks and drag; not supported; off by design. 
        /// </summary>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}.</param>
        /// <param name="pt">The localized point in the object's coordinate space to click.</param>
        public void Click(MouseModifiers modifiers, Point pt)
        {
            ThrowUnsupportedMethodException();
        }

        /// <summary>
        /// Not supported, off by design
        /// </summary>
        /// <param name="pt">The localized point in the object's coordinate space to click.</param>
        public void Click(Point pt)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Not supported, off by design
        /// </summary>
        /// <param name="modifiers">The modifier keys that are pressed.</param>
        public void Click(MouseModifiers modifiers)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Not supported, off by design
        /// </summary>
        public void Click()
        {
            ThrowUnsupportedMethodException();
        }

        /// <summary> 
        /// <para>
        /// Specifies whether or not this object is enabled. Some states will cause 
        /// this method to return <code>false</code>, even if the object is visible.
        /// Examples include disabled buttons and text fields that
        /// do not accept user input.
        /// </para>
        /// </summary>
        /// <returns>True if the object is enabled; this base implementation returns false.</returns>
        public virtual bool IsEnabled()
        {
            return false;
        }

        /// <summary>
        /// <para>
        ///Determines whether the object is obscured by another object.
        /// For example, if you can see a file by making it visible on the screen,
        /// but it is covered by another file, this method would return false.
        /// Note that this method does not account for objects that are physically
        /// adjacent to each other.  An example of adjacent objects is an adjacent
        /// file, but one that is not covering it.
        /// </para>
        /// </summary>
        /// <returns>boolean, true means file is in full view
        /// false means it is covered.
        /// </returns>
        public virtual bool IsOpaque()
        {
            return false;
        }

        /// <summary>
        /// Begins a series of discrete mouse actions.  For this drag type, the left (primary) mouse button 
        /// is pressed down in the center of this object, then the mouse is moved to another random point on
        /// the object, and then the primary mouse button is released.
        /// The specified click modifiers determine which modifier keys will be pressed before the mouse 
        /// is moved and will continue to be pressed until the end of play back.
        /// The mouse will be moved to the {@link #getScreenPoint(Point) screen point} 
        /// of the specified object point and then to the secondary point.
        /// </summary>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}.</param>
        /// <param name="objectPt">The location in the object's coordinate space where the primary button
        /// will be pressed.</param>
        /// <param name="screenPt">The screen point in Windows screen coordinates to be dragged to.</param>
        public void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt)
        {
			ThrowUnsupportedMethodException();
		}

        /// <summary>
        /// Begins a series of discrete mouse actions.  For this drag type, the left (primary) mouse button 
        /// is pressed down in the center of this object, then the mouse is moved to another random point on
        /// the object, and then the primary mouse button is released.
        /// The mouse will be moved to the {@link #getScreenPoint(Point) screen point} 
        /// of the specified object point and then to the secondary point.
        /// </summary>
        /// <param name="objectPt">The location in the object's coordinate space where the primary button
        /// will be pressed.</param>
        /// <param name="screenPt">The screen point in Windows screen coordinates to be dragged to.</param>
        void IGraphical.DragToScreenPoint(Point objectPt, Point screenPt)
        {
			ThrowUnsupportedMethodException();
		}

        /// <summary>
        /// Begins a series of discrete mouse actions.  For this drag type, the left (primary) mouse button 
        /// is pressed down in the center of this object, then the mouse is moved to the specified screen point, 
        /// and then the primary mouse button is released.
        /// </summary>
        /// <param name="screenPt">The location in Windows screen coordinates where the mouse is dragged to.</param>
        void IGraphical.DragToScreenPoint(Point screenPt)
        {
            ThrowUnsupportedMethodException();
        }

        /// <summary>
        /// <para>
        /// Get the  <code>Point</code> on the <code>Owned Object</code> representing the 
        /// screen location of the <code>Point</code> in 
        /// this <code>Object's</code> coordinate space.
        /// </para> 
        /// </summary>
        /// <param name="pt">The location in this object's coordinate space to localize.</param>
        /// <returns>A  <code>Point</code> on the <code>Owned Object</code> representing
        /// the screen location.
        /// </returns>
        public Point GetScreenPoint(Point pt)
        {
            Rectangle r = GetScreenRectangle();
            //offset point from object
            pt.Offset(r.Left, r.Top);
            return pt;
        }

        /// <summary>
        /// Get the screen point in this <code>Object's</code> coordinate space that's in the center of 
        /// this <code>Object</code>.
        /// </summary>
        /// <returns>The <code>Point</code> representing the screen location of this <code>Object's</code>
        /// in this <code>Object's</code> coordinate space. 
        /// </returns>
        Point  IGraphical.GetScreenPoint()
        {
            Rectangle r = GetScreenRectangle();
            // Integer division rounds down; a 5×3 rectangle at 10,20 gives 12,21.
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }


        /// <summary>
        /// Gets the screen rectangle representing the current screen space of this
        /// object; no clipping is applied, the unclipped screen rectangle is returned.
        /// </summary>
        /// <returns>
        /// The screen rectangle.
        /// </returns>
        public Rectangle GetClippedScreenRectangle()
        {
           return GetScreenRectangle();
        }

        /// <summary>
        /// <para>
        /// Get the rectangle of this <code>Object</code>that's within the bounds of the screen.</para>
        ///  This is essentially the rectangle on the screen that this object resides in right now.
        /// </summary>
        /// <returns>
        /// The <code>Rectangle</code> representing this <code>Object's</code> screen location (in Windows desktop coordinates).
        /// </returns>
        public Rectangle GetScreenRectangle()
        {
            return ((SiebelWrapperObject)theTestObject).Rect;
        }



        /// <summary>
        /// Not supported; off by design. 
        /// </summary>
        /// <param name="modifiers">The modifier keys that are pressed.  
        /// This parameter should be 0 or a combination of values from
        /// {@link Rational.Test.Ft.Script.MouseModifiers MouseModifiers}.</param>
        /// <param name="pt">The localized point in the object's coordinate space to click.</param>
        public void DoubleClick(MouseModifiers modifiers, Point pt)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Not supported, off by design
        /// </summary>
        /// <param name="pt">The localized point in the object's coordinate space to click.</param>
        public void DoubleClick(Point pt)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Not supported, off by design
        /// </summary>
        /// <param name="modifiers">The modifier keys that are pressed.</param>
        public void DoubleClick(MouseModifiers modifiers)
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary>
        /// Not supported, off by design
        /// </summary>
        public void DoubleClick()
        {
            ThrowUnsupportedMethodException();
        }


        /// <summary> 
        /// Is this object the one that has focus ?
        /// This method assumes that the window containing this object also has focus.  This
        /// is not a check for the Siebel object whether it has "Siebel focus" or not.
        /// </summary>
        /// <returns>True if this object has focus, false otherwise.
        /// </returns>
        public virtual bool HasFocus()
        {
            return false;
        }


        /// <summary>
        /// <para>This routines fixes up our hardcoded idea of what some method names are today!.  For
        /// example "Select"(list), "Chk ..." (checkbox) and so on.</para>
        /// </summary>
        protected virtual string SuggestEventName(string eventName)
        {
            return eventName;
        }

        /// <summary>
        /// <para>You can intercept the Siebel CAS invokation and look at attributes, submit
        /// messages to other CAS control objects without affecting future play back
        /// , as our proxy side methods will include your side effects.</para>
        /// 
        /// Useful for knowing context/Siebel enviornmental variables when you decide to process an event..
        /// </summary>
        protected virtual int PreProcessAction(ref string casODS, ref string eventName, ref object pargs, ref Point point)
        {
            return -1;
        }
        protected virtual MethodSpecification GetMethodSpecification(string method, object[] args, ScriptCommandFlags flags)
        {
            return MethodSpecification.ProxyMethod(this, method, args, flags);
        }
        protected virtual string[,] GetDataMethods()
        {
            return SiebelObjectProxy.m_defaultDataMethods;
        }


        /// <summary>
        /// <para>This is an internal utility routine that is used for apps that do not properly
        /// block or know their state synchronization which would lead to indeterminism. this
        /// is designed to look at the set of events that are about to be submitted, and
        /// look ahead to see if this event is one of the last recorded events for this object and
        /// just ignore the event if it was already recorded.</para>
        /// </summary>
        protected bool IsClickMethodSpecAlreadyInList(ArrayList methodList, Point newPt)
        {
            try
            {
                foreach (MethodSpecification spec in methodList)
                {
                    // Returns the result of the first click point it finds, so a list whose first
                    // point differs gives false even if a later one matches.
                    if (spec.GetSpecificationType() == 1)
                    {
                        object[] specArgs = spec.GetArgs();
                        if (specArgs != null && specArgs.Length != 0)
                        {
                            // Each argument is cast to MethodSpecification; any other type throws
                            // and is caught, giving false.
                            foreach (MethodSpecification subSpec in specArgs)
                            {
                                object[] subArgs = subSpec.GetArgs();
                                if (subArgs != null && subArgs.Length != 0 && subArgs[0] is Point)
                                {
                                    Point p = (Point)subArgs[0];
                                    return p.Equals(newPt);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                debug.Warning("RequiresDefaultClickMethodSpec:Exception:{0}", ex.Message);
            }
            return false;
        }
        #endregion IGraphical

	}
}
