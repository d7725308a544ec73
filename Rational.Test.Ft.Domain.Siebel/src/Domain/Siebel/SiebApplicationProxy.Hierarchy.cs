using System;
using Rational.Test;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Library;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary> 
    /// <para> Defines an interface to a Siebel  <b>Application</b>, which encapsulates the Siebel Desktop applications like
    /// Siebel Tools or Siebel Application Client.In some situations people may encounter <code>modal</code> dialogs like
    /// the classic "Save As ..."  etc ,  at this point, you should note how the application flow is being handled by record/playback
    /// mechanisms.PELMEVAN8 fully supports  non-siebel objects which can be recorded and played back, if the smartmapper can map them
    /// as proper test objects at recorded time we may be able to recognize them at playback time as well,  all what is need to fullfill
    /// this is to bring in that windows dialog as an added part of the test object themeselves.<para>
    ///
    /// The Siebel Application object maps to a Siebel Application object, for a analogy on the web, this object
    /// maps to a web browser, and JavaScript window object inside that browser.
    /// <p>
    ///<code> 
    /// Functional Tester(tm) Siebel Object Proxy for SiebApplication
    /// </code>
    /// </para>
	/// </summary>
	public partial class SiebApplicationProxy : SiebelObjectProxy
    {
        /// <summary>
        /// internal constructor to help plumb our interfaces into NetDomainProxies
        /// </summary>

        #region ProxyTestObjectMethods
		/// <summary>
		/// The application is the root of the hierarchy, so it is its own top parent and has no
		/// mappable parent.
		/// </summary>
		public override ProxyTestObject GetTopParent()	
		{
			return this;
		}

		public override ProxyTestObject GetMappableParent()	
		{
			return null;
		}

		public override ProxyTestObject[] GetChildren()
		{
            return base.GetChildren();
		}
        #endregion
   
    }
}
