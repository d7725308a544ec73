using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Object; 
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using System;
using System.Drawing;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary> 
    /// <para> Defines an interface to a Siebel Button	object. The <b>ButtonProxy</b> class
    /// represents a proxy on an Siebel Button object. This object implements several interfaces in order
    /// to expose proxy information and allow manipulation of Siebel object by tools.<para>
    ///
    /// The Button object maps to a Siebel Button object.
    /// <p>
    /// Siebel Buttons are HTML buttons located client-side.  
    /// <p>
    /// <code> 
    /// Functional Tester(tm) Siebel Object Proxy for SiebButton
    /// </code>
    /// </para>
	/// </summary>
	public partial class SiebButtonProxy : SiebelObjectProxy
	{
        /// <summary>
        /// internal constructor to help plumb our interfaces into NetDomainProxies
        /// </summary>

             
        /// <summary>
        /// Gets the property associated with the Siebel Button.
        /// </summary>
        /// <param name="propertyName"> The name of the property.</param>
        ///<para>Available proeprties for a Siebel Button object:
        ///<list type="number">
        ///<item>ClassName - Siebel ClassName of the of the object </item>
        ///<item>Rectangle - Cordinates of the Applet on the screen</item>
        ///</list>
        /// </para>
        /// <para>
        /// All of the available Siebel Properties are available own proeprties.
        /// </para>
        /// <seealso cref="SiebelObjectProxy"/>
        public override object GetProperty(string propertyName)
		{
			return base.GetProperty(propertyName);
        }

        public override String GetDescriptiveName()
        {
            Log("GetDescriptiveName -");

            SiebelWrapperObject sObj = (SiebelWrapperObject)theTestObject;
            String desc = null;
            // Only with the UI-name setting does the button trim the name and prefix threadbar
            // parents; an empty result falls back to the base name.
            if (Rational.Test.Ft.Domain.Siebel.Internal.PELMEVANConfig.UseUINameInScript)
            {
                desc = sObj.UIName;
                if (desc == null)
                {
                    desc = sObj.RepositoryName;
                    if (this.GetParent() is SiebThreadbarProxy)
                        desc = "Thread Bar " + desc;
                }
                if (desc != null)
                {
                    desc = desc.Trim();
                }
            }
            if (desc == null || desc.Equals(""))
                desc = base.GetDescriptiveName();
            return desc;
        }


        #region ProxyTestObjectMethods
        /// <summary>
        /// Gets the unique identification string used to unmabiguously
        /// identify a Siebel Page Tabs 
        /// </summary>
        /// <returns> Button name  as the unique id.
        /// </returns>
        public override string GetUniqueId()
        {
            Log("GetUniqueId -");
            // Uses the wrapper's Name, not its ODS, so two buttons with the same name share an id.
            return ((SiebelWrapperObject)theTestObject).RepositoryName;
        }

		/// <summary> 
		/// Sets the value of a property to the given object.
		/// </summary>
        /// <param name="propertyName">The name of the property to set</param>
        /// <param name="value">The value the property should be set to.
        /// </param>
        public override void SetProperty(string propertyName, object value)
        {
            Log("SetProperty -");
            base.SetProperty(propertyName, value);
        }

        /// <summary>
        /// Not supported; Method required for play back	 
        /// </summary>
        /// <returns>Null.
        /// </returns>
        public override MethodInfo[] GetMethods()
        {
            return null;
        }

        /// <summary>
        /// Method that returns the method specification which will physically verify that object of the same type 
        /// exists in the object map at play back.  This method is
        /// assumed to be VerifyExistence(), but can be overridden by subclasses.
        /// <p>
        /// The Siebel Button VerifyExistence() is supported. Reference <a target="_blank"
        /// href="Siebel-7.7/siebvbl.pdf">Siebel Visual Basic Reference</a></p>
		/// </summary>
        /// <returns> Passing an instance of the Test Object and the properties for that test object.
        /// <seealso cref="SiebelObjectProxy"/></returns>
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
        #endregion CompanyViewMethods

	}
}
