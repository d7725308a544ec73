using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel.Internal
{
    /// <summary>
    /// Recorder Event Listener class - listens to the Recorder#Ivory (PELMEVANDomain) 
    /// and SiebelDomain specific events - VP/Menu items, start record, stop record etc
    /// </summary>
    internal class PELMEVANEventListener : System.Windows.Forms.NativeWindow, IDisposable
    {
        static FtDebug debug = new FtDebug("SiebelDomain");

        /// <summary>
        /// Window event Win32 API to register custom event
        /// In our case the PELMEVANDomain addin uses this event to communicate
        /// recording parameters - start/stop record, VP etc.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int RegisterWindowMessage(String lpString);
        
        /// <summary>
        /// The string is registered once per process, and every process registering the same string
        /// gets the same message number, so the sender and this listener agree on the ID.
        /// </summary>
        private static int IVORYMSG = RegisterWindowMessage("IvoryEvent");

        // Siebel CAS Listener object for communicating AgentServices
        private ISiebelCASListener        m_casListener;
        private int windowHandle;

        // Start Event
        const int START_EVENT = 0;
        // Stop Event
        const int STOP_EVENT  = 1;
        // Poause event
        const int PAUSE_EVENT = 2;
        // Resume event
        const int RESUME_EVENT = 3;

        // CA computability
        // Custom event to test CA transparent 
        // mode works for a siebel app.
        const int CASATTACH_EVENT = 100;
        /// <summary>
        /// WM_CLOSE and WM_DESTROY are declared but never handled, so those messages go to the base
        /// handler.
        /// </summary>
        const int CASDETACH_EVENT = 101;
        const uint WM_CLOSE = 0x0010;
        const uint WM_DESTROY = 0x0002;

        public PELMEVANEventListener(ISiebelCASListener casListener)
        {
            m_casListener = casListener;
        }

        /// <summary>
        /// Implement IDisposable - release window handle
        /// </summary>
        public void Dispose()
        {
            // Only the subclass is removed; the window itself is left standing.
            ReleaseHandle();
        }

        /// <summary>
        /// Keep the current window handle when it changes.
        /// </summary>
		[PermissionSetAttribute(SecurityAction.Demand, Name="FullTrust")]
        protected override void OnHandleChange()
        {
            // Truncates the handle to 32 bits.
            windowHandle = (int) Handle;
        }

        
        #region Event Handle Methods
        /// <summary>
        /// Window message handler for custom events
        /// </summary>
        /// <param name="m"></param>
		[PermissionSetAttribute(SecurityAction.Demand, Name="FullTrust")]
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Handle StarRecord/StopRecord events from the PELMEVANDomain and pass it on to the CAS Server
            if (m.Msg == IVORYMSG)
            {
                string retErr = null;
                // WParam carries the event code; codes not listed still get a zero result and are
                // otherwise ignored.
                switch ((int)m.WParam)
                {
                    case START_EVENT:
                    case RESUME_EVENT:
                        // Resume is treated the same as start, and pause the same as stop; retErr
                        // is thrown away.
                        m_casListener.GetCASInfoProvider().StartRecording(out retErr);
                        break;

                    case STOP_EVENT:
                    case PAUSE_EVENT:
                        m_casListener.GetCASInfoProvider().StopRecording(out retErr);
                        break;

                    case CASATTACH_EVENT:
                        // Zero and null are passed because AttachCAS only logs these values.
                        m_casListener.GetCASInfoProvider().AttachCAS(0, null);
                        break;

                    case CASDETACH_EVENT:
                        m_casListener.GetCASInfoProvider().DetachCAS(0, null);
                        break;
                }
                // The custom message counts as handled and is never passed on to the default
                // window procedure.
                m.Result = IntPtr.Zero;
            }
            else
                base.WndProc(ref m);
        }
        #endregion
    }
}
