/*
 * Wraps a Siebel currency control whose popup applet can be open or closed, and sends each action
 * through Submit using the wrapper's ODS. The IsOpen property drives two decisions. While the
 * popup is open, GetDataDrivableCommand offers no SetText and GetChildren exposes the owned
 * objects of the underlying applet. While it is closed, the control has no children. Query methods
 * return -1, null or an empty string when the wrapper or the result is missing.
 */
using System;

using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel
{
  public class SiebCurrencyProxy : SiebelObjectProxy
  {
    public SiebCurrencyProxy( SiebelTestDomainImplementation domain, IChannel channel, object theObject ) : base(domain,channel,theObject)
    {
      Log("SiebCurrencyProxy created:"+GetObjectClassName());
    }
    
    public override string GetTestObjectClassName()
    {
      return SIEBCURRENCYOBJECT_CLASSNAME;
    }

    public override bool IsEnabled()
    {
      // Unboxing cast: throws if IsEnabled comes back null or is not a bool.
      return (bool)GetProperty("IsEnabled");
    }

    public override bool IsShowing()
    {
      return true;
    }
      
    public override MethodSpecification GetDataDrivableCommand()
    {
      string x=GetProperty("Text") as string;
      if (x==null) x="";
      // Convert.ToBoolean maps a null IsOpen to false, so an unknown state counts as closed and
      // SetText is offered.
      if (!Convert.ToBoolean(GetProperty("IsOpen"))) // If applet open, dont return - 'setText'        
        return MethodSpecification.ProxyMethod(this,"SetText",MethodSpecification.DatapoolRef(x));
      return null;
    }

    public override ProxyTestObject[] GetChildren()
    {
        Log("GetChildren - ");
        // Uses the same conversion, so a null IsOpen yields an empty child array.
        if (Convert.ToBoolean(GetProperty("IsOpen")))
            // when applet is open, OWN WO is the underlying 
            // APPLET WO - for quering CHILDREN.
            return PvtGetOwnedObjects(); 
        else return new ProxyTestObject[0];
    }

    public void SetText(string Text)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCurrency::SetText testObj is null. returning");
        return;
      }
      Submit(sWrapper.ODS,"SetText",new object[] {Text});
    }

    public void OpenPopup()
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCurrency::OpenPopup testObj is null. returning");
        return;
      }
      // OpenPopup sends null rather than an argument array.
      Submit(sWrapper.ODS,"OpenPopup",null);
    }   

    public void ClosePopup()
    {
        SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
        if (sWrapper==null)
        {
            Log("SiebCurrency::ClosePopup testObj is null. returning");
            return;
        }
        Submit(sWrapper.ODS,"ClosePopup",null);
        
        // SetText after closing SRDetail Applet fails..
        SiebApplicationProxy sAppProxy = GetTopParent() as SiebApplicationProxy;
        // The top parent may not be a SiebApplicationProxy; in that case Sync is skipped, but
        // focus is still cleared.
        if (sAppProxy != null)
            sAppProxy.Sync();
        // Runs on every successful close, whether or not Sync ran.
        ClearFocus();
    }   

    public int GetClassCount(string ClassName)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCurrency::GetClassCount testObj is null. returning");
        // -1 means no count could be obtained, both here and when Submit returns null. A real
        // count must be a boxed int, or the cast throws.
        return -1;
      }
      object result=Submit(sWrapper.ODS,"GetClassCount",new object[] {ClassName});
      if (result==null) return -1;
      return (int) result;
    }

    public string GetRepositoryNameByIndex(string ClassName, int Index)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCurrency::GetRepositoryNameByIndex testObj is null. returning");
        return null;
      }
      object result=Submit(sWrapper.ODS,"GetRepositoryNameByIndex",new object[] {ClassName,Index});
      if (result==null) return null;
      return (string) result;
    }   
       
    public string GetRepositoryName(string ClassName, string UIName)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCurrency::GetRepositoryName testObj is null. returning");
        return null;
      }
      object result=Submit(sWrapper.ODS,"GetRepositoryName",new object[] {ClassName,UIName});
      // Unlike GetRepositoryNameByIndex, a null result gives string.Empty here rather than null,
      // so callers must check for both.
      if (result==null) return string.Empty;
      return (string) result;
    }   

    public void ProcessKey(string KeyName)
    {
      // The version check runs before the wrapper check. If compareVersion against siebel77Version
      // is zero or below, this throws SiebelInvalidMethodException even when the wrapper is
      // missing.
      if (compareVersion(SiebelWrapperObject.GetVersion(),siebel77Version) <= 0)
        throw new SiebelInvalidMethodException(string.Format("ProcessKey() API is supported only from Siebel 7.8 onwards for SiebCurrency Control"));

      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCurrency::ProcessKey testObj is null. returning");
        return;
      }
      Submit(sWrapper.ODS,"ProcessKey",new object[] {KeyName});
    }   


    /// <summary>
    /// Includes IsOpen, which GetDataDrivableCommand and GetChildren read to decide their
    /// behaviour.
    /// </summary>
    private static object[] m_properties=
      new object[] { "ClassName",
        "RepositoryName",
        "UIName",
        "IsEnabled",
        "IsRequired",
        "Text",
        "CurrencyCode",
        "ExchangeDate",
        "Amount",
        "IsOpen"
                   };
    /// <summary>
    /// A single five-column row returned by GetDataMethods, shared by every instance.
    /// </summary>
    protected static string[,] m_defaultTextDataMethods = {{"Text", "Text", "text", "Visible Text", "0"}};

    protected override object[] GetPropertyNames()
    {
      return m_properties;
    }

    protected override string[,] GetDataMethods() { return m_defaultTextDataMethods; }
  }
}
