/*
 * Exposes a Siebel communications toolbar to test scripts as a proxy. Each action method casts the
 * wrapped test object to SiebelWrapperObject and sends a named command, with its arguments,
 * through Submit using that wrapper's ODS. When the wrapper is missing, each method logs and
 * returns without acting, and the string queries give null. Recorded Click commands are rewritten
 * to PerformAction. GetDataDrivableCommand turns the current Text into a datapool-driven SetText
 * call.
 */
using System;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel
{
  public class SiebCommunicationsToolbarProxy : SiebelObjectProxy
  {
    public SiebCommunicationsToolbarProxy(SiebelTestDomainImplementation domain,IChannel channel,object theObject):base(domain,channel,theObject)
    {
      Log("SiebCommunicationsToolbarProxy created:"+GetObjectClassName());
    }

    public override string GetTestObjectClassName()
    {
      return SIEBCOMMUNICATIONSTOOLBAROBJECT_CLASSNAME;
    }

    public override string GetRole()
    {
      return "ToolBar";
    }

    public override bool IsEnabled()
    {
      // Unboxing cast: throws if GetProperty returns null or a value that is not a bool.
      return (bool)GetProperty("IsEnabled");
    }

    public override bool IsShowing()
    {
      // Reported as showing unconditionally; the control's visibility is not queried.
      return true;
    }
      
    public override MethodSpecification GetDataDrivableCommand()
    {
      string x=GetProperty("Text") as string;
      // A missing or non-string Text becomes an empty string, so the datapool reference is always
      // built from a non-null value.
      if (x==null) x="";
      return MethodSpecification.ProxyMethod(this,"SetText",MethodSpecification.DatapoolRef(x));
    }

    protected override MethodSpecification GetMethodSpecification(string method,object[] args,ScriptCommandFlags flags)
    {
      // Playback of a recorded Click runs PerformAction below, which in turn sends Click to the
      // control with the button name.
      if (method=="Click") method="PerformAction";
      return base.GetMethodSpecification(method,args,flags);
    }

    public void SetText(string Text)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCommunicationsToolbar::SetText testObj is null. returning");
        return;
      }
      // The result of Submit is ignored, so a failed command is not reported here.
      Submit(sWrapper.ODS,"SetText",new object[] {Text});
    }   

    public string GetButtonTooltip(string ButtonName)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCommunicationsToolbar::GetButtonTooltip testObj is null. returning");
        return null;
      }
      object result=Submit(sWrapper.ODS,"GetButtonTooltip",new object[] {ButtonName});
      // A null result passes through as null; any other non-string result makes the following cast
      // throw InvalidCastException.
      if (result==null) return null;
      return (string) result;
    }   

    public void PerformAction(string ButtonName)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCommunicationsToolbar::Click testObj is null. returning");
        return;
      }
      Submit(sWrapper.ODS,"Click",new object[] {ButtonName});
    }   

    public void SelectWorkItem(int Item)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCommunicationsToolbar::SelectWorkItem testObj is null. returning");
        return;
      }
      // The work-item index is sent as a boxed int, and its range is not checked here.
      Submit(sWrapper.ODS,"SelectWorkItem",new object[] {Item});
    }   

    public string  GetButtonState(string ButtonName)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCommunicationsToolbar::GetButtonState testObj is null. returning");
        return null;
      }
      object result=Submit(sWrapper.ODS,"GetButtonState",new object[] {ButtonName});
      if (result==null) return null;
      return (string) result;     
    }   

    public void ShowButtonTooltip(string ButtonName)
    {
      SiebelWrapperObject sWrapper=theTestObject as SiebelWrapperObject;
      if (sWrapper==null)
      {
        Log("SiebCommunicationsToolbar::ShowButtonTooltip testObj is null. returning");
        return;
      }
      Submit(sWrapper.ODS,"ShowButtonTooltip",new object[] {ButtonName});
    }   

    /// <summary>
    /// Property names this proxy reports. The static array is returned by reference from
    /// GetPropertyNames, so a caller that modifies it changes the list for every instance.
    /// </summary>
    private static object[] m_properties=
      new object[] { "ClassName",
        "RepositoryName",
        "UIName",
        "IsVisible",
        "IsEnabled",
        "Text",
        "CurrentWorkItem",
        "WorkItemDuration",
        "MediaType",
        "Message"};

    protected override object[] GetPropertyNames()
    {
      return m_properties;
    }

  }
}
