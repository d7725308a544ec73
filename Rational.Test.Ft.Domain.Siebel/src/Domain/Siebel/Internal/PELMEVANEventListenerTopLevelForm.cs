using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel.Internal
{
    /// <summary>
    ///     A top level window that listens to siebel events
    /// </summary>
    public class PELMEVANEventListenerTopLevelForm : System.Windows.Forms.Form
    {
        static FtDebug debug = new FtDebug("SiebelDomain");
        private ISiebelCASListener       m_casListener;
        private PELMEVANEventListener         m_evt;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PELMEVANEventListenerTopLevelForm(ISiebelCASListener casListener)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Unique Id based on type name and PID
            this.Text = String.Format("{0}_{1:d}", GetType().Name, System.Diagnostics.Process.GetCurrentProcess().Id);
            m_casListener = casListener;
            m_evt = new PELMEVANEventListener(casListener);
            debug.Verbose("Attaching listener to : 0x{0:x}", Handle);
            // Subclasses this form's own handle, so registered messages sent to the form reach the
            // listener's WndProc.
            m_evt.AssignHandle(Handle);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
				// The Closed handler may already have disposed it and set it to null, so the null
				// check prevents disposing it twice.
				if(m_evt !=null)
				{
					m_evt.Dispose();
					m_evt = null;
				}

                // No longer valid
                m_casListener = null;
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.Name = "PELMEVANEventListenerTopLevelForm";
			this.Text = "PELMEVANEventListenerTopLevelForm";
			Closed += new EventHandler(PELMEVANEventListenerTopLevelForm_Closed);
        }   
        #endregion

		/// <summary>
		/// Releasing here stops message handling as soon as the window closes, ahead of Dispose.
		/// </summary>
		private void PELMEVANEventListenerTopLevelForm_Closed(object sender, EventArgs e)
		{
			debug.Debug("Removing top level window listener");
			if(m_evt !=null)
			{
				m_evt.Dispose();
				m_evt = null;
			}

		}
    }
}
