using System;
using System.Collections;
using Interop.cascomLib;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Services;

namespace Rational.Test.Ft.Domain.Siebel.Internal
{
    /// <summary>
    /// Impl for CAS object
    /// </summary>
    internal partial class SiebelCASInfoProvider : System.MarshalByRefObject, ISiebelCASInfoProvider, IDisposable
    {
        private static FtDebug debug = new FtDebug("SiebelDomain");
        private bool m_bRecording = false;

        private bool m_bListenerSetup = false;

        // Data for current CAS event
        private string   m_casODS = null;
        private string   m_eventName = null;
        private object   m_args = null;
        private SiebelCASListener m_casListener;
        /// <summary>
        /// A FIFO queue of EventInfo filled by Record and emptied by GetLastCASInfo; it has no
        /// lock.
        /// </summary>
        private Queue eventQueue = new Queue();
		/// <summary>
		/// Static, so the timeout is sent just once per AppDomain, even across provider instances.
		/// </summary>
		private static bool m_bIsTimeOutCalled = false;
        /// <summary>
        /// CAS event info
        /// </summary>
        struct EventInfo
        {
            public EventInfo(string ods,
                             string eventName,
                             object pArgs)
            {
                this.ods      = ods;
                this.eventName= eventName;
                this.pArgs    = pArgs;
            }

            public string ods;
            public string eventName;
            public object pArgs;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="casListener"></param>
        public SiebelCASInfoProvider(SiebelCASListener casListener)
        {
            m_casListener = casListener;
            // Registers a recorder event service each time a provider is constructed.
            ServiceBroker.GetServiceBroker().ProvideService(typeof(IActionRecorderEventService).FullName, new BaseActionRecorderEventService());
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~SiebelCASInfoProvider()
        {
            // Dispose only clears the listener reference and releases nothing native, so calling
            // it from the finalizer is harmless.
            Dispose();
        }

        /// <summary>
        /// What the CAS calls answer.
        /// </summary>
        public enum ResultCodes
        {
            InfoHandlerSuccess = 0
        }

        #region ISiebelCASInfoProvider Members

        /// <summary>
        /// Starts recording the user's actions that the automation server reports; -1 when there is
        /// no server.
        /// </summary>
        public int StartRecording(out string err)
        {
            err = null;
            ISSCASAutomation casServer = m_casListener.CASAutomationObject;
            if (casServer == null)
            {
                err = "no Siebel automation server";
                return -1;
            }
            if (!m_bRecording)
            {
                casServer.CASEvent += RecordCASEvent;
                m_bRecording = true;
            }
            return (int)ResultCodes.InfoHandlerSuccess;
        }

        /// <summary>
        /// Stops recording; the events not yet taken stay queued. A provider already disposed
        /// (its listener gone) records nothing more anyway.
        /// </summary>
        public int StopRecording(out string err)
        {
            err = null;
            if (m_bRecording && m_casListener != null && m_casListener.CASAvailable)
                m_casListener.CASAutomationObject.CASEvent -= RecordCASEvent;
            m_bRecording = false;
            return (int)ResultCodes.InfoHandlerSuccess;
        }

        private void RecordCASEvent(string casODS, string eventName, object args)
        {
            Record(casODS, eventName, ref args);
        }
        /// <summary>
        /// Get recording status
        /// </summary>
        /// <returns></returns>
        public bool IsRecording()
        {
            return m_bRecording;
        }

        /// <summary>
        /// Get the screen defination
        /// </summary>
        /// <param name="casODS"></param>
        /// <returns></returns>
        public string GetScreenDefinition(string casODS)
        {
            ISSCASAutomation pCASServer = m_casListener.CASAutomationObject;
            if (pCASServer == null)
            {
                debug.Warning("StartRecording() Could not locate automation server. Try again later.");
                return string.Empty;
            }
            string sContents = "", errMsg = "";
            // Mode 1 is sent as is; the error text is thrown away and only the contents are
            // returned.
            pCASServer.GetObjectContents(1, casODS, out sContents, out errMsg);
            return sContents;
        }

        #region CAS EVENT INFO
        /// <summary>
        /// Get the last event
        /// </summary>
        /// <param name="ods"></param>
        /// <param name="eventName"></param>
        /// <param name="args"></param>
        public void GetLastCASInfo(out string casODS, out string eventName, out object args)
        {

            //ref To caller
            casODS = null;
            eventName = null;
            args = null;
            // When the queue is empty, all three outputs stay null and the caller sees no pending
            // event.
            if (eventQueue.Count > 0)
            {
                EventInfo evt = (EventInfo) eventQueue.Dequeue();
                casODS = evt.ods;
                eventName = evt.eventName;
                args = evt.pArgs;
            }
        }
        #endregion

        /// <summary>
        /// Call sinebel CAS submit
        /// </summary>
        /// <param name="casODS"></param>
        /// <param name="method"></param>
        /// <param name="args"></param>
        /// <param name="retVal"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public int Submit(string casODS,
                          string method,
                          object args,
                          out object retVal,
                          out string err)
        {
            debug.Verbose("CAS Request Submit - {0}", casODS);
            int hr = 0;
            retVal = null;
            err = null;
            // The CASAutomationObject getter retries the lookup, but it can still return null.
            ISSCASAutomation casAuto = m_casListener.CASAutomationObject;
            if (casAuto == null)
            {
                debug.Warning("Submit() Could not locate automation server. Try again later.");
                err = "Could not locate automation server.";
                return -1;
            }
			// The first Submit also sets a 30-second timeout; any error from that call is
			// overwritten by the Submit below.
			if(m_bIsTimeOutCalled == false)
			{
				casAuto.SetSubmitTimeout(30, out err);
				m_bIsTimeOutCalled = true;
			}
			hr = casAuto.Submit(casODS, method, args, out retVal, out err);

            debug.Verbose("CAS Request Submit. method:" + method + " err:" + err );
            return hr;
        }

