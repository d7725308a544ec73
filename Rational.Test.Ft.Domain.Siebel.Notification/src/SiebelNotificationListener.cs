using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel.Internal

{
	[Guid("2FCF3160-B5C0-4611-BEBE-BCFD115ED67C"),
	InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ISiebelNotificationListener
		{
		// Initializes the component and asks CAS to attach to the application.  
		// @parm int hWnd -- handle of the main frame of the application to attach to.
		// @parm string frmName -- name of that frame.
		int Init( int hWnd, string frmName );

		// Releases the component and asks CAS to detach. 
		int Destroy();
		} 


	[Guid("F634F97D-F600-460d-827A-0D1A279B8BA5"),
	ClassInterface (ClassInterfaceType.None)]
	public class SiebelNotificationListener : ISiebelNotificationListener
	{
		private const string REGKEY_CAS = @"SOFTWARE\Siebel Systems, Inc.\Client Automation Services\CASNotifier";

		/// <summary>
		/// Event to inform that Siebel has been started
		/// </summary>
		private const int CASATTACH_EVENT = 100;

		/// <summary>
		/// Event to inform that Siebel has been stopped
		/// </summary>
		private const int CASDETACH_EVENT = 101;

		/// <summary>
		/// The same message string must be registered by the listening service, since
		/// RegisterWindowMessage returns one id per string within a session.
		/// </summary>
		private static uint IVORYMSG = RegisterWindowMessage("IvoryEvent");
		private static IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);

#pragma warning disable 414
		private int m_hWnd;
		private string m_frmName;
#pragma warning restore 414

		[DllImport("user32.dll", SetLastError=true, CharSet=CharSet.Auto)]
		private static extern uint RegisterWindowMessage(string lpString);

		[DllImport("user32.dll", SetLastError=true)]
		private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        
		[DllImport("user32.dll", SetLastError=true)]
		private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

		static Rational.Test.Ft.Util.FtDebug debug = new FtDebug("SiebelDomain");

		public SiebelNotificationListener()
		{
		}
		
		/// <summary>
		/// Init
		/// </summary>
		/// <param name="hWnd">handle of the application's main frame</param>
		/// <param name="frmName">name of the application's main frame</param>
		/// <returns>0</returns>
		public int Init( int hWnd, string frmName)
		{
			m_hWnd    = hWnd;
			m_frmName = frmName;

			// Send ATTACH Event to CAS to inform started
			debug.Verbose("Request Attach to CAS : 0x{0:x} {1}", m_hWnd, m_frmName);

			AttachCAS(m_hWnd, m_frmName);
             
			// Always returns 0, whether or not the broadcast was posted.
			return 0;
		}

		/// <summary>
		/// Destroy
		/// </summary>
		/// <returns>0</returns>
		public int Destroy()
		{
			// Send DETACH Event to CAS to inform shuts down
			debug.Verbose("Request DETACH from CAS");
			DetachCAS();

			return 0;
		}


		/// <summary>
		/// inform CAS that Siebel started
		/// </summary>
		private void AttachCAS(int hWnd, string frmName)
		{
			uint pid;

			// The return value is ignored; if hWnd is not a valid window, pid is left at 0 and an
			// attach for process 0 is still broadcast.
			GetWindowThreadProcessId(new IntPtr(hWnd), out pid);
			// The process id travels in lParam; PostMessage returns without waiting for any
			// receiver.
			PostMessage(HWND_BROADCAST,IVORYMSG,new IntPtr(CASATTACH_EVENT),new IntPtr(pid));
		}
        
		/// <summary>
		/// inform CAS that Siebel shuts down
		/// </summary>
		private void DetachCAS()
		{
			// Detach carries no process id, so receivers cannot tell which client stopped.
			PostMessage(HWND_BROADCAST,IVORYMSG,new IntPtr(CASDETACH_EVENT),IntPtr.Zero);
		}


		[ComRegisterFunction]
		public static void RegisterFunction(Type t)
		{
			RegistryKey theKey       = Registry.LocalMachine;
			RegistryKey cascomKey    = theKey.OpenSubKey(REGKEY_CAS, true);
			// The subkey name is the class GUID in upper case inside braces, e.g.
			// {F634F97D-F600-460D-827A-0D1A279B8BA5}; unregistration builds the same string so it
			// can find the key to delete.
			String      thisComKey   = @"{" + t.GUID.ToString().ToUpper() + @"}";

			// Registration is skipped silently when the service's key does not exist; nothing is
			// created above it.
			if ( cascomKey != null )
			{
				RegistryKey thisCOMKey = cascomKey.CreateSubKey(thisComKey);
				if(thisCOMKey != null)
				{
					thisCOMKey.Close();
				}

				cascomKey.Close();
			}
			theKey.Close();
		}

		[ComUnregisterFunction]
		public static void UnregisterFunction(Type t)
		{
			RegistryKey theKey     = Registry.LocalMachine;
			RegistryKey cascomKey  = theKey.OpenSubKey(REGKEY_CAS,true);
			String      thisComKey = @"{" + t.GUID.ToString().ToUpper() + @"}";

			if ( cascomKey != null )
			{
				// Passing false means a missing subkey is not an error, so unregistering twice
				// does not throw.
				cascomKey.DeleteSubKey(thisComKey,false);
				cascomKey.Close();
			}
			theKey.Close();
		}
	}
}
