using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Resources;
using System.Threading;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Script;


namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// This class corresponds to the Main window of the SAP GUI toplevel Test Object
	/// </summary>
	public class SAPGuiMainWindowProxy : SAPGuiFrameWindowProxy
	{
		protected const string PROPERTY_TOOLBARVISIBLE = "ToolbarVisible";
		protected const string PROPERTY_STATUSBARVISIBLE = "StatusbarVisible";
		protected const string PROPERTY_BUTTONBARVISIBLE = "ButtonbarVisible";
		protected const string PROPERTY_TITLEBARVISIBLE = "TitlebarVisible";

		/// <summary>
		/// Constructor that accepts test object reference
		/// </summary>
		/// <param name="theTestObject">SAPGUIFrameWindow</param>
		public SAPGuiMainWindowProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject  ) : base ( domain , channel, theTestObject)
		{}

        public override bool ShouldBeMapped()
        {
            // Main windows, unlike plain frame windows, are kept in the object map.
            return true;
        }

        public override string GetRole()
        {
            return "Window";
        }

		/// <summary>
		/// Gets this test object class instance
		/// </summary>
		/// <returns>The test object class</returns>
		public override string GetTestObjectClassName()
		{
			return "SAPTopLevelTestObject";
		}

		/// <summary>
		/// Gets all the properties of a test object
		/// </summary>
		/// <returns>a hashtable containing the properties</returns>
		public override Hashtable GetProperties()
		{
			Hashtable retVal = base.GetProperties();
			retVal.Add(PROPERTY_TOOLBARVISIBLE, GetPropertyInternal(PROPERTY_TOOLBARVISIBLE));
			retVal.Add(PROPERTY_STATUSBARVISIBLE, GetPropertyInternal(PROPERTY_STATUSBARVISIBLE));
			retVal.Add(PROPERTY_BUTTONBARVISIBLE, GetPropertyInternal(PROPERTY_BUTTONBARVISIBLE));
			retVal.Add(PROPERTY_TITLEBARVISIBLE, GetPropertyInternal(PROPERTY_TITLEBARVISIBLE));
			return retVal;
		}

        /// <summary>
        /// This method is used to create a new SAP session
        /// </summary>
        public override void CreateSession()
        {
            SAPGuiVComponentProxy mappableParent = this.GetTopMappableParent() as SAPGuiVComponentProxy;
            if (mappableParent != null)
            {
                SAPGuiSessionProxy sesParent = mappableParent.GetParent() as SAPGuiSessionProxy;
                if (sesParent != null)
                {
                    // The session is created from the session proxy above the top mappable parent,
                    // not from the window itself.
                    sesParent.CreateSession();
                    int numRetries = 10;
                    bool isBusy = true;
                    while (isBusy)
                    {
                        // Wait for the create session dialog to open
                        isBusy = (bool)sesParent.GetProperty("Busy");
                        // The first sleep happens after the first Busy check, so a session that is
                        // not busy still costs half a second.
                        Thread.Sleep(500); // Wait for half a second for CreateSession to process
                        numRetries--;
                        if (isBusy && numRetries <= 0)
                        {
                            // After 10 polls, about 5 seconds, the method returns quietly even if
                            // the session is still busy.
                            return;
                        }
                    }
                }
                else
                {
                    // Thrown only when the top mappable parent sits outside a session. With no
                    // mappable parent at all, the method returns without doing anything.
                    throw new ObjectNotFoundException("SAP Session not found");
                }
            }
        }
    }
}
