using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Util;
using System.Collections;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Library;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using System;
using System.Collections.Generic;

namespace Rational.Test.Ft.Domain.Siebel
{

	/// <summary> 
    /// <para> Defines an interface to a Siebel AlphaTabs object. The <b>AlphaTabsProxy</b> class
    /// represents a proxy on an Siebel AlphaTabs object. This object implements several interfaces in order
    /// to expose proxy information and allow manipulation of Siebel object by tools.<para>
    ///
    /// The AlphaTabs object maps to a Siebel AlphaTabs object, for a analogy on the web the AlphaTabs object
    /// maps to an html image place in a table.
    /// <p>
    /// A Siebel AlphaTabs object is a sequence of alpha-numeric characters (as tabbed links) that appear above a Siebel applet.
    /// Clicking on a tab causes the applet below the tabs to display records based on what letter was clicked.
    /// For example, if the alpha tab J is clicked, then the applet will display a list of company name or what 
    ///  ever the applet is displaying that begins with a J.
    /// <P> 
    /// <code> 
    /// Functional Tester(tm) Siebel Object Proxy for SiebAlphaTabs
    /// </code>
    /// </para>
	/// </summary>
	public partial class SiebAlphaTabsProxy : SiebelObjectProxy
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
                case "ActivateIndex":
                    eventName = "SelectIndex";
                    break;
                case "GotoIndex":
                    eventName = "SelectLetter";
                    break;
            }
            return eventName;
        }

        /// <summary>
        /// Gets the property associated with the Siebel 
        /// </summary>
        /// <param name="propertyName"> The name of the property.</param>
        ///<para>Available proeprties for a Siebel AlphaTabs object:
        ///<list type="number">
        ///<item>ClassName - Siebel ClassName of the of the object </item>
        ///<item>Rectangle - Cordinates of the Siebel AlphaTabs object on the screen</item>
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
        /// Select the Alpha Tab using an index.
        /// 
        /// This method is also accessible to a script programmer as a method that can be invoked
        /// using SelectIndex(). (see ProxyMethod).
        /// </summary>
        /// <param name="index">The Index to be selected.</param>
        public void SelectIndex(int index, bool hasSubDataObjWdgt, int upperProcLvl)
        {
            // The client method name differs from the script name; SuggestEventName maps the
            // recorded names back to SelectIndex and SelectLetter.
            Submit("ActivateIndex", index, hasSubDataObjWdgt, upperProcLvl);
        }

        /// <summary>
        /// Selects a letter on the current AlphaTab.
        /// 
        /// This method is also accessible to a script programmer as a method that can be invoked
        /// using SelectLetter(). (see ProxyMethod)
        /// </summary>
        /// <param name="letter">The letter to be selected.</param>
        public void SelectLetter(string letter, bool hasSubDataObjWdgt, int upperProcLvl)
        {
            Submit("GotoIndex", new object[] { letter, hasSubDataObjWdgt, upperProcLvl });
        }


        #region ProxyTestObjectMethods
        /// <summary>
        /// Gets the unique identification string used to unmabiguously
        /// identify a Siebel Page Tabs 
        /// </summary>
        /// <returns> AlphaTabs as the unique id.
        /// </returns>
        public override string GetUniqueId()
        {
            Log("GetUniqueId -");
            // Every alpha tabs object reports the same id, so it cannot tell two such objects
            // apart.
            return "AlphaTabs";
        }

		/// <summary> 
		/// Sets the value of a property to the given object.
		/// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="value"> The value that property must be set to.</param>
        public override void SetProperty(string propertyName, object value)
        {
            Log("SetProperty -");
        }

        /// <summary> 
        /// Not supported; this windows file object is static 
        /// </summary>
        public override MethodInfo[] GetMethods()
        {
            return null;
        }

        /// <summary>
        /// Method that returns the method specification which will physically verify that object of the same type 
        /// exists in the object map at play back.  This method is
        /// assumed to be VerifyExistence(), but can be overridden by subclasses.
        /// <p>
        /// The Siebel Page Tabs VerifyExistence() is supported. Reference <a target="_blank"
        /// href="Siebel-7.7/Siebel_Object_Interfaces_Reference_GD.pdf">Siebel Object Interfaces Reference Guide</a></p>
		/// </summary>
        /// <returns>Enough information to VerifyExistence.
        /// <seealso cref="SiebelObjectProxy"/></returns>
        public override MethodSpecification GetMethodSpecForPoint(Point pt)
        {
            Log("GetMethodSpecForPoint -");
            // A verify step is built only when recognition properties were added at record time.
            if (this.HasAddedRecognitionProperties())
            {
                //Save global Recognition Properties Settings
                Hashtable globalSetting = Rational.Test.Ft.Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(this.GetRole(), "test");
               // Save specific Recognition Properties
                Hashtable rtsProperties = this.GetRecognitionProperties();
                Hashtable removeAttributes = new HashtableEx();

                //Set empty value to the Tag if tag is not specified in global settings
                if (globalSetting["Elnonix.UXTag"] == null)
                {
                    if (rtsProperties["Elnonix.UXTag"] != null && ((String)rtsProperties["Elnonix.UXTag"]).Trim().Length != 0)
                    {
                        removeAttributes["Elnonix.UXTag"] = "";
                        ((HashtableEx)rtsProperties).Remove("Elnonix.UXTag");
                    }
                }

                //Set empty value to the Level Type if level type is not specified in global settings
                if (globalSetting["Elnonix.UXLevelType"] == null)
                {
                    if (rtsProperties["Elnonix.UXLevelType"] != null && ((String)rtsProperties["Elnonix.UXLevelType"]).Trim().Length != 0)
                    {
                        removeAttributes["Elnonix.UXLevelType"] = "";
                        ((HashtableEx)rtsProperties).Remove("Elnonix.UXLevelType");
                    }
                }

                MethodSpecification verify;
                if (removeAttributes.Count == 0)
                    verify = MethodSpecification.VerifyState(this, rtsProperties, GetScriptCommandFlags());
                else
                    verify = MethodSpecification.VerifyState(this, rtsProperties, GetScriptCommandFlags());

                return verify;
            }
            return null;
        }

        
        #endregion CompanyViewMethods        
	}
}