        /// <summary>
        /// set request to sime out
        /// </summary>
        /// <param name="timeOut"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int SetSubmitTimeout(int timeOut, out string errMsg)
        {
            errMsg = null;
            debug.Verbose("CAS Setting SubmitTimeout");
            return m_casListener.CASAutomationObject.SetSubmitTimeout(timeOut,out errMsg);
        }

        /// <summary>
        /// Get the ODS from a HTML element ID
        /// </summary>
        /// <param name="htmlId"></param>
        /// <param name="casODS"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public int GetObjectFromId(string htmlId, out string casODS, out string err)
        {
            ISSCASAutomation casAuto = m_casListener.CASAutomationObject;
            if (casAuto == null)
            {
                casODS = null;
                err = "Could not locate automation server.";
                return -1;
            }
            return casAuto.GetObjectFromId(htmlId, out casODS, out err);
        }

        /// <summary>
        /// Get the object contents
        /// </summary>
        /// <param name="nMode"></param>
        /// <param name="casODS"></param>
        /// <param name="casContentXML"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int GetObjectContents(int nMode, string casODS, out string casContentXML, out string errMsg)
        {
            ISSCASAutomation casAuto = m_casListener.CASAutomationObject;
            if (casAuto == null)
            {
                casContentXML = null;
                errMsg = "Could not locate automation server.";
                return -1;
            }
            return casAuto.GetObjectContents(nMode, casODS, out casContentXML, out errMsg);
        }

        /// <summary>
        /// Get Object definations
        /// </summary>
        /// <param name="ver"></param>
        /// <param name="caseDefnXML"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int GetObjectDefinitions(string ver, out string caseDefnXML, out string errMsg)
        {
            ISSCASAutomation casAuto = m_casListener.CASAutomationObject;
            if (casAuto == null)
            {
                caseDefnXML = null;
                errMsg = "Could not locate automation server.";
                return -1;
            }
            return casAuto.GetObjectDefinitions(ver, out caseDefnXML, out errMsg);
        }

        /// <summary>
        /// Get the cas object from html id
        /// </summary>
        /// <param name="htmlId"></param>
        /// <param name="casODS"></param>
        /// <param name="err"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        public string GetObjectFromIDHelper(string htmlId, out string casODS, out string err, out int ret)
        {
            casODS = null;
            err = null;
            // -100 is a placeholder; ret, casODS and err are never filled by this method, and only
            // the return value carries the ODS.
            ret = -100;
			
			GetObjectFromIdChannelHelper helper = new GetObjectFromIdChannelHelper(m_casListener.CASAutomationObject, htmlId);
			System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(helper.ThreadSent));
			thread.Name = "GetObjectFromIDHelper Thread";
			// Runs the lookup on a new thread and blocks until it finishes, so it is effectively
			// synchronous.
			thread.Start();
			thread.Join();
			return helper.ODS;
        }

        /// <summary>
        /// Get the cas object from html id by switching to the base channel
        /// </summary>
        /// <param name="htmlId"></param>
        /// <param name="casODS"></param>
        /// <param name="err"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        public string GetObjectFromIDHelper1(string htmlId, out string casODS, out string err, out int ret)
        {
            casODS = null;
            err = null;
            ret = -100;
            // Off the base channel, this throws a ChannelSwitchException so the channel layer can
            // rerun the helper there; on the base channel it returns null.
            if (!TestContext.GetBaseChannel().IsCurrentChannel())
                throw new ChannelSwitchException(new GetObjectFromIdChannelHelper(m_casListener.CASAutomationObject, htmlId));
            return null;
        }

		/// <summary>
		/// Helper class for GetObjectFromId
		/// </summary>
		public class GetObjectFromIdChannelHelper : ChannelRunnable
		{
			static FtDebug debug = new FtDebug("SiebelDomain");
			public string HtmlID;
			public int    ReturnValue;
			public string ODS;
			public string Error;
			ISSCASAutomation m_casAutomation;

