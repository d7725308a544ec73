using System;
using System.Runtime.Remoting.Channels;
using System.Collections;
using System.Drawing;
using Point = System.Drawing.Point;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// This is to handle dialog shell windows which are popup windows on top of main windows
	/// Example : Help --> About
	/// For all other top level windows ( Frame Windows in SAP terminology, look at SAPGuiFrameWindowProxy
	/// </summary>
	public partial class SAPGuiDialogShellProxy : SAPGuiVContainerProxy, ITopWindow, IFrame 
	{
		/// <summary>
		/// Property name for the title bar text
		/// </summary>
		protected const string PROPERTY_TITLE = "Title";

		/// <summary>
		/// Constructor that accepts the domain, the callback channel and the test object reference
		/// </summary>
		/// <param name="domain">The SAP test domain</param>
		/// <param name="channel">Callback channel</param>
		/// <param name="theTestObject">The SAP test object</param>
		public SAPGuiDialogShellProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject  ) : base ( domain, channel, theTestObject)
		{
		}

		/// <summary>
		///  Gets the test object class instance
		/// </summary>
		/// <returns> The Test Object class</returns>
		public override string GetTestObjectClassName()
		{
			// Dialog shells share the top-level test object class with main windows, so scripts
			// drive both through the same window methods.
			return "SAPTopLevelTestObject";
		
		}
        public override string GetRole()
        {
            return "Dialog";
        }

		
		/// <summary>
		/// Gets the properties of a test object
		/// </summary>
		/// <returns>Hashtable containing all the properties</returns>
		public override Hashtable GetProperties()
		{
			// The cast checks at runtime that the base class built a HashtableEx; any other
			// Hashtable type throws InvalidCastException here.
			return (HashtableEx) base.GetProperties();			
		}
        /// <summary>
        /// Get the proxy properties that identify unique objects
        /// </summary>
        public override Hashtable GetRecognitionProperties()
        {
            string domainName = ((TestDomain)domain).GetName();
            // The lookup tries the proxy's object class name first, then each base type of the
            // wrapped SAP object, taking the first match.
            Hashtable recattrs = Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(this.GetObjectClassName(), domainName);
            if (recattrs == null)
            {
                // The walk starts at the base type, so the wrapped object's own type name is never
                // looked up.
                Type curType = theTestObject.GetType().BaseType;
                while (curType != null)
                {
                    recattrs = Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(curType.FullName, domainName);
                    if (recattrs != null)
                        break;
                    curType = curType.BaseType;
                }
                // If nothing up to System.Object is registered, recognition fails outright rather
                // than returning an empty set.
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
        /// Gets the recognition property weights
        /// </summary>
        /// <param name="propertyName">The property name</param>
        /// <returns>the wieghts of the property</returns>
        public override int GetRecognitionPropertyWeight(String propertyName)
        {
            // A null or blank name gets weight 0 and needs no attribute lookup.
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

            // Weights are stored as strings; a value that is not an integer makes int.Parse throw
            // FormatException.
            String weightStr = (String)attrs[propertyName];
            if (weightStr != null && weightStr.Trim().Length > 0)
                return int.Parse(weightStr);

            // A property that is missing from the table, or whose weight is blank, throws instead
            // of defaulting to 0.
            throw new Object.Library.RecognitionAttributesManagerException(
                            "Unable to find the recognition properties for class" + this.GetObjectClassName() + propertyName +
                            " properties weight");
        }

        /// <summary>
        /// Inputs the specified set of keys
        /// </summary>
        /// <param name="keys">The keys to be inputted</param>
        public void InputKeys(string keys)
        {
			// Key input is sent to the native window found through GetWindow, not through the SAP
			// scripting object.
			GetWindow().KeyEmit(keys);
		}

        /// <summary>
        /// Inputs the misc characters
        /// </summary>
        /// <param name="characters">The characters to be input</param>
        public void InputChars(string characters)
        {
			GetWindow().KeyEmitUninterpreted(characters);
		}

        /// <summary>
        /// Clicks when the window is in disabled state
        /// </summary>
        public void ClickDisabled()
        {
			GetWindow().ClickDisabled();
		}

        /// <summary>
        /// Activates the top level window.
        /// </summary>
        public void Activate()
        {
			GetWindow().Activate();
		}

        /// <summary>
        /// Maximizes a window
        /// </summary>
        public void Maximize()
        {
			TopLevelWindow win = GetWindow();
			// The window-state methods skip a null window, while InputKeys, InputChars,
			// ClickDisabled and Activate call GetWindow's result directly.
			if (win != null)
				win.Maximize();
		}

        /// <summary>
        /// Invokes context help in the application
        /// </summary>
        public void ContextHelp()
        {
			// Context help is not available in SAP Application.
			// SAP Help Application is through another application altogether
		}

        /// <summary>
        /// Verifies if a window in minimized or not
        /// </summary>
        /// <returns>A boolean indicating if the window is minimized or not</returns>
        public bool IsIconified()
        {
            bool iconified = false;
			TopLevelWindow win = GetWindow();
			if (win != null)
				iconified = win.IsIconified();
			// Returns false when no window is found, so a missing window reads as not minimized.
			return iconified;
		}

        /// <summary>
        /// Minimizes a dialog shell window
        /// </summary>
        public void Minimize()
        {
			TopLevelWindow win = GetWindow();
			if (win != null)
				win.Minimize();
		}

        /// <summary>
        /// Closes a dialog shell window
        /// </summary>
        public void Close()
        {
			((Interop.SAPScripting.GuiFrameWindow)theTestObject).Close();
		}

        /// <summary>
        /// Resizes a dialog shell window
        /// </summary>
        /// <param name="width">The width of the window after resizing</param>
        /// <param name="height">The heigth of the window after resizing</param>
        public void Resize( int width, int height )
        {
			TopLevelWindow win = GetWindow();
			if (win != null)
				win.Resize(width, height);
		}

        /// <summary>
        /// Restores a dialog shell window
        /// </summary>
        public void Restore()
        {
			TopLevelWindow win = GetWindow();
			if (win != null)
				win.Restore();
		}

        /// <summary>
        /// Moves a dialog window to the specified location
        /// </summary>
        /// <param name="pt">POint struct containing the location where the window is to be moved</param>
		public void Move( Point pt)
		{
			((Interop.SAPScripting.GuiFrameWindow)theTestObject).MoveWindow(pt.X, pt.Y, ((Interop.SAPScripting.GuiFrameWindow) theTestObject).Width, ((Interop.SAPScripting.GuiFrameWindow) theTestObject).Height);
		}

        /// <summary>
        /// This method is used to Resize a working pane of a window.  However this method is unsupported
        /// </summary>
        /// <param name="width">The required width of the working pane of the window</param>
        /// <param name="height">The required height of the working pane of the window </param>
        /// <param name="throwOnFail">This indicates if scripting should throw an exception on a failure</param>
        public void ResizeWorkingPane( int width, int height, bool throwOnFail)
        {
			// Dialog shells have no separate working pane, so this always throws.
			throw new UnsupportedMethodException(this.GetObjectClassName(), "ResizeWorkingPane");
		}

        /// <summary>
        /// This method indicates if the specified vkey is allowed within the SAP session.
        /// This method is unsupported.
        /// </summary>
        /// <param name="vKey">The vKey to be checked </param>
        public bool IsVKeyAllowed( int vKey )
        {
			throw new UnsupportedMethodException(this.GetObjectClassName(), "IsVKeyAllowed");
		}

        /// <summary>
        /// This method is used to send a vkey to the dialog window. This method is unsupported
        /// </summary>
        public void SendVKey( int vKey )
        {
			throw new UnsupportedMethodException(this.GetObjectClassName(), "SendVKey");
		}

        /// <summary>
        /// This method is used to get the application object.
        /// </summary>
        /// <returns>Instance of the SAP application proxy</returns>
        public SAPGuiApplicationProxy GetApplication()
        {
            // The owner must be a SAPGuiFrameWindowProxy; otherwise the "as" cast gives null and
            // the call throws NullReferenceException.
            return (this.GetOwner() as SAPGuiFrameWindowProxy).GetApplication();
        }

        /// <summary>
        /// This method is used to get the SAP Session instance
        /// </summary>
        /// <returns>Instance of the SAP session proxy</returns>
        public SAPGuiSessionProxy GetSession()
        {
            // The session is taken from the owning frame window, which walks up its own parent
            // chain.
            return (this.GetOwner() as SAPGuiFrameWindowProxy).GetSession();
        }

        /// <summary>
        /// This method is used to get the SAP connection instance.
        /// </summary>
        /// <returns>Instance of the connection proxy</returns>
        public SAPGuiConnectionProxy GetConnection()
        {
            return (this.GetOwner() as SAPGuiFrameWindowProxy).GetConnection() ;
        }

        /// <summary>
        /// A dialog shell has no CreateSession of its own, so this always throws, as
        /// SAPGuiFrameWindowProxy.CreateSession does.
        /// </summary>
        public void CreateSession()
        {
			throw new UnsupportedMethodException(this.GetObjectClassName(), "CreateSession");
		}
    
        /// <summary>
        /// The frame window the dialog opens over: its nearest frame window parent.
        /// </summary>
        public override ProxyTestObject GetOwner()
        {
            ProxyTestObject owner = GetParent();
            while (owner != null && !(owner is SAPGuiFrameWindowProxy))
                owner = owner.GetParent();
            return owner;
        }

        /// <summary>
        /// The native window of the frame the dialog opens over, which takes its keys and clicks.
        /// </summary>
        protected TopLevelWindow GetWindow()
        {
            return new TopLevelWindow(Convert.ToInt64(GetOwner().GetProperty("Handle")));
        }
}
}
