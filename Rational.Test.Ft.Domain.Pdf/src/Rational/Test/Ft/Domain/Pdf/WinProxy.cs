/*
 * Wraps an IWinControl as a ProxyTestObject for the PDF test domain, answering hierarchy,
 * recognition-property and test-data queries by reading the wrapped control and asking the domain
 * for proxies of related windows. Parent, child and owner lookups compare the ids that
 * Win32Layer.GetWindowThreadProcessId reports for the two windows. When both are non-zero and
 * differ, a cross-domain proxy is requested; otherwise a regular proxy on this proxy's channel is
 * used. Recognition properties come from RecognitionAttributesManager by class name, with
 * fallbacks for top-level, Win32 and accessibility objects, and are overlaid by properties added
 * through AddRecognitionProperty, which is where a mappable parent stores each child's class
 * index. GetVisualTopParent runs its walk on the proxy's own channel, sending a ChannelRunnable
 * when another channel is current.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Drawing;



using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Object.Library;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.Pdf
{
    public class WinProxy : ProxyTestObject
    {
        /// <summary>
        /// One debug logger shared by every WinProxy instance.
        /// </summary>
        protected static FtDebug debug = new FtDebug("WinProxy");
        /// <summary>
        /// Key of the only test-data type this proxy offers; GetTestData switches on it, so it has
        /// to stay a compile-time constant.
        /// </summary>
        protected const string TESTDATA_TEXT = "text";
        protected PdfTestDomainImplementation domain;
        protected IChannel channel;
        /// <summary>
        /// Hides the base test object behind an IWinControl-typed view; the cast holds because the
        /// constructor only accepts an IWinControl.
        /// </summary>
        protected new IWinControl theTestObject { get { return (IWinControl)base.theTestObject; } }
        /// <summary>
        /// Created lazily by the first AddRecognitionProperty call, so null means nothing was
        /// added. GetProperty looks here before asking the control.
        /// </summary>
        protected Hashtable addedRecProps = null;
        /// <summary>
        /// Weights keyed by the same property names as addedRecProps and created together with it.
        /// </summary>
        protected Hashtable addedRecPropsWeight = null;
        /// <summary>
        /// Localized description paired with TESTDATA_TEXT in GetTestDataTypes.
        /// </summary>
        protected string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("pdfsupport.winproxy.text");
        /// <summary>
        /// Recomputed on every GetOwner call; when it ends up true, GetOwner returns no proxy.
        /// </summary>
        private bool bOwnerBlocked = false;
        /// <summary>
        /// Cache for GetUniqueId, filled on first call and never cleared, so later changes in the
        /// parent chain are not reflected.
        /// </summary>
        private string uniqueId = null;

        /// <summary>
        /// The channel may be null, in which case GetChannel falls back to the base class channel.
        /// </summary>
        public WinProxy(PdfTestDomainImplementation theDomain, IChannel theChannel, IWinControl theTestObject) : base(theTestObject)
        {
            domain = theDomain;
            channel = theChannel;
            debug.Verbose("Created Proxy for " + theTestObject.ToString() + " " + theTestObject.ClassName);
        }

        /// <summary>
        /// Prefers the channel given at construction or through SetChannel, and uses the base class
        /// channel only when none was set.
        /// </summary>
        public override IChannel GetChannel()
        {
            if (channel != null)
                return channel;
            else
                return base.GetChannel();
        }

        /// <summary>
        /// Fallback class names used by GetPropertiesandWeightsFromManager when no recognition
        /// attributes exist for the control's own class name.
        /// </summary>
        private const string TOPLEVELCLASSNAME = "PdfTopLevelWindow";
        private const string WIN32OBJECTCLASSNAME = "WIN32OBJECT";
        private const string ACCESSIBILITYOBJECTCLASSNAME = "ACCESSIBILITYOBJECT";

        public override string GetTestObjectClassName()
        {
            return "TestObject";
        }

        public override TestDomainImplementation GetTestDomain()
        {
            return domain;
        }

        //Returns a user visible component name.
        public override string GetDescriptiveName()
        {
            // Builds the visible name from the control's usable name, passing 128 as the limit
            // argument to the shared identifier helper.
            return ProxyUtilities.GetIdentifier(theTestObject.GetUsableName(), 128);
        }

        public override string GetRole()
        {
            return "Win";
        }

        /// <summary>
        /// Concatenates the control's UniqueId with the parent's unique id, which recurses up the
        /// chain. For example, control id "B" under a parentless parent "A" gives "BA".
        /// </summary>
        public override string GetUniqueId()
        {
            if (uniqueId == null)
            {
                uniqueId = theTestObject.UniqueId;
                ProxyTestObject parent = GetParent();
                if (parent != null)
                {
                    uniqueId += parent.GetUniqueId();
                }
            }
            return uniqueId;
        }


        /// <summary>
        /// Returning false means plain WinProxy objects are never mapped themselves;
        /// GetMappableParent and GetMappableChildren step through them to the nearest mappable
        /// relatives.
        /// </summary>
        public override bool ShouldBeMapped()
        {
            return false;
        }

        /// <summary>
        /// Only resolves a parent when the window has no owner; owned windows report a null parent,
        /// so their hierarchy goes through GetOwner instead.
        /// </summary>
        public override ProxyTestObject GetParent()
        {
            ProxyTestObject p = null;
            if (GetOwner() == null)
            {
                IWinControl theParent = theTestObject.Parent;
                if (theParent != null)
                {
                    IWinControl myWindow = theTestObject;
                    int parentThreadId = 0;
                    int myThreadId = 0;

                    Win32Layer.GetWindowThreadProcessId(theParent.HWND, out parentThreadId);
                    Win32Layer.GetWindowThreadProcessId(myWindow.HWND, out myThreadId);

                    // A zero id on either side counts as the same, so the regular domain proxy on
                    // this channel is used in that case.
                    if (myThreadId != 0 && parentThreadId != 0 && myThreadId != parentThreadId)
                    {
                        return domain.GetCrossDomainProxy(theParent.HWND, true);
                    }
                    else
                    {
                        p = domain.GetProxy(theParent, channel);
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// Climbs through GetParent, recursing on any parent whose ShouldBeMapped is false, until a
        /// mappable ancestor is found or the chain ends in null.
        /// </summary>
        public override ProxyTestObject GetMappableParent()
        {
            debug.Debug("Retrieving Mappable Parent for \"{0}\"", this.ToString());

            ProxyTestObject p = GetParent();

            if (p != null && !p.ShouldBeMapped())
                p = p.GetMappableParent();

            debug.Debug("Retrieved Mappable Parent \"{0}\" for child \"{1}\"",
            (p != null ? p.ToString() : "null"), this.ToString());
            return p;
        }

        /// <summary>
        /// Determines whether this proxy is a child of parent.
        /// returns true if the appropriate windows are not available to determine
        /// the relationship. Verifies only the immediate parent.
        /// </summary>
        /// <param name="proxy"></param>
        /// <returns></returns>
        protected bool IsMappableChild(ProxyTestObject proxy)
        {
            // Checks the argument's relation to its own parent, not to this proxy. A null proxy
            // gives false. Top-level proxies and proxies without a parent are accepted outright,
            // and otherwise the parent's mappable children are searched linearly with Equals.
            if (proxy != null)
            {
                if (proxy is TopLevelWindowProxy)
                {
                    return true;
                }
                ProxyTestObject parent = proxy.GetParent();
                if (parent == null)
                {
                    return true;
                }
                ProxyTestObject[] parentsKids = parent.GetMappableChildren();
                if (parentsKids != null)
                {
                    for (int parentsChildren = 0; parentsChildren < parentsKids.Length; parentsChildren++)
                    {
                        if (proxy.Equals(parentsKids[parentsChildren]))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Climbs the raw control's Parent links to the outermost ancestor and wraps only that one.
        /// Unlike GetParent, it ignores owners and thread ids, and it returns this proxy when the
        /// control has no parent at all.
        /// </summary>
        public override ProxyTestObject GetTopParent()
        {
            ProxyTestObject p = null;
            IWinControl curComponent = theTestObject;
            IWinControl topParent = null;
            while ((curComponent = curComponent.Parent) != null)
            {
                topParent = curComponent;
            }
            if (topParent != null)
            {
                p = domain.GetProxy(topParent, channel);
            }
            else
            {
                p = this;
            }
            return p;
        }

        /// <summary>
        /// Yields the top parent only when it is mappable, and null otherwise.
        /// </summary>
        public override ProxyTestObject GetTopMappableParent()
        {
            ProxyTestObject proxy = GetTopParent();
            if (!proxy.ShouldBeMapped())
            {
                proxy = null;
            }
            return proxy;
        }

        /// <summary>
        /// True only for a visible accessibility object with role ".Grouping" that has exactly five
        /// or six accessible children, all named "AVUICommandWidget". Any exception, such as a
        /// child that is not an AccessibilityObject, ends the check, and the method returns
        /// whatever the flag held at that point.
        /// </summary>
        private bool IsInterestedUIwidget()
        {
            bool IsUIWidget = false;
            string role = theTestObject.AccessibleRole;
            try
            {
                if ((String.Compare(role, ".Grouping") == 0) && (theTestObject is AccessibilityObject))
                {
                    if (((AccessibilityObject)theTestObject).Visible)
                    {
                        IWinControl[] obs = theTestObject.AccessibleChildren;

                        // For example, six children with that name give true, while five matching
                        // names plus one other give false because the loop resets the flag and
                        // breaks.
                        if ((obs.Length == 5) || (obs.Length == 6))
                        {
                            for (int i = 0; i < obs.Length; i++)
                            {
                                String name = ((AccessibilityObject)obs[i]).Name;
                                if (!(String.Compare(name, "AVUICommandWidget") == 0))
                                {
                                    IsUIWidget = false;
                                    break;
                                }
                                IsUIWidget = true;
                            }
                        }
                    }
                }
            }
            catch (Exception){}
            return IsUIWidget;
        }

        public override ProxyTestObject[] GetChildren()
        {
            ProxyTestObject[] tmpChildren = null;
            // Read before the grouping check, which reads the same children again on its own.
            IWinControl[] obs = theTestObject.AccessibleChildren;

            // A qualifying group exposes only its first child, so a six-child group yields a
            // one-element result.
            if (IsInterestedUIwidget())
            {
                IWinControl tmpObject = obs[0];
                obs = null;
                obs = new IWinControl[1];
                obs[0] = tmpObject;
            }
            // Null or empty child lists leave the result null rather than an empty array.
            if (obs != null)
            {
                if (obs.Length > 0)
                {
                    tmpChildren = new ProxyTestObject[obs.Length];

                    int ownerWindowThreadId = 0;
                    int childThreadId = 0;

                    // The owner's id is read once and compared against every child.
                    Win32Layer.GetWindowThreadProcessId(theTestObject.HWND, out ownerWindowThreadId);

                    for (int i = 0; i < obs.Length; i++)
                    {
                        // Reset for each child so that a windowless child, whose HWND is zero,
                        // keeps id 0 and takes the regular-proxy branch.
                        childThreadId = 0;
                        if (obs[i].HWND != IntPtr.Zero)
                        {
                            Win32Layer.GetWindowThreadProcessId(obs[i].HWND, out childThreadId);
                        }

                        if (childThreadId != 0 && ownerWindowThreadId != 0 && childThreadId != ownerWindowThreadId)
                        {
                            // Child on other thread, return an CrossDomainProxy for it
                            tmpChildren[i] = domain.GetCrossDomainProxy(obs[i].HWND, true);
                        }
                        else
                        {
                            // Retrieve proxy using proper channel
                            tmpChildren[i] = domain.GetProxy(obs[i], channel);
                        }
                    }
                }
            }
            return tmpChildren;
        }

        /// <summary>
        /// Flattens the tree: mappable children are kept, and each unmappable child is replaced by
        /// its own mappable children, recursively. For example, children [A mappable, B unmappable
        /// with mappable C and D] give [A, C, D].
        /// </summary>
        public override ProxyTestObject[] GetMappableChildren()
        {
            debug.Debug("Retrieving Mappable Children");

            ProxyTestObject[] children = GetChildren();

            ArrayList tmpChildren = new ArrayList();

            for (int i = 0; children != null && i < children.Length; i++)
            {
                if (children[i].ShouldBeMapped())
                {
                    tmpChildren.Add(children[i]);
                }
                else
                {
                    ProxyTestObject[] kids = children[i].GetMappableChildren();
                    for (int k = 0; kids != null && k < kids.Length; k++)
                    {
                        tmpChildren.Add(kids[k]);
                    }
                }
            }

            // Null instead of an empty array when nothing mappable was found, which the code below
            // and callers check for.
            ProxyTestObject[] mappableChildren = tmpChildren.Count > 0 ? new ProxyTestObject[tmpChildren.Count] : null;

            for (int i = 0; i < tmpChildren.Count; i++)
                mappableChildren[i] = (ProxyTestObject)tmpChildren[i];

            // calculate the class indices
            if (mappableChildren != null && ShouldBeMapped())
            {
                debug.Debug("Calculating the class indices");

                Hashtable classIndexes = new Hashtable();
                for (int myChildren = 0; myChildren < mappableChildren.Length; myChildren++)
                {
                    if (!(mappableChildren[myChildren] is DescribedObjectReference))
                    {
                        string className = mappableChildren[myChildren].GetObjectClassName();
                        if (classIndexes.Contains(className))
                        {
                            // Stores a fresh RecognitionIndex one higher than the previous one for
                            // this class, so earlier children keep their own index objects.
                            classIndexes[className] = new RecognitionIndex(((RecognitionIndex)classIndexes[className]).GetRecognitionIndex() + 1);
                            if (mappableChildren[myChildren].GetObject() is IWinControl)
                            {
                                debug.Debug("Object \"{0}:{1} {2}\" has class index of {3}",
                                    mappableChildren[myChildren].ToString(),
                                    ((IWinControl)(mappableChildren[myChildren].GetObject())).ToString(),
                                    ((IWinControl)(mappableChildren[myChildren].GetObject())).ClassName,
                                    classIndexes[className].ToString());
                            }
                        }
                        else
                        {
                            classIndexes[className] = new RecognitionIndex(0);
                            if (mappableChildren[myChildren].GetObject() is IWinControl)
                            {
                                debug.Debug("Object \"{0}:{1} {2}\" has class index of {3}",
                                    mappableChildren[myChildren].ToString(),
                                    ((IWinControl)(mappableChildren[myChildren].GetObject())).ToString(),
                                    ((IWinControl)(mappableChildren[myChildren].GetObject())).ClassName,
                                    classIndexes[className].ToString());
                            }
                        }
                        // Stored on the child with weight 50; the child's GetProperty reads the
                        // class index back from here. Each enumeration overwrites the value, so
                        // the index is recomputed on every call.
                        mappableChildren[myChildren].AddRecognitionProperty(PropertyNames.PROPERTY_CLASSINDEX, classIndexes[className], 50);
                    }
                }
            }

            debug.Debug("Retrieved {0} mappable children",
                (mappableChildren != null ? mappableChildren.Length : 0));

            return mappableChildren;
        }

        /// <summary>
        /// Returns null when there is no owner, or when the owner is judged unreachable by the
        /// checks below.
        /// </summary>
        public override ProxyTestObject GetOwner()
        {
            debug.Debug("Retrieving owner");

            IWinControl ownerWindow = theTestObject.Owner;

            ProxyTestObject p = null;

            if (ownerWindow != null)
            {
                debug.Debug("Owner window not null");

                IntPtr myHwnd = theTestObject.HWND;
                debug.Debug("My Hwnd = " + myHwnd);

                int ownerTid = 0, myTid = 0;

                int result = Win32Layer.GetWindowThreadProcessId(ownerWindow.HWND, out ownerTid);
                int myResult = Win32Layer.GetWindowThreadProcessId(theTestObject.HWND, out myTid);

                // Reset on every call, so a previous result never carries over.
                bOwnerBlocked = false;
                // An owner whose id differs from this window's starts out as blocked.
                if (ownerTid != 0 && myTid != 0 && ownerTid != myTid)
                {
                    bOwnerBlocked = true;
                }

                // if TLW hwnd == HTML frame hwnd
                // try calling SendMessageTimeout with SMTO_BLOCK
                // if succesful, get proxy for HTML frame and return it
                // if not succesful, set the bOwnerBlocked flag to true

                String ownerClassName = Win32Layer.GetClassName(ownerWindow.HWND);
                // Looks at the window after this one in Z order; if that window has the
                // dialog-frame class compared below but is not the owner, the owner is treated as
                // blocked.
                IntPtr tmpHwnd = Win32Layer.GetWindow(myHwnd, GetWindowOption.GW_HWNDNEXT);
                String secClassName = Win32Layer.GetClassName(tmpHwnd);

                if (secClassName.Equals("Internet Explorer_TridentDlgFrame"))
                {
                    if (!(tmpHwnd == ownerWindow.HWND))
                    {
                        bOwnerBlocked = true;
                    }
                }

                // When the owner itself has that dialog-frame class, this branch replaces the
                // earlier decision. It compares the return values of the two id calls rather than
                // their out values, and when they differ, a successful ThreadChannel.Ping on the
                // owner clears the blocked flag.
                if (ownerClassName.Equals("Internet Explorer_TridentDlgFrame"))
                {
                    debug.Debug("bOwnerBlocked flag is FALSE and myHwnd belongs to HTML");
                    debug.Debug("My tid = " + myResult);
                    debug.Debug("My OwnerTid = " + result);
                    if (!(myResult == result))
                    {
                        debug.Debug("My tid !=  My OwnerTid");
                        if (!ThreadChannel.Ping(ownerWindow.HWND))
                        {
                            debug.Debug("My Owner is Blocked, can't get channel on owner!");
                            bOwnerBlocked = true;
                            debug.Debug("setting bOwnerBlocked flag to = true");
                        }
                        else
                            bOwnerBlocked = false;
                    }
                    else
                        bOwnerBlocked = false;
                }

                // Tries a cross-domain proxy first and falls back to a regular proxy over the
                // channel the domain finds usable for the owner's window.
                if (!bOwnerBlocked)
                {
                    debug.Debug("getting crossdomainproxy");
                    p = domain.GetCrossDomainProxy(ownerWindow.HWND, false);

                    if (p == null)
                    {
                        p = domain.GetProxy(ownerWindow, domain.GetUsableChannel(ownerWindow.HWND));
                    }
                }
            }

            debug.Debug("Retrieved Owner: {0}", (p != null ? p.ToString() : "none"));
            return p;
        }

        //Get array of owned objects (top-level windows)
        public override ProxyTestObject[] GetOwnedObjects()
        {
            // Scans every top-level window and keeps those whose GW_OWNER window is this control's
            // HWND.
            debug.Debug("Retrieving Owned Objects");

            IntPtr[] allTLWs = (IntPtr[])Win32Layer.GetTopLevelWindows().ToArray(typeof(IntPtr));
            ArrayList allTLWsList = new ArrayList();

            IntPtr hwndTarget = theTestObject.HWND;

            for (int k = 0; k < allTLWs.Length; k++)
            {
                IntPtr hwndOwner = Win32Layer.GetWindow(allTLWs[k], GetWindowOption.GW_OWNER);

                if (hwndTarget.Equals(hwndOwner))
                {
                    allTLWsList.Add(allTLWs[k]);
                }
            }

            ProxyTestObject[] result = null;

            if (allTLWsList.Count > 0)
            {
                ArrayList tmpchildren = new ArrayList(10);
                IEnumerator enumeration = allTLWsList.GetEnumerator();
                int curIndex = 0;
                while (enumeration.MoveNext())
                {
                    // Both a cross-domain proxy and a regular proxy are requested for each owned
                    // window, and every non-null one is added, so one window can contribute two
                    // entries.
                    ProxyTestObject proxy = domain.GetCrossDomainProxy((IntPtr)enumeration.Current, false);
                    if (proxy != null)
                    {
                        tmpchildren.Add(proxy);
                    }
                    proxy = domain.GetProxy(((IntPtr)enumeration.Current), domain.GetUsableChannel((IntPtr)enumeration.Current));
                    if (proxy != null)
                    {
                        tmpchildren.Add(proxy);
                    }
                    curIndex++;
                }

                // Stays null when nothing is owned, but becomes an empty array if windows are
                // owned and every proxy lookup returned null.
                result = (ProxyTestObject[])tmpchildren.ToArray(typeof(ProxyTestObject));
            }

            debug.Debug("Retrieved {0} owned objects for owner {1}",
            result != null ? result.Length : 0, this.ToString());

            return result;
        }

        public override void ProcessMouseEvent(IMouseActionInfo action)
        {
        }

        //[rtx 1.3] New to support Actions
        public override MethodSpecification GetMethodSpecForPoint(Point pt)
        {
            return null;
        }

        /// <summary>
        /// Looks up the attribute table for the control's class name in this domain. The table maps
        /// property names to weight strings, as GetRecognitionPropertyWeight parses its values as
        /// integers. If there is none, one fallback class is chosen by proxy kind, and an exception
        /// is thrown when that lookup also fails.
        /// </summary>
        private Hashtable GetPropertiesandWeightsFromManager()
        {
            String domainName = ((TestDomain)domain).GetName();
            Hashtable recProps = RecognitionAttributesManager.GetRecognitionAttributes(GetObjectClassName(), domainName);
            if (recProps == null)
            {
                IWinControl testobject = theTestObject;
                // Tested before the Win32Object case, so a top-level proxy wrapping a Win32Object
                // still gets the top-level attributes.
                if (this is TopLevelWindowProxy)
                {
                    recProps = RecognitionAttributesManager.GetRecognitionAttributes(TOPLEVELCLASSNAME, domainName);
                }
                else if (this.GetObject() is Win32Object)
                {
                    recProps = RecognitionAttributesManager.GetRecognitionAttributes(WIN32OBJECTCLASSNAME, domainName);
                }
                else
                {
                    recProps = RecognitionAttributesManager.GetRecognitionAttributes(ACCESSIBILITYOBJECTCLASSNAME, domainName);
                }
                if (recProps == null)
                {
                    throw new RecognitionAttributesManagerException("Recognition Attributes of class " + GetObjectClassName()
                        + " are not found");
                }
            }
            return recProps;
        }

        //Get the recognition properties needed for finding/storing object
        public override Hashtable GetRecognitionProperties()
        {
            // Each key from the attribute table is read through GetProperty, so added properties
            // such as the class index take precedence over the control's values. A property that
            // throws is logged and left out.
            Hashtable properties = GetPropertiesandWeightsFromManager();
            HashtableEx recProps = new HashtableEx();
            IEnumerator keys = properties.Keys.GetEnumerator();
            // The class property is always included, even when the attribute table does not list
            // it.
            recProps[PropertyNames.PROPERTY_CLASS] = GetProperty(PropertyNames.PROPERTY_CLASS);
            while (keys.MoveNext())
            {
                string key = (string)keys.Current;
                try
                {
                    recProps.Put(key, GetProperty(key));
                }
                catch (Exception e)
                {
                    debug.Debug(e.StackTrace);
                }
            }
            return recProps;
        }


        //Gets recognition property weight for the passed in object for a perticular property.
        //The class property always weighs 100. If in Recognotion Attributes file there is no entry
        //for this property of the type of this testObject, an exception is thrown.
        public override int GetRecognitionPropertyWeight(string propertyName)
        {
            // The ".class" literal short-circuits to a fixed weight of 100 without consulting the
            // manager.
            if (propertyName.Equals(".class"))
            {
                return 100;
            }

            Hashtable recProps = GetPropertiesandWeightsFromManager();
            // Weights are stored as strings, so "90" parses to 90. A missing or blank entry
            // reaches the exception below, while non-numeric text makes int.Parse throw instead.
            string propertyWeight = (string)recProps[propertyName];
            if (propertyWeight != null && propertyWeight.Trim().Length > 0)
            {
                return int.Parse(propertyWeight);
            }

            throw new RecognitionAttributesManagerException("Unable to find the recognition properties for class" + GetObjectClassName()
                + propertyName + " properties weight");
        }

        //Add a recognition property & its value associated to this object.  This is added
        //In addition to the recognition properties retrieved from GetRecognitionProperties.
        public override void AddRecognitionProperty(string property, object val, int weight)
        {
            // A repeated call with the same property name replaces both the value and the weight.
            if (addedRecProps == null)
            {
                addedRecProps = new Hashtable(10);
                addedRecPropsWeight = new Hashtable(10);
            }
            addedRecProps[property] = val;
            addedRecPropsWeight[property] = weight;
        }

        //[rtx 1.4] - New to support reference counting of added recognition props.
        //            Return true if the object has any additional recognition properties
        public override bool HasAddedRecognitionProperties()
        {
            // False both before the first AddRecognitionProperty call and after any call that
            // leaves the table empty.
            return (addedRecProps != null && addedRecProps.Count > 0);
        }

        //Get the supported properties in a Hashtablecollection
        public override Hashtable GetProperties()
        {
            //The performance of this API should be better as we do not eliminate
            //the duplicates here
            string[] supportedProperties = theTestObject.GetSupportedProperties();
            // A null list of supported properties yields an empty table.
            int supportedPropsLength = supportedProperties == null ? 0 : supportedProperties.Length;
            Hashtable properties = new HashtableEx(supportedPropsLength);
            for (int propsindex = 0; propsindex < supportedPropsLength; propsindex++)
            {
                if (supportedProperties[propsindex].Equals(PropertyNames.PROPERTY_TEXT))
                {
                    // The text property is filled from GetVisibleText, so it can come from the
                    // value or the name when the raw text is empty.
                    properties.Add(PropertyNames.PROPERTY_TEXT, GetVisibleText());
                    continue;
                }
                properties.Add(supportedProperties[propsindex], theTestObject.GetProperty(supportedProperties[propsindex]));

            }
            return properties;
        }

        /// <summary>
        /// This function provides the text that is displayed on the screen for the control.
        /// This distinction should be made because several controls contain text that may be partially
        /// displayed or not even displayed at all.
        /// </summary>
        /// <returns></returns>
        public virtual string GetVisibleText()
        {
            // Falls back from text to value to Name, taking the first non-empty one. For example,
            // text "", value null and Name "OK" give "OK". If all three are empty, the original
            // text is returned, which may be null or "".
            IWinControl theControl = theTestObject;
            string text = (string)theControl.GetProperty(PropertyNames.PROPERTY_TEXT);
            string origText = text;
            if (text == null || text == "")
            {
                text = (string)theControl.GetProperty(PropertyNames.PROPERTY_VALUE);
            }
            if (text == null || text == "")
            {
                text = theControl.Name;
            }
            if (text == null || text == "")
            {
                return origText;
            }
            return text;
        }

        public override Hashtable GetStandardProperties()
        {
            return GetProperties();
        }

        public override object GetProperty(string propertyName)
        {
            debug.Debug("Asking for property \"{0}\"", propertyName);
            object value = null;

            // Added properties win over everything else, including text and class index.
            if (addedRecProps != null && addedRecProps.Contains(propertyName))
            {
                value = addedRecProps[propertyName];
            }
            else if (propertyName.Equals(PropertyNames.PROPERTY_TEXT))
            {
                // Unlike GetProperties, an empty or null text here gives null, with no fallback to
                // GetVisibleText.
                string temptext = (string)theTestObject.GetProperty(propertyName);
                if (temptext != null && temptext.Length > 0)
                {
                    return temptext;
                }
            }

            else if (propertyName.Equals(PropertyNames.PROPERTY_CLASSINDEX))
            {
                // A class index only exists once the mappable parent has enumerated its children,
                // so that enumeration is triggered here. The result is null when there is no
                // mappable parent or no index was assigned.
                ProxyTestObject parent = GetMappableParent();

                if (parent != null)
                {
                    //this will cause class index property to be retrieved if it hasn't already
                    parent.GetMappableChildren();
                    if (addedRecProps != null && addedRecProps.Contains(propertyName))
                    {
                        return addedRecProps[propertyName];
                    }
                }
            }

            else
            {
                value = theTestObject.GetProperty(propertyName);
            }

            return value;
        }

        public override void SetProperty(String propertyName, object propertyValue)
        {
            // Goes straight to the control; values in addedRecProps are not touched, so
            // GetProperty keeps returning an added value with the same name.
            theTestObject.SetProperty(propertyName, propertyValue);
        }

        public override Hashtable GetNonValueProperties()
        {

            return null;
        }

        public override object GetIndexer(String name, object[] indexes)
        {
            // Indexers are not supported on these controls; each indexer call throws with the
            // control's class name.
            throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexer");
        }

        public override IndexerInfo[] GetIndexers()
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "GetIndexers");
        }

        public override void SetIndexer(String name, object[] indexes, object val)
        {
            throw new UnsupportedMethodException(GetObjectClassName(), "SetIndexer");
        }

        public override Rational.Test.Ft.Value.MethodInfo[] GetMethods()
        {
            return null;
        }

        //Get the test data types available.  Returns list of strings that are the data
        //type names available for this test object.
        public override Hashtable GetTestDataTypes()
        {
            // Graphic elements offer no test data; every other role offers only the text type.
            if (theTestObject.AccessibleRole == (".Graphic"))
            {
                return null;
            }
            else
            {
                Hashtable testDataNames = new HashtableEx();


                testDataNames.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);

                return testDataNames;
            }
        }

        //GetTestData: Get the Test Data for this control.
        //             testDataType:   Type of testdata to get (only "text" is supported)
        public override ITestData GetTestData(string testDataType)
        {
            // Any type other than TESTDATA_TEXT gives null.
            ITestData testdataret = null;
            string role = theTestObject.AccessibleRole;
            switch (testDataType)
            {
                case TESTDATA_TEXT:
                    string text = GetVisibleText();
                    // A null visible text becomes empty text data, so callers of the text type
                    // always get an object.
                    testdataret = text == null ? new Rational.Test.Ft.Vp.Impl.TestDataText("") : new Rational.Test.Ft.Vp.Impl.TestDataText(text);
                    break;
            }
            return testdataret;
        }

        //Retrieve the full text string for a component and all of its children controls.
        public string GetFullText(IWinControl ctrl)
        {
            // Depth-first concatenation with no separators, parent text before its children. For
            // example, "A" with children "B" and "C" gives "ABC"; a null control gives "".
            if (ctrl == null)
            {
                return "";
            }

            if (ctrl.AccessibleChildren.Length == 0)
            {
                return ctrl.Text;
            }

            IWinControl[] children = ctrl.AccessibleChildren;
            System.Text.StringBuilder text = new System.Text.StringBuilder(ctrl.Text);
            for (int i = 0; i < children.Length; i++)
            {
                text.Append(GetFullText(children[i]));
            }

            return (text.ToString());
        }

        public string GetProxyClassName(IWinControl theControl)
        {
            return null;

        }

        //[rtx 1.6] - Implemented to solve rare occurance where the object mapping
        //            system attempts to map an object with a null proxy.
        public override int GetHashCode()
        {
            // Because this throws, a WinProxy cannot be used as a key in a Hashtable or any other
            // hash-based collection.
            throw new NotHashableObjectException("GetHashCode not implemented");
        }

        public virtual bool Supports(object element)
        {
            // Reads SupportsAttribute from the runtime type, including inherited ones, and returns
            // true as soon as any of them accepts the element.
            Attribute[] supports = Attribute.GetCustomAttributes(this.GetType(), typeof(SupportsAttribute));

            for (int i = 0; i < supports.Length; i++)
            {
                if (((SupportsAttribute)supports[i]).IsSupported(element))
                {
                    return true;
                }
            }

            return false;
        }

        public override String GetObjectClassName()
        {
            // Null when no control is wrapped, instead of throwing.
            if (theTestObject == null)
            {
                return null;
            }
            return (String)theTestObject.ClassName;
        }

        public virtual IChannel SetChannel(IChannel newChannel)
        {
            // Returns the previous channel so that a caller can restore it afterwards.
            IChannel oldChannel = channel;
            this.channel = newChannel;
            return oldChannel;
        }

        public virtual void FilterEvents(IMouseActionInfo action, int mouseActionStates)
        {
            // Hands the given states to the action as its mouse event filter.
            action.SetMouseEventFilter(mouseActionStates);
        }

        public Hashtable GetAddedRecProps()
        {
            // Returns the live table, not a copy, and it may be null if nothing was added.
            return addedRecProps;
        }

        //****
        //Method to get the Top most Visually parent for the control.
        //****
        //[rtx 1.6]Optimum1
        public override ProxyTestObject GetVisualTopParent()
        {
            // The walk must run on the proxy's channel; when that channel is not current, a
            // GetTopVisualParent runnable is sent through it and its result is cast back.
            if (this.GetChannel().IsCurrentChannel())
            {
                return GetTopVisualParent.findTopVisualParent(this);
            }
            else
            {
                return (ProxyTestObject)this.GetChannel().Send(new GetTopVisualParent(this));
            }
        }

        /// <summary>
        /// Carries the proxy across a channel so that findTopVisualParent runs on the receiving
        /// side.
        /// </summary>
        internal class GetTopVisualParent : ChannelRunnable 
        {
            private ProxyTestObject pto;
            public GetTopVisualParent(ProxyTestObject proxy)
            {
                this.pto = proxy;
            }
            //[rtx 1.6]Optimum1
            public override object Send()
            {
                return findTopVisualParent(pto);
            }

            //[rtx 1.6]Optmum1
            public static  ProxyTestObject findTopVisualParent(ProxyTestObject selectedNode)
            {
                // Walks mappable parents starting with the node itself and returns the first
                // PageProxy it meets. Without one, it returns the last non-null node reached,
                // which is the topmost mappable ancestor, or the node itself; a null node gives
                // null.
                ProxyTestObject parent = selectedNode;
                ProxyTestObject topMostVisualParent = null;
                while (parent != null)
                {
                    if (parent  is PageProxy)
                    {
                        return parent;
                    }
                    topMostVisualParent = parent;
                    parent = parent.GetMappableParent();
                }
                return topMostVisualParent;
            }
        }
    }
}
