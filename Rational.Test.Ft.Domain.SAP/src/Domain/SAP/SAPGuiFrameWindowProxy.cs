using System;
using System.Collections;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Runtime.Remoting.Channels;
using System.Diagnostics;
using System.Globalization;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.SAP
{
    /// <summary>
    /// This Class corresponds to the Frame Window Test Object. Frame Window is main window of SAP. SAP Frame Window holds main menu, standard toolbar, application toolbar, working pane etc..
    /// This class provides members for getting and setting properties for the Frame Window test object. 
    /// This class also includes the frame window associated methods like restoring, maximizing, iconizing, bring the window tothe front, closing, context help e.t.c.  
    /// </summary>	
    public class SAPGuiFrameWindowProxy : SAPGuiVContainerProxy, ITopWindow, IFrame
    {
        /// <summary>
        /// Names starting with a dot are computed by the proxy rather than read directly from the
        /// SAP object.
        /// </summary>
        protected const string PROPERTY_PROCESSNAME = ".processName";
        protected const string PROPERTY_CONNECTIONNUMBER = ".connectionNumber";
        protected const string PROPERTY_SESSIONNUMBER = ".sessionNumber";
        protected const string PROPERTY_TITLEBARTEXT = ".titlebarText";

        protected const string PROPERTY_ICONIC = "Iconic";
        protected const string PROPERTY_WORKINGPANEWIDTH = "WorkingPaneWidth";
        protected const string PROPERTY_WORKINGPANEHEIGHT = "WorkingPaneHeight";
        protected const string PROPERTY_HANDLE = "Handle";
        protected const string PROPERTY_SYSTEMFOCUS = "SystemFocus";
        protected const string PROPERTY_GUIFOCUS = "GuiFocus";
        protected const string PROPERTY_ELEMENTVISUALIZATIONMODE = "ElementVisualizationMode";
        /// <summary>
        /// These prefixes find the index in ids such as ".../con[0]/ses[1]/...", where con[0] gives
        /// 0 and ses[1] gives 1.
        /// </summary>
        private const string SESSION_PREFIX = "ses";
        private const string CONNECTION_PREFIX = "con";

        /// <summary>
        /// The array is indexed by vKey number, so the order of entries must not change. A null
        /// entry is a number with no script constant, and a vKey at or past the array length makes
        /// the lookup throw IndexOutOfRangeException.
        /// </summary>
        protected string[] keyDescription =
            {"VKEY_ENTER", "VKEY_F1", "VKEY_F2", "VKEY_F3",
             "VKEY_F4", "VKEY_F5", "VKEY_F6", "VKEY_F7",
             "VKEY_F8",  "VKEY_F9", "VKEY_F10", "VKEY_CTRL_S",
             "VKEY_F12", "VKEY_SHIFT_F1", "VKEY_SHIFT_F2", "VKEY_SHIFT_F3",
             "VKEY_SHIFT_F4", "VKEY_SHIFT_F5", "VKEY_SHIFT_F6", "VKEY_SHIFT_F7",
             "VKEY_SHIFT_F8","VKEY_SHIFT_F9", "VKEY_SHIFT_CTRL_0", "VKEY_SHIFT_F11",
             "VKEY_SHIFT_F12", "VKEY_CTRL_F1", "VKEY_CTRL_F2", "VKEY_CTRL_F3",
             "VKEY_CTRL_F4", "VKEY_CTRL_F5", "VKEY_CTRL_F6", "VKEY_CTRL_F7",
             "VKEY_CTRL_F8",  "VKEY_CTRL_F9", "VKEY_CTRL_F10", "VKEY_CTRL_F11",
             "VKEY_CTRL_F12", "VKEY_CTRL_SHIFT_F1", "VKEY_CTRL_SHIFT_F2", "VKEY_CTRL_SHIFT_F3",
             "VKEY_CTRL_SHIFT_F4", "VKEY_CTRL_SHIFT_F5", "VKEY_CTRL_SHIFT_F6", "VKEY_CTRL_SHIFT_F7",
             "VKEY_CTRL_SHIFT_F8","VKEY_CTRL_SHIFT_F9", "VKEY_CTRL_SHIFT_F10", "VKEY_CTRL_SHIFT_F11",
             "VKEY_CTRL_SHIFT_F12", null, null, null,
             null, null, null, null,
             null, null, null, null,
             null, null, null, null,
             null, null, null, null,
             null, null, "VKEY_CTRL_E", "VKEY_CTRL_F",
             "VKEY_CTRL_FSLASH", "VKEY_CTRL_BSLASH", "VKEY_CTRL_N", "VKEY_CTRL_O",
             "VKEY_CTRL_X", "VKEY_CTRL_C", "VKEY_CTRL_V", "VKEY_CTRL_Z",
             "VKEY_CTRL_PAGEUP", "VKEY_PAGEUP", "VKEY_PAGEDOWN", "VKEY_CTRL_PAGEDOWN",
             "VKEY_CTRL_G", "VKEY_CTRL_R", "VKEY_CTRL_P", null,
             null, null, null, null,
             null, null, "VKEY_SHIFT_F10"  };


        /// <summary>
        /// Constructor that accepts test object reference
        /// </summary>
        /// <param name="theTestObject">SAPGUIFrameWindow</param>
        public SAPGuiFrameWindowProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
        { }

        /// <summary>
        /// Method retrieves the value of a specified property of a window object. The properties handled are processname, ConnectionNumber, Sessionnumber, iconic, WorkingPaneWidth, WorkingPaneheight, Handle
        /// ElementVisualizationMode and TitleBarText. 
        /// </summary>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>An object indicating the value for the specified property</returns>
        public override object GetProperty(string propertyName)
        {
            object val = null;

            switch (propertyName)
            {
                case PROPERTY_PROCESSNAME:
                    // The process name is the module of the process running this code, not taken
                    // from the SAP window.
                    val = new ProcessName(Process.GetCurrentProcess().MainModule.ModuleName);
                    break;
                case PROPERTY_CONNECTIONNUMBER:
                    val = this.GetConnectionNumber();
                    break;
                case PROPERTY_SESSIONNUMBER:
                    val = this.GetSessionNumber();
                    break;
                case PROPERTY_ICONIC:
                    val = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Iconic;
                    break;
                case PROPERTY_WORKINGPANEWIDTH:
                    val = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).WorkingPaneWidth;
                    break;
                case PROPERTY_WORKINGPANEHEIGHT:
                    val = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).WorkingPaneHeight;
                    break;
                case PROPERTY_HANDLE:
                    val = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Handle;
                    break;
                case PROPERTY_SYSTEMFOCUS:
                    val = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).SystemFocus;
                    break;
                case PROPERTY_GUIFOCUS:
                    val = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).GuiFocus;
                    break;
                case PROPERTY_ELEMENTVISUALIZATIONMODE:
                    val = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).ElementVisualizationMode;
                    break;
                case PROPERTY_TITLEBARTEXT:
                    {
                        // The title text is found by looking for a child whose name is "titl" and
                        // reading its text.
                        ProxyTestObject[] objs = this.GetChildren();
                        for (int i = 0; i < objs.Length; i++)
                        {
                            try
                            {
                                String nameval = objs[i].GetProperty(PROPERTY_NAME) as String;
                                // Only the first matching child is used.
                                if (nameval != null && nameval.Equals("titl"))
                                {
                                    val = objs[i].GetProperty(PROPERTY_TEXT);
                                    break;
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                    break;
                default:
                    // Any name not handled here, including unknown ones, is passed to the base
                    // class.
                    val = base.GetProperty(propertyName);
                    break;
            }
            return val;
        }
        /// <summary>
        /// Method retrieves the value of all properties of a window object. Properties handled include processname, ConnectionNumber, Sessionnumber, iconic, WorkingPaneWidth, WorkingPaneheight, Handle
        /// ElementVisualizationMode and TitleBarText.
        /// </summary>
        /// <returns>A Hashtable containing a collection of the properties and their values</returns>
        public override Hashtable GetProperties()
        {
            Hashtable retVal = base.GetProperties();
            // Hashtable.Add throws if the base class already added one of these keys.
            retVal.Add(PROPERTY_PROCESSNAME, GetPropertyInternal(PROPERTY_PROCESSNAME));
            retVal.Add(PROPERTY_CONNECTIONNUMBER, GetPropertyInternal(PROPERTY_CONNECTIONNUMBER));
            retVal.Add(PROPERTY_SESSIONNUMBER, GetPropertyInternal(PROPERTY_SESSIONNUMBER));
            retVal.Add(PROPERTY_ICONIC, GetPropertyInternal(PROPERTY_ICONIC));
            retVal.Add(PROPERTY_WORKINGPANEWIDTH, GetPropertyInternal(PROPERTY_WORKINGPANEWIDTH));
            retVal.Add(PROPERTY_WORKINGPANEHEIGHT, GetPropertyInternal(PROPERTY_WORKINGPANEHEIGHT));
            retVal.Add(PROPERTY_HANDLE, GetPropertyInternal(PROPERTY_HANDLE));
            retVal.Add(PROPERTY_ELEMENTVISUALIZATIONMODE, GetPropertyInternal(PROPERTY_ELEMENTVISUALIZATIONMODE));
            retVal.Add(PROPERTY_TITLEBARTEXT, GetPropertyInternal(PROPERTY_TITLEBARTEXT));
            return retVal;
        }

        /// <summary>
        /// Gets the non-value properties of frame window object. This includes the systemfocus and guifocus properties.
        /// </summary>
        /// <returns>A Hashtable containing a collection of non-value properties and their values</returns>
        public override Hashtable GetNonValueProperties()
        {
            Hashtable retVal = base.GetNonValueProperties();

            // The focus properties are reported as non-value properties, so they stay out of
            // GetProperties.
            retVal.Add(PROPERTY_SYSTEMFOCUS, GetPropertyInternal(PROPERTY_SYSTEMFOCUS));
            retVal.Add(PROPERTY_GUIFOCUS, GetPropertyInternal(PROPERTY_GUIFOCUS));
            return retVal;
        }

        /// <summary>
        /// Method retrieves all the recognition properties associated with a framewindow test object
        /// </summary>
        /// <returns>A Hashtable containing a collection of the recognition properties and their values</returns>
        public override Hashtable GetRecognitionProperties()
        {
            string domainName = ((TestDomain)domain).GetName();
            Hashtable recattrs = Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(this.GetObjectClassName(), domainName);
            if (recattrs == null)
            {
                Type curType = theTestObject.GetType().BaseType;
                while (curType != null)
                {
                    recattrs = Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(curType.FullName, domainName);
                    if (recattrs != null)
                        break;
                    curType = curType.BaseType;
                }
                if (recattrs == null)
                    throw new Object.Library.RecognitionAttributesManagerException(
                        "Recognition Attributes of class " + this.GetObjectClassName() +
                        " are not found");
            }
            HashtableEx recprops = new HashtableEx();
            IEnumerator keysEnum = recattrs.Keys.GetEnumerator();
            while (keysEnum.MoveNext())
            {
                string propname = (string)keysEnum.Current;
                try
                {
                    recprops.Put(propname, GetProperty(propname));
                }
                catch (PropertyNotFoundException)
                { }
            }
            return recprops;
        }

        /// <summary>
        /// This method sets the value for a specific frame window property. Only ElementVisualizationMode can be set; the other frame window properties are read-only
        /// </summary>
        /// <param name="propertyName">The property name</param>
        /// <param name="val">The value of the property to be set</param>
        public override void SetProperty(string propertyName, object val)
        {
            switch (propertyName)
            {
                case PROPERTY_ELEMENTVISUALIZATIONMODE:
                    ((Interop.SAPScripting.GuiFrameWindow)theTestObject).ElementVisualizationMode = bool.Parse(val.ToString());
                    break;
                case PROPERTY_PROCESSNAME:
                case PROPERTY_CONNECTIONNUMBER:
                case PROPERTY_SESSIONNUMBER:
                case PROPERTY_ICONIC:
                case PROPERTY_WORKINGPANEWIDTH:
                case PROPERTY_WORKINGPANEHEIGHT:
                case PROPERTY_HANDLE:
                case PROPERTY_SYSTEMFOCUS:
                case PROPERTY_GUIFOCUS:
                case PROPERTY_TITLEBARTEXT:
                    // Every property that is read here is read-only, except
                    // ElementVisualizationMode.
                    throw new PropertyAccessException(String.Format("{0}.{1}", GetObjectClassName(), propertyName));

                default:
                    base.SetProperty(propertyName, val);
                    break;
            }
        }

        /// <summary>
        /// Gets the recognition property weights of a proxy test object
        /// </summary>
        /// <param name="propertyName">The property name</param>
        /// <returns>the weights of the property</returns>
        public override int GetRecognitionPropertyWeight(String propertyName)
        {
            if (propertyName == null || propertyName.Trim().Length == 0)
                return 0;

            String domainName = ((TestDomain)domain).GetName();
            Hashtable attrs = Rational.Test.Ft.Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(
                                                                                    this.GetObjectClassName(), domainName);
            if (attrs == null)
            {
                Type curType = theTestObject.GetType().BaseType;
                while (curType != null)
                {
                    attrs = Rational.Test.Ft.Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(curType.FullName, domainName);
                    if (attrs != null)
                        break;
                    curType = curType.BaseType;
                }
                if (attrs == null)
                    throw new Object.Library.RecognitionAttributesManagerException(
                        "Unable to find the recognition properties of class" + this.GetObjectClassName() + propertyName + " properties weight");
            }

            String weightStr = (String)attrs[propertyName];
            if (weightStr != null && weightStr.Trim().Length > 0)
                return int.Parse(weightStr);

            throw new Object.Library.RecognitionAttributesManagerException(
                            "Unable to find the recognition properties for class" + this.GetObjectClassName() + propertyName +
                            " properties weight");
        }

        /// <summary>
        /// This indicates this object should not be added to objects cache
        /// </summary>
        /// <returns>A boolean indicating if the proxy object should be added against the object cache</returns>
        public override bool ShouldBeMapped()
        {
            // Frame windows are not mapped by default; SAPGuiMainWindowProxy overrides this to
            // return true.
            return false;
        }

        /// <summary>
        /// This method is used to give a sequence of key entries to the window
        /// </summary>
        /// <param name="keys">The keys among which the pressed keys are to be specified</param>
        public void InputKeys(string keys)
        {
            // Native key input goes through the window handle, so it needs the frame to have a
            // valid Handle.
            this.GetWindow().KeyEmit(keys);
        }

        /// <summary>
        /// This method is used to input some misc characters 
        /// </summary>
        /// <param name="characters">The keyboard characters to be input</param>
        public void InputChars(string characters)
        {
            this.GetWindow().KeyEmitUninterpreted(characters);
        }

        /// <summary>
        /// Clicks when window is in disabled mode
        /// </summary>
        public void ClickDisabled()
        {
            this.GetWindow().ClickDisabled();
        }

        /// <summary>
        /// This method is used to Activate a Frame window 
        /// </summary>
        public void Activate()
        {
            this.GetWindow().Activate();
        }

        /// <summary>
        /// This method is used to maximize a chosen frame window 
        /// </summary>
        public void Maximize()
        {
            ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Maximize();
        }

        /// <summary>
        /// This method is used to show the help for the frame window.  However, this method is non-functional.
        /// </summary>
        public void ContextHelp()
        {
			// Context help is not available in SAP Application.
			// SAP Help Application is through another application altogether
		}

        /// <summary>
        /// This indicates if the frame window is iconified or minimized or not
        /// </summary>
        public bool IsIconified()
        {
            // Unlike the dialog shell, this reads the state from the SAP scripting object rather
            // than the native window.
            return ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Iconic;
        }

        /// <summary>
        /// This method is used to minimize a frame window from a SAP session
        /// </summary>
        public void Minimize()
        {
            ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Iconify();
        }

        /// <summary>
        /// This method is used to close a frame window in a SAP session. It should be used carefully if this window is the only window in your only SAP session. By closing the window, you end your SAP session
        /// </summary>
        public void Close()
        {
            ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Close();
        }

        /// <summary>
        /// This method is used to resize the window in a SAP session to the specified width and height
        /// </summary>
        /// <param name="width">The required width of the frame window</param>
        /// <param name="height">The required height of the frame window</param>
        public void Resize(int width, int height)
        {
            this.GetWindow().Resize(width, height);
        }

        public void ResizeWorkingPane(int width, int height, bool throwOnFail)
        {
            Invoke("ResizeWorkingPane", null, new object[] { width, height, throwOnFail });
        }

        /// <summary>
        /// This method is used to restore a minimized or maximized window in a SAP session
        /// </summary>
        public void Restore()
        {
            ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Restore();
        }

        /// <summary>
        /// This method is used to move a frame window in a SAP session to the specified location
        /// </summary>
        /// <param name="pt">The Location where the window is to be moved to</param>
        public void Move(Point pt)
        {
            ((Interop.SAPScripting.GuiFrameWindow)theTestObject).MoveWindow(pt.X, pt.Y, ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Width, ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Height);
        }

        /// <summary>
        /// This method is used to get the session number of the window from its id.
        /// </summary>
        /// <returns>the value of the session number for a connection</returns>
        private int GetSessionNumber()
        {
            string id = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Id;
            // Gives 0 if the id has no "ses[...]" part, so a missing index cannot be told from
            // session 0.
            return parseArrayIndex(id, SESSION_PREFIX);
        }

        /// <summary>
        /// This method is used to get the connection number of the window from its id.
        /// </summary>
        /// <returns>The value of the con number in a connection</returns>
        private int GetConnectionNumber()
        {
            string id = ((Interop.SAPScripting.GuiFrameWindow)theTestObject).Id;
            return parseArrayIndex(id, CONNECTION_PREFIX);
        }

        /// <summary>
        /// This method is used to parse the array index of a SAP connection / session index
        /// </summary>
        /// <param name="str">The connection number or session number to parsed</param>
        /// <param name="prefix">The array index is identified on the basis of the prefix. The prefix can either be ses or con</param>
        /// <returns>The index of connection number or the index of session number in a connection</returns>
        private int parseArrayIndex(string str, string prefix)
        {
            int index = 0;
            prefix = prefix + "[";
            // Only the first place the prefix occurs is used.
            int index1 = str.IndexOf(prefix);
            if (index1 != -1)
            {
                index1 = index1 + prefix.Length;

                int index2 = str.IndexOf("]", index1);
                if (index2 != -1)
                {
                    string indexStr = str.Substring(index1, index2 - index1);
                    // Empty brackets leave the index at 0. A value that cannot be parsed is logged
                    // and also gives 0.
                    if (indexStr.Length > 0)
                    {
                        try
                        {
                            index = int.Parse(indexStr);
                        }
                        catch (Exception e)
                        {
                            debug.Error("Exception parsing index for con/ses: " + e, new object[0]);
                        }
                    }
                }

            }
            return index;
        }

        /// <summary>
        /// Gets the top level window instance
        /// </summary>
        /// <returns>Instance of TopLevelWindow</returns>
        protected TopLevelWindow GetWindow()
        {
            // The handle is converted to a long for TopLevelWindow, and a new wrapper is built on
            // every call.
            return new TopLevelWindow((long)((Interop.SAPScripting.GuiFrameWindow)theTestObject).Handle);
        }

        /// <summary>
        /// This method returns the sap method info associated with a command parameter
        /// </summary>
        /// <param name="component">The SAP component on which execution has to be performed</param>
        /// <param name="commandArray">An ArrayList containing the command details like the method,its parameters to be executed</param>
        protected override SAPGuiComponentProxy.SAPMethodInfo GetProxyMethodInfo( Interop.SAPScripting.GuiComponent component, object[] commandArray)
        {
            string methodName = commandArray[1] as string;
            // The first letter is uppercased under a fixed en-US culture so the name check does
            // not depend on the machine's locale. For example, "sendVKey" becomes "SendVKey". An
            // empty method name makes Substring throw.
            methodName = methodName.Substring(0, 1).ToUpper(new System.Globalization.CultureInfo("en-US"))+ methodName.Substring(1);
            if (methodName.CompareTo("SendVKey") == 0)
            {
                SAPGuiVComponentProxy guiComp = this.GetTopMappableParent() as SAPGuiVComponentProxy;
                // A vKey is recorded as a named constant only when the top mappable parent sits
                // directly under a session. Other cases fall back to the base recording.
                if ( guiComp != null && guiComp.GetParent() is SAPGuiSessionProxy )
                {
                    // The vKey is unboxed straight to int, so its argument must be a boxed int.
                    // For example, a vKey of 11 records "SAPTopLevelTestObject.VKEY_CTRL_S".
                    int vKey = (int) commandArray.GetValue(2);
                    // VKEY Name
                    string vKeyName = "SAPTopLevelTestObject." + keyDescription[vKey];
                    SAPMethodInfo proxyMethodInfo;
                    proxyMethodInfo.component = component;
                    proxyMethodInfo.method = methodName;
                    proxyMethodInfo.args = new object[] { MethodSpecification.ScriptConstant(vKeyName) };
                    // vKey steps are recorded as script constants that cannot be data-driven.
                    proxyMethodInfo.isDataDrivable = false;
                    return proxyMethodInfo;
                }
                else
                    return base.GetProxyMethodInfo(component, commandArray);
            }
            else
                return base.GetProxyMethodInfo(component, commandArray);
        }
        /// <summary>
        /// This method indicates if the specified vkey is allowed within the SAP session
        /// </summary>
        /// <param name="vKey">The vKey to be checked </param>
        public bool IsVKeyAllowed( int vKey )
        {
			return ((Interop.SAPScripting.GuiFrameWindow)theTestObject).IsVKeyAllowed(vKey);
		}

        /// <summary>
        /// This method is used to send a vkey to the frame window. Virtual keys or vkeys are shortcut keys that are used to perform actions in the SAP menus quickly. For example Ctrl S of Vkey is to save an item. 
        /// </summary>
        /// <param name="vKey">The vKey to be sent to the frame window </param>
        public void SendVKey(int vKey)
        {
            ((Interop.SAPScripting.GuiFrameWindow)theTestObject).SendVKey(vKey);
        }

        /// <summary>
        /// This method is used to save a hard copy of the window to the specified file.
        /// </summary>
        /// <param name="fileName">The filename to be used for the hard copy.</param>
        ///<returns>The location of the local file</returns>
        public string HardCopy(String fileName)
        {
            return ((Interop.SAPScripting.GuiFrameWindow)theTestObject).HardCopy(fileName);
        }

        /// <summary>
        /// This method is used to show a message Box
        /// </summary>
        /// <param name="title">The title of the message the box</param>
        /// <param name="text">The text to be displayed on the message box</param>
        /// <param name="msgIcon">the icon to be displayed on the message box</param>
        /// <param name="msgType">The type of message box</param>
        /// <returns>The value that is selected to be used to close the message box</returns>
        public int ShowMessageBox(string title, string text, int msgIcon, int msgType)
        {
            return ((Interop.SAPScripting.GuiFrameWindow)theTestObject).ShowMessageBox(title, text, msgIcon, msgType);
        }

        /// <summary>
        /// This method is used to get the instance of the Application proxy.
        /// </summary>
        /// <returns>The Applicaiton proxy</returns>
        public SAPGuiApplicationProxy GetApplication()
        {
            // Goes up session, then connection, then application. A null parent at any level
            // throws NullReferenceException.
            return this.GetConnection().GetParent() as SAPGuiApplicationProxy;
        }
        /// <summary>
        /// This method is used to get the instance of the connection proxy.
        /// </summary>
        /// <returns>The Connection proxy</returns>
        public SAPGuiConnectionProxy GetConnection()
        {
            return this.GetSession().GetParent() as SAPGuiConnectionProxy;
        }

        /// <summary>
        /// This method is used to get the instance of the SessionProxy.
        /// </summary>
        /// <returns>The Session proxy</returns>
        public SAPGuiSessionProxy GetSession()
        {
            return this.GetParent() as SAPGuiSessionProxy;
        }

        /// <summary>
        /// Overridden method is used to create a new SAP session.
        /// </summary>
        public virtual void CreateSession()
        {
            // The plain frame window cannot create sessions; SAPGuiMainWindowProxy overrides this.
            throw new UnsupportedMethodException(this.GetObjectClassName(), "CreateSession");
        }

        /// <summary>
        /// Sets the visualization mode for the given element
        /// </summary>
        /// <param name="elementVisualizationMode">A bool indicating whether the visualization mode is required or not.</param>
        public void SetElementVisualizationMode(bool elementVisualizationMode)
        {
            ((Interop.SAPScripting.GuiFrameWindow)theTestObject).ElementVisualizationMode = elementVisualizationMode;
        }
        /// <summary>
        /// Brings the window to the front: a minimized window is restored, any other window is activated.
        /// </summary>
        public void BringWindowToFront()
        {
            try
            {

                // Restoring before activating lets a minimized window come to the front.
                if (this.IsIconified())
                    this.Restore();
                else
                    this.Activate();
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a window that cannot be brought to the front
                // does not fail the caller.
                debug.Debug ("This is a modal window" + e, new object[0]);
            }
        }
    }
}