			public GetObjectFromIdChannelHelper(ISSCASAutomation casAutomation, string htmlID)
			{
				HtmlID = htmlID;
				m_casAutomation = casAutomation;
			}
			public void ThreadSent()
			{
				Send();
			}
			public override object Send()
			{
				// Post-decrement in the loop condition allows up to six attempts in total (5, 4,
				// 3, 2, 1, 0), stopping at the first zero return.
				int tryCount = 5;
                do
                {
	   				debug.Debug("GetObjectFromIdChannelHelper Thread:" + System.Threading.Thread.CurrentThread.Name);
                    ReturnValue = m_casAutomation.GetObjectFromId(HtmlID, out ODS, out Error);
                    debug.Debug("GetObjectFromIdChannelHelper for:" + HtmlID + " ods:" + ODS + " err:" + Error + "ret:" + ReturnValue + " try:" + tryCount);
                    if (ReturnValue == 0) break;
                } while (tryCount-- > 0);
				// After all attempts fail, this holds the last attempt's output.
				return ODS;
			}
		}
        /// <summary>
        /// Obtain the root object name.
        /// </summary>
        /// <param name="casODS"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public int GetRootObject(out string casODS, out string err)
        {
            // Returns -1 without calling anything when no automation server can be found.
            int retVal = -1;
            casODS = null;
            err = null;
            ISSCASAutomation casServer = m_casListener.CASAutomationObject;
            if (casServer != null)
            {
                retVal = casServer.GetRootObject(out casODS, out err);
            }
            return retVal;
        }

        /// <summary>
        /// Last error from CAS <see cref="ISSCASAutomation"/>
        /// </summary>
        /// <returns></returns>
        public string GetLastError()
        {
            string errMsg = null;
            m_casListener.CASAutomationObject.GetLastError(out errMsg);
            return errMsg;
        }

        /// <summary>
        /// Check if the MSHTML web page is completed rendering
        /// </summary>
        /// <returns></returns>
        public bool IsDocumentComplete()
        {
            ISSCASAutomation pCASServer = m_casListener.CASAutomationObject;
            // Reading the property may start a search for CAS as a side effect; the value itself
            // is not used.
            return m_casListener.IsDocumentComplete();
        }
        #endregion

        /// <summary>
        /// Clear event queue
        /// </summary>
        public void ClearCASInfo()
        {
            m_eventName = null;
            m_args = null;
            m_casODS = null;
            eventQueue.Clear();
        }

        /// <summary>
        /// Complete CAS setup
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="frmName"></param>
        public void AttachCAS(int hWnd, string frmName)
        {
            debug.Verbose("Attach to CAS requested for {0} : {1}", hWnd, frmName);
            // Reading the property only triggers a lazy search for CAS; nothing else is attached.
            ISSCASAutomation pCASServer = m_casListener.CASAutomationObject;
        }

        /// <summary>
        /// Detach CAS
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="frmName"></param>
        public void DetachCAS(int hWnd, string frmName)
        {
            debug.Verbose("Detach from CAS requested for {0} : {1}", hWnd, frmName);
            // Uses CASAvailable, not CASAutomationObject, so detaching never triggers a fresh
            // search.
            if (m_casListener.CASAvailable)
            {
                m_casListener.DetachCASObject();
            }
        }

        /// <summary>
        /// Get connecetd browser
        /// </summary>
        /// <returns></returns>
        public object GetConnectedBrowser()
        {
            return m_casListener.ConnectedBrowser;
        }

        /// <summary>
        /// Implement IDisposable
        /// </summary>
        public void Dispose()
        {
            m_casListener = null;
        }

        /// <summary>
        /// Capture CAS event
        /// </summary>
        /// <param name="casODS"></param>
        /// <param name="eventName"></param>
        /// <param name="pArgs"></param>
        private void Record(string casODS, string eventName, ref System.Object pArgs)
        {
            debug.Verbose("CAS Record Event: ODS:" + casODS + " Event:" + eventName);

            m_casODS = casODS;
            m_eventName = eventName;
            m_args = pArgs;
            IActionRecorderEventService recSvc = (IActionRecorderEventService)ServiceBroker.GetServiceBroker().FindService(typeof(IActionRecorderEventService).FullName);
            // Events are queued only while the recorder runs; otherwise only the latest event
            // fields are kept.
            if (recSvc.IsRecorderRunning())
            {
                PushEvent(casODS, eventName, pArgs);

                // Tell the PELMEVAN Recorder that the siebel event is pending and to come get it.
                recSvc.SetPendingEventsDomain("Siebel");
            }
        }

        /// <summary>
        /// Push a CAS event into the queue, for eventually delivery by the Siebel event observer.
        /// </summary>
        /// <param name="ods"></param>
        /// <param name="eventName"></param>
        /// <param name="pArgs"></param>
        private void PushEvent(string ods, string eventName, object pArgs)
        {
            eventQueue.Enqueue(new EventInfo(ods, eventName, pArgs));
        }
    }
}
