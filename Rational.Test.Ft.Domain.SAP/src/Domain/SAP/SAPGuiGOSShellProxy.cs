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
	/// Proxy corresponding to the SAPGuiGOSShell test object.
	/// </summary>
	public class SAPGuiGOSShellProxy : SAPGuiVContainerProxy
	{
		
		public const string OBJECT_CLASSNAME  = "SAPGuiGOSShellTestObject";
		public const string CLASSNAME = "SAPGuiGOSShell";

		/// <summary>
		/// Creates a new instance of the SAPGuiGOSShellProxy class
		/// </summary>
		/// <param name="domain">The SAP test domain</param>
		/// <param name="channel">Callback channel used for returning before event notifications</param>
		/// <param name="theTestObject">object reference belonging to the SAP domain</param>
		public SAPGuiGOSShellProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject )
		{
			// The same fixed message is logged for every GOS shell proxy.
			Log("SAPGOSShell Proxy created :");
		}
 
		/// <summary>
		/// returns the SAPGOSShell test object class name.
		/// </summary>
		public override String GetObjectClassName()
		{
			// CLASSNAME is what the recognition-attribute lookup uses.
			return CLASSNAME;
		}

		public override string GetTestObjectClassName()
		{
			// This is the test object type used in scripts, kept apart from the recognition class
			// name.
			return OBJECT_CLASSNAME;
		}

        public override string GetRole()
        {
            return "GuiGOSShell";
        }
  
   
	}
}
