using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Object; 
using Rational.Test.Ft.Util;
using System.Collections;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using System.Drawing;
using Rational.Test.Ft.Domain.Siebel.Internal;
using System;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Value;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary> 
    /// <para> Defines an interface to a Siebel Applet object. The <b>SiebAppletProxy</b> class
    /// represents a proxy on an Siebel Applet object. This object implements several interfaces in order
    /// to expose proxy information and allow manipulation of Siebel object by tools.<para>
    ///
    /// The Siebel Applet object maps to a Siebel Applet object, for a analogy on the web, the applet
    /// maps to an html table.
    /// <p>
    /// A Siebel applet is the user interface mechanism that provides the ability to view, add, modify, and delete data records.
    /// Siebel applets allow users to modify information within what Siebel defines as business components.
    /// A business component is an object in Siebel Tools that includes business rules for extracting data from one or more tables of the Siebel database and presenting this data to users.
    /// <p>
    /// <code> 
    /// Functional Tester(tm) Siebel Object Proxy for SiebApplet
    /// </code>
    /// </para>
	/// </summary>
	public partial class SiebAppletProxy : SiebelObjectProxy
    {
        /// <summary>
        /// internal constructor to help plumb our interfaces into NetDomainProxies
        /// </summary>

        /// <summary>
        /// Internal method.
        /// </summary>
        protected override string SuggestEventName(string eventName)
        {
            // GetProxyEvents maps each recorded client method to the proxy method that submits it.
            if (FtDebug.DEBUG) debug.Debug("SuggestEventName mname:" + eventName);
            switch (eventName)
            {
                case "ActivateTab":
                    eventName = "SelectTab";
                    break;
                case "ActivateTabIndex":
                    eventName = "SelectTabIndex";
                    break;
            }
            return eventName;
        }

        /// <summary>
        /// Gets the property associated with the Siebel Applet
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <para>Available proeprties for a Siebel Applet object:
        /// <list type="number">
        /// <item>
        ///  ClassName - Siebel ClassName of the of the object 
        ///  </item>
        /// <item>
        /// Rectangle - Cordinates of the Siebel Applet on the screen
        /// </item>
        ///</list>
        /// </para>
        /// <para>
        /// All of the available Siebel Properties are available properties.
        /// </para>
        /// <seealso cref="SiebelObjectProxy"/>
        public override object GetProperty(string propertyName)
        {
            Log("GetProperty");
            return base.GetProperty(propertyName);
        }


        /// <summary>
        /// Selects a Siebel Applet tab, this could be a tab control or an applet tab.
        /// </summary>
        /// <param name="tabName">The label of the tab to be selected.</param>
        public void SelectTab(string tabName, string altTabName, bool hasSubDataObjWdgt, int upperProcLvl)
        {
            Submit("ActivateTab", new object[] { tabName, altTabName, hasSubDataObjWdgt, upperProcLvl });
        }


        /// <summary>
        /// Selects a tab on the Siebel Applet using an index.
        /// 
        /// This method is also accessible to a script programmer as a method that can be invoked
        /// using SelectTabIndex(). (see ProxyMethod)
        /// </summary>
        /// <param name="tabIndex">The index of the tab to be selected. A 0-based integer representing
        /// the Index to selected applet tab.</param>
        public void SelectTabIndex(int tabIndex, bool hasSubDataObjWdgt, int upperProcLvl)
        {
            Submit("ActivateTabIndex", tabIndex, hasSubDataObjWdgt, upperProcLvl);
        }

		/// <summary>
		/// Verifies the associated Siebel Id
		/// </summary>
        /// <returns>True if the Siebel Id is found.</returns>
        public Boolean VerifyHTMLId()
        {
			// The cast assumes the client returns a bool; a null or non-bool result throws.
			return (bool)Submit("ProcessKeyboardAccelerator", new object[] { " " });
        }

        /// <summary>
        /// Does a keyboard accelerator (such as Ctrl+N) on the applet.
        /// </summary>
        public void ProcessKeyboardAccelerator(string keys)
        {
            Submit("ProcessKeyboardAccelerator", new object[] { keys });
        }

        #region ProxyTestObjectMethods
        public override string GetUniqueId()
        {
            Log("GetUniqueId -");
            // The unique id joins the class name and applet id from the CAS pair, separated by a
            // colon.
            CasPair pair = SiebelWrapperObject.GetCasPair(((SiebelWrapperObject)theTestObject).ODS);
            return pair.class_name + ":" + pair.applet_id;
        }
        public override object GetIndexer(string name, object[] indexes)
        {
            // Throws always; the return lines after it are never reached.
            ThrowUnsupportedMethodException();
            return null;
        }

        public override IndexerInfo[] GetIndexers()
        {
            ThrowUnsupportedMethodException();
            return null;
        }

        public override void SetIndexer(string name, object[] indexes, object val)
        {
            ThrowUnsupportedMethodException();
        }

		public override Boolean ShouldBeMapped()
		{
            // Applets are mapped only when the configuration turns it on.
            if (PELMEVANConfig.MapSiebelApplet)
            {
	            Log("ShouldBeMapped - ");
                return true;
            }
            return false;
		}

		public override Boolean HasAddedRecognitionProperties()
		{
            return (addedProperties != null && addedProperties.Count > 0);
		}

		public override String GetDescriptiveName()
		{
			Log("GetDescriptiveName -");
            SiebelWrapperObject sObj = (SiebelWrapperObject)theTestObject;
            String desc = null;
            if (PELMEVANConfig.UseUINameInScript) {
                desc = sObj.UIName;
            }
            if (desc == null) {
                desc = sObj.RepositoryName;
            }
			return desc;		
		}


		public override ProxyTestObject[] GetMappableChildren()
		{
			Log("GetMappableChildren -");
			return GetChildren();
		}

		public override System.Collections.Hashtable GetStandardProperties()
		{
			Log("GetStandardProperties - ");
			return null;
		}

		public override MethodInfo[] GetMethods()
		{
			return null;
		}

        public override MethodSpecification GetMethodSpecForPoint(Point pt)
        {
            Log("GetMethodSpecForPoint -");
            if (this.HasAddedRecognitionProperties())
            {
                MethodSpecification verify = MethodSpecification.VerifyState(this, this.GetRecognitionProperties(), GetScriptCommandFlags());
                return verify;
            }
            return null;
        }
        
        /// <summary>
        /// Build the list of events to record for activating the matwhich child control in an applet has cursor
        /// focus. This code is significantly different between 6.1.1 and 7.7 CAS control.
        /// <p>
        /// So basically we need to record 'Move focus (ActivateField) to this object' and after replay wants
        /// this applet's focus back, we send in siebDownShift() or siebUpShift() as the case may be.
        /// </p>
        /// </summary>
        public override System.Collections.Hashtable GetNonValueProperties()
        {
            // When the last recorded up event belongs to another control, a step that moves focus
            // back to this applet is recorded under the key "SiebelEvents".
            HashtableEx props = new HashtableEx();
            Log("GetNonValueProperties -");
            string ods = ((SiebelWrapperObject)theTestObject).ODS;
            // HACK ON CHILD outOfProcessObjects callback mechanism
            SiebelPostAppletEventManager eventManager = SiebelPostAppletEventManager.GetManager();
            // The event manager is shared and is initialised on first use with the client
            // provider.
            if (!eventManager.IsInitialized())
                eventManager.Initialize(SiebelInfoProviderHelper.GetSiebelCASInfoProvider());
            SiebelPostAppletEventManager.PostUpAppletEvents upEvent = eventManager.GetCurrentRecordedUpEvent();

            if (null != upEvent && null != upEvent.ODSId && !upEvent.ODSId.Equals("")
                && !upEvent.ODSId.Equals(ods))
            {
                if (FtDebug.DEBUG) debug.Debug("Coming Here   - I know what the context's been as I found events - ");

                SiebelWrapperObject destCtrl = SiebelWrapperObject.Get(upEvent.ODSId, new Rectangle());
                ProxyTestObject destPto = domain.GetProxy(destCtrl);
                
                MethodSpecification move = null;

                if (FtDebug.DEBUG) debug.Debug("PROPS2 " + destCtrl.ODS + "  " + ods);
				move = SiebelMethodSpec.MoveFocusMethod((SiebelObjectProxy)destPto, ods, GetScriptCommandFlags());

                // At Playback TIME- we shall use the downOnCtrl/upOnCtrl siebel actions, to return focus right back into this object before 
                // we force a key-board action to force Siebel CAS action change on the controller.
                if (Rational.Test.Ft.Util.FtDebug.DEBUG) debug.Debug("After GetMesthodbBlah()");
                // Focus is cleared after the move step is built, so that this object can take
                // focus again.
                this.ClearFocus();
                props.Put("SiebelEvents", move);
            }
            return props;
        }
        #endregion CompanyViewMethods

    }
}
