/*
 * Presents a WPF ToolBarTray with the same "ToolBar" role as its toolbars and lists each toolbar
 * in the tray as a child proxy, in collection order.
 */
using System;
using System.Windows.Controls;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Net.Wpf
{

/// <summary>
/// <p>Base .NET proxy class for .NET ToolBarTray class..</p> 
/// </summary>
public class ToolBarTrayProxy : FrameworkElementProxy
    {

    public ToolBarTrayProxy(NetTestDomainImplementation domain, IChannel channel,object theTestObject)
		: base(domain,channel, theTestObject)
	{

	}

    public override string GetRole()
    {
        return "ToolBar";
    }

    public override ProxyTestObject[] GetChildren()
    {
        System.Collections.ObjectModel.Collection<ToolBar> toolBarsCollection = ((ToolBarTray)theTestObject).ToolBars;
        System.Collections.Generic.IEnumerator<ToolBar> childrenEnum = toolBarsCollection.GetEnumerator();
        // The array is sized to Count up front and filled by index as the enumerator advances;
        // each ToolBar becomes a proxy from the domain over this proxy's channel.
        ProxyTestObject[] children = new ProxyTestObject[toolBarsCollection.Count];
        int index = 0;
        while (childrenEnum.MoveNext())
        {
            ToolBar child = childrenEnum.Current;
            children[index++] = domain.GetProxy(child, channel);
        }//while
        return children;
    }

}
}
