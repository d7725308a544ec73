using System;
using System.Runtime.Remoting.Channels;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.SAP

{
	/// <summary>
	/// Proxy corresponding to the SAPGuiCustomControl test object.
	/// </summary>
	public class SAPGuiCustomControlProxy : SAPGuiVContainerProxy
	{
		public const string OBJECT_CLASSNAME  = "SAPGuiCustomControlTestObject";
        public const string CLASSNAME = "SAPGuiCustomControl";

		/// <summary>
		/// Creates a new instance of the SAPGuiCustomControlProxy class
		/// </summary>
		/// <param name="domain">The SAP test domain</param>
		/// <param name="channel">Callback channel used for returning before event notifications</param>
		/// <param name="theTestObject">object reference belonging to the SAP domain</param>
		public SAPGuiCustomControlProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject )
		{
            // Every custom control proxy logs this fixed message on creation, so the log shows
            // when one is built but not which control it wraps.
            Log("SAPGuiCustomControl Proxy created :");
		}

        /// <summary>
        /// Returning false keeps custom controls out of the object map; they are reached through
        /// their mapped ancestors instead.
        /// </summary>
        public override bool ShouldBeMapped()
        {
            return false;
        }

        /// <summary>
        /// Get the SAP test object class name, making it possible to
        /// use retrieved proxies as test objects without change.
        /// </summary>
        public override String GetTestObjectClassName()
        {
            // The test object class name is kept apart from CLASSNAME so that recognition lookups
            // use CLASSNAME while scripts use the test object type.
            return OBJECT_CLASSNAME;
        }

		/// <summary>
		/// returns the SAPGuiCustomControl object class name.
		/// </summary>
		public override String GetObjectClassName()
		{
			return CLASSNAME;
        }

        public override string GetRole()
        {
            return "GuiCustomControl";
        }

    }
}
