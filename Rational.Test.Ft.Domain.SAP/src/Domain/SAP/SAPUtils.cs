/*
 * Finds the running SAP GUI scripting engine and keeps it in a static cache shared by every caller
 * through the single Instance. GetScriptingEngine searches the COM running object table for the
 * entry named "SAPGUI", first adjusting the SAP scripting registry settings, and obtains the
 * engine through a late-bound call; SAPGuiVersion reads the version from the cached engine.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections;
using Microsoft.Win32;

using Rational.Test.Ft.Util;


namespace Rational.Test.Ft.Domain.SAP
{
	// One place for all sapUtils functions in one class
	public class SAPUtils
	{
		private static SAPUtils saputils = new SAPUtils();
		/// <summary>
		/// Static cache; Application fills it on first use and returns it afterward, retrying the
		/// lookup while it stays null.
		/// </summary>
		private static Interop.SAPScripting.GuiApplication SAPApp = null;
		public SAPUtils()
		{
		}

		public static SAPUtils Instance
		{
			get 
			{
				return saputils;
			}
		}

		[DllImport("ole32.dll")]
		private static extern uint GetRunningObjectTable (uint reserved, out UCOMIRunningObjectTable rot);
 
		[DllImport("ole32.dll")]
		private static extern uint CreateBindCtx (uint reserved, out UCOMIBindCtx pBindctx); 

		protected static FtDebug debug  = new FtDebug("SAPDomain");
		private static Hashtable cacheControl = new Hashtable();


        public Interop.SAPScripting.GuiApplication Application
        {
            get
            {
                if (SAPApp != null)
                {
                    return SAPApp;
                }
                return SAPApp = GetGuiApplication();
            }
        }


        public Interop.SAPScripting.GuiApplication GetGuiApplication()
        {
            SAPApp = GetScriptingEngine();

            return SAPApp;
        }
        /// <summary>
        /// Every moniker named "SAPGUI" is bound and no loop break follows, so the last match wins;
        /// with none, the previously cached engine, possibly null, is returned.
        /// </summary>
        public Interop.SAPScripting.GuiApplication GetScriptingEngine()
        {
            UCOMIRunningObjectTable RunningObjectTable = null;
            GetRunningObjectTable(0, out RunningObjectTable);
            
            if (RunningObjectTable != null)
            {
                UCOMIEnumMoniker MonikerEnumerator = null;
                RunningObjectTable.EnumRunning(out MonikerEnumerator);
                int NbrOfElts = -1;
                UCOMIMoniker[] Moniker = new UCOMIMoniker[1];

                // The enumerator stops on a failure HRESULT or when no moniker was returned.
                while (MonikerEnumerator.Next(1, Moniker, out NbrOfElts) >= 0 && NbrOfElts > 0)
                {
                    UCOMIBindCtx BindContext;
                    CreateBindCtx(0, out BindContext);
                    string DisplayName;
                    Moniker[0].GetDisplayName(BindContext, null, out DisplayName);
                    if (DisplayName == "SAPGUI")
                    {
                        ManipulateSecurity();
                        object objEngine;
                        RunningObjectTable.GetObject(Moniker[0], out objEngine);
                        SAPApp = (Interop.SAPScripting.GuiApplication)objEngine.GetType().InvokeMember("GetScriptingEngine", BindingFlags.InvokeMethod, null, objEngine, null);                        
                    }
                }

            }
            return SAPApp;
        }

		public bool isConnected(object SAPAppObj)
		{
				if (SAPAppObj == null)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Only writes registry values that are present with the listed values: UserScripting 0
		/// becomes 1 in both hives, and WarnOnAttach and WarnOnConnection 1 become 0 in the current
		/// user hive. Absent values take defaults that cause no write, and failures are only
		/// logged.
		/// </summary>
		public void ManipulateSecurity()
		{
			try
			{
				RegistryKey sapSecurityKeyLM=Registry.LocalMachine.OpenSubKey(
					@"SOFTWARE\SAP\SAPGUI Front\SAP Frontend Server\Security",
					true);

				if(sapSecurityKeyLM!=null)
				{
					if(sapSecurityKeyLM.GetValue("UserScripting",1).Equals(0))
					{
						sapSecurityKeyLM.SetValue("UserScripting",1);
					}
				}
				else
				{
					debug.Error("Could not open SAP Security in HKLM");
				}

				RegistryKey sapSecurityKeyCU=Registry.CurrentUser.OpenSubKey(
					@"SOFTWARE\SAP\SAPGUI Front\SAP Frontend Server\Security",
					true);

				if(sapSecurityKeyCU!=null)
				{
					if(sapSecurityKeyCU.GetValue("UserScripting",1).Equals(0))
					{
						sapSecurityKeyCU.SetValue("UserScripting",1);
					}
					if(sapSecurityKeyCU.GetValue("WarnOnAttach",0).Equals(1))
					{
						sapSecurityKeyCU.SetValue("WarnOnAttach",0);
					}
					if(sapSecurityKeyCU.GetValue("WarnOnConnection",0).Equals(1))
					{
						sapSecurityKeyCU.SetValue("WarnOnConnection",0);
					}
				}
				else
				{
					debug.Error("Could not open SAP Security in HKCU");
				}
			}
			catch(Exception ex)
			{
				if(ex is System.Security.SecurityException)
				{
					debug.Warning("Security Exception trying to access SAP Scripting registry: " + ex.ToString());
				}
				else
				{
					debug.Error("Exception trying to access SAP Scripting registry: " + ex.ToString());
				}
			}
		}

        public static int SAPGuiVersion()
        {
            // Parses the first three characters of the major version text, so "7600" gives 760;
            // text shorter than three characters throws.
            return int.Parse(((Interop.SAPScripting._Dsapfewse)SAPUtils.Instance.Application).MajorVersion.ToString().Substring(0, 3));
        }
    }
	
}
