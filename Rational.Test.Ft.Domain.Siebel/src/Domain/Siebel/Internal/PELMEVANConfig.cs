/*
 * Reads and writes per-user settings stored as values under one registry subkey of
 * HKEY_CURRENT_USER, whose path is fetched once into a static field. The readers fall back to the
 * caller's default when the subkey or value is missing or unreadable, logging any exception as a
 * warning. The writer creates the subkey when it is absent. The boolean properties build on
 * GetIntValue and count only the value 1 as on.
 */
using System;
using Microsoft.Win32;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel.Internal
{
	//PELMEVAN Settings class to read Registry settings on PELMEVAN Perpective settings
	public class PELMEVANConfig
	{
		static string PELMEVAN_REGISTRY_KEY = Rational.Test.Ft.Services.FtInstallOptions.GetPelmevanRegistryKey();
		static FtDebug debug = new FtDebug("SiebelDomain");
		
		// Name of the registry key to which change is affected
		public const string SIEBEL_CAS_SUBMIT_TIMEOUT = "rational.test.ft.siebel.cas_submit_timeout";	
		public const string SIEBEL_DEBUG_USEODS	= "rational.test.ft.siebel.useods";
		
		public static int GetIntValue(string keyName , int defaultValue)
		{
			int retVal = defaultValue;
			
			try
			{
				RegistryKey rkey = Registry.CurrentUser.OpenSubKey(PELMEVAN_REGISTRY_KEY);
				if (rkey != null) {
					object regVal = rkey.GetValue(keyName);
					if (regVal != null) {
						// A value not stored as an integer makes this cast throw, so the catch
						// below returns the default.
						retVal = (int)regVal;
					}
				}
			} catch (Exception e) {
				debug.Warning("GetIntValue - Error trying to get value from registry. ", e.Message);
				retVal = defaultValue;
			}
				
			return retVal;
		}
		
		public static string GetStringValue(string keyName , string defaultValue)
		{
			string retVal = null;
			
			try
			{
				RegistryKey rkey = Registry.CurrentUser.OpenSubKey(PELMEVAN_REGISTRY_KEY);
				if (rkey != null) {
					// A value that is not a string gives null here, so the default is used.
					retVal = rkey.GetValue(keyName) as string;
				}
			} catch (Exception e) {
				debug.Warning("GetStringValue - Error trying to get value from registry. ", e.Message);
			}

			if(retVal == null || retVal == String.Empty)	
			{
				retVal = defaultValue;
			}
				
			return retVal;
		}
	
		public static void SetStringValue(string keyName, string val)
		{
			try
			{
				RegistryKey hklm = Registry.CurrentUser;
				// The subkey is opened writable; it is created only if it does not exist.
				RegistryKey key = hklm.OpenSubKey(PELMEVAN_REGISTRY_KEY, true);
				if (key == null) {
					key = hklm.CreateSubKey(PELMEVAN_REGISTRY_KEY);
				}
				key.SetValue(keyName, val);
			} catch(Exception e) {
				debug.Warning(
					"Error trying to update registry. Key {0} Value {1} : {2}", 
					keyName, val, e.Message);
			}
		}
		
		/// <summary>
		/// Whether applets go into the object map: only when the value MapSiebelApplet is 1.
		/// </summary>
		public static bool MapSiebelApplet
		{
			get { return GetIntValue("MapSiebelApplet", 0) == 1; }
		}

		public static bool UseUINameInScript 
		{
			get {
				// A missing value gives the default 0, so the result is false.
				int useUIName = GetIntValue("UINameInScript",0);
				return (useUIName == 1) ? true : false;
			}
		}				
	}
}
