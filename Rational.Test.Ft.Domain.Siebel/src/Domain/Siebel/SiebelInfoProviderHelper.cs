/*
 * Connects to the Siebel CAS information provider and normalizes the ODS XML strings it produces.
 * The provider is taken from an ISiebelCASListener stored in the current AppDomain's data under a
 * fixed key, then cached in a static field. GetODS uses the provider to map an HTML element id to
 * an ODS string and returns null on any failure. GetSiebelApplicationName and FixApplicationName
 * keep RepositoryName filled: an empty value is replaced by the stored default name, and a present
 * value is saved as the new default.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Xml;
using Rational.Test.Ft.Domain.Siebel.Internal;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel
{
  public class SiebelInfoProviderHelper
  {
    /// <summary>
    /// Cached provider shared by all callers. While it is null, every call looks it up again.
    /// </summary>
    private static ISiebelCASInfoProvider m_sblInfoPrv = null; //IUnknown..
    private static FtDebug debug = new FtDebug("SiebelDomain");
    
    public SiebelInfoProviderHelper()
    {
    }
    
    /// <summary>
    /// Gets SiebelCASInfoProvider interface pointer from the 
    /// Marshalhelper passed behind the appdomain DATA.. 
    /// </summary>
    /// <returns></returns>
    public static ISiebelCASInfoProvider GetSiebelCASInfoProvider()
    {
      if (m_sblInfoPrv != null)
        return m_sblInfoPrv;
      // If the key is absent or its value is not an ISiebelCASListener, the cache stays null and
      // null is returned.
      ISiebelCASListener listener = AppDomain.CurrentDomain.GetData("SiebelCASProviderMarshalHelper") as ISiebelCASListener;
      if (listener != null)
        m_sblInfoPrv = listener.GetCASInfoProvider();
      return m_sblInfoPrv;
    }

    public static string GetODS(string htmlId, bool bRecording)
    {
        try { 
          debug.Verbose("SiebelInfoProviderHelper::GetODS, Htmlid:" + htmlId);
          ISiebelCASInfoProvider spInfoProvider = GetSiebelCASInfoProvider();
          if (spInfoProvider == null)
          {
          debug.Verbose("SiebelInfoProviderHelper:: SiebelCASInfoProvider is not Found.. return NULL");
          return null;
          }

          String casODS = null;
          debug.Verbose("Handle the exception for Radio Button ");
          if (htmlId != null && (casODS == null || casODS == string.Empty))
          {
            string cls = null;
          //get the ODS from HtmlId... irrespective of the application Name..
            if (htmlId!=null && htmlId.Trim().Length > 0)
            {
              spInfoProvider.GetObjectFromId(htmlId, out casODS, out cls);
            }
          }
          return casODS;
        }
        catch (Exception e)
        {
          // Any exception, including one from the provider call, is logged and becomes null, which
          // callers treat like a missing ODS.
          debug.Verbose("SiebelInfoProviderHelper:: message = " + e.Message + " \n StackTrace =" + e.StackTrace);
          return null;
        }
    }

    /// <summary>
    /// Malformed XML makes LoadXml throw XmlException out of this method, since only a finally
    /// block follows.
    /// </summary>
    public static string GetSiebelApplicationName(string casODS)
    {
      XmlDocument odsDoc = new XmlDocument();
      // A null resolver stops the parser from fetching external resources such as DTDs.
      odsDoc.XmlResolver = null;
	  try
	  {		  
		  odsDoc.LoadXml(casODS);
		  XmlElement xmlElement = odsDoc.DocumentElement;
		  if (xmlElement == null)
		  {
			  return casODS;
		  }
		  // Add RepositoryName
		  string appName = xmlElement.GetAttribute("RepositoryName");
		  // GetAttribute returns an empty string when the attribute is absent, so both the absent
		  // and the empty case take this branch and get the stored default.
		  if (appName == null || appName == string.Empty)
		  {
			  // get it from the Registry if present..
			  xmlElement.SetAttribute("RepositoryName", GetSiebelApplicationNameFromRegistry("Siebel Universal Agent"));
		  }
		  else
		  {
			  debug.Debug("GetSiebelApplicationName : Repository Name: {0}", appName);
			  SetSiebelApplicationNameInRegistry(appName);
		  }
		  // Serialization writes empty elements with a space before the slash. Removing it turns
		  // <Ctrl a="x" /> into <Ctrl a="x"/>.
		  return odsDoc.OuterXml.Replace(" />", "/>");
	  }
	  finally
	  {
	  	odsDoc = null;
	  }
    }
    
    /// <summary>
    /// Ensure that Application name is filled in..
    /// </summary>
    /// <param name="casODS"></param>
    /// <returns></returns>
    public static XmlNode FixApplicationName(XmlNode casODS)
    {
      try
      {
        // If the node is not an XmlElement, this cast throws; the catch logs the error and the
        // node is returned unchanged.
        XmlElement xmlElement = (XmlElement)casODS;
        string appName = xmlElement.GetAttribute("RepositoryName");
        if (appName == null || appName == string.Empty || appName.Length == 0)
        {
          // get it from the Registry if present..
          xmlElement.SetAttribute("RepositoryName", GetSiebelApplicationNameFromRegistry("Siebel Universal Agent"));
        }
        else
          SetSiebelApplicationNameInRegistry(appName);
      }
      catch (Exception E)
      {
        debug.Error("Exception when fixing application name : " + E.Message);
      }
      return casODS;
    }

    private static string GetSiebelApplicationNameFromRegistry(string defaultValue)
    {
      string name = null;
      try
      {
        // Reads DefaultSiebelApplicationName from PELMEVANConfig, passing the caller's default.
        name = PELMEVANConfig.GetStringValue("DefaultSiebelApplicationName", defaultValue);
      }
      catch (Exception E)
      {
        debug.Warning ("GetSiebelApplicationNameFromRegistry - Error trying to get default application name from registry. " + E.Message);
      }
      debug.Verbose("Returning application name:{0}", name);
      // A null or empty name, including after a failed read, falls back to defaultValue.
      if (name == null || name.Length == 0)
        return defaultValue;
      return name;
    }

    /// <summary>
    /// Failures while saving the default are only logged, so the caller carries on.
    /// </summary>
    private static void SetSiebelApplicationNameInRegistry(string defaultValue)
    {
      try
      {
        PELMEVANConfig.SetStringValue ("DefaultSiebelApplicationName", defaultValue);
      }
      catch (Exception E)
      {
        debug.Error ("Error trying to set default application name in registry : {0} ", E.Message);
      }
    }
  
  }
}
