using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net.Wpf;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Rational.Test.Ft.Domain.Net.Wpf
{

/// <summary>
/// <p>Default .NET proxy class for .NET System.Windows.Controls.ToolBar.</p> 
/// </summary>
[ThreadingModelAttribute(ThreadingModel.STA)]
public class ToolBarProxy : HeaderedItemsControlProxy
    {

    public ToolBarProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
		: base(domain, channel, theTestObject)
	{

	}

    public override string GetRole()
    {
        return "ToolBar";
    }

    /// <summary>
    /// Returns the spefified Location or ItemPath containing only one item that is at the specified 
    /// point. If this object is empty or there is no subitem at the specified point, an empty array is 
    /// returned.
    /// </summary>
    protected override ArrayList GetActionArgs(System.Drawing.Point point)
    {
        ArrayList subitems = new ArrayList();

        // The overflow button is checked first, so a point over it records as the "POPUP" location
        // instead of as an ordinary item.
        FrameworkElementAutomationPeer automationPeer = new FrameworkElementAutomationPeer((FrameworkElement)theTestObject);
        System.Collections.Generic.List<AutomationPeer> children = automationPeer.GetChildren();
        foreach (AutomationPeer child in children)
        {
            String automationId = child.GetAutomationId();
            // GetAutomationId can return null for a child with no id, so Equals is called on the
            // constant instead.
            if ("OverflowButton".Equals(automationId))
            {
                if (child.GetBoundingRectangle().Contains(WpfConverter.GetWpfPoint(point)))
                {
                    Location popupLocation = new Location("POPUP");
                    subitems.Add(popupLocation);
                    return subitems;
                }
            }
        }
        //else the overflow popup is not open or the point is not there

        Subitem subitem = GetSubitemAtPoint(WpfConverter.GetWpfPoint(point));
        // A point that hits neither the overflow button nor an item is handed to the base proxy,
        // which decides the fallback arguments.
        if (subitem != null)//if an item is fount inside the panel
        {
            subitems.Add(subitem);
        }
        else//pass the handling to parent proxy class
        {
            return base.GetActionArgs(point);
        }

        return subitems;
    }
	 
	 //overiden to add support for Location()
	protected override WpfSubitemInfo FindSubitem(Subitem subitem)
	{
		// Only the "POPUP" location is resolved here; any other location throws
		// SubitemNotFoundException, and other subitem kinds go to the base proxy.
		if(subitem is Location){
			if(((Location)subitem).GetLocation().Equals(
				"POPUP")){
				FrameworkElementAutomationPeer automationPeer = 
				    new FrameworkElementAutomationPeer((FrameworkElement)theTestObject);
				System.Collections.Generic.List<AutomationPeer> children = automationPeer.GetChildren();
				// Each child is taken as a general AutomationPeer, so children of any peer type
				// are checked by their id.
				foreach (AutomationPeer child in children)
				{
					String automationId = child.GetAutomationId();
					if ("OverflowButton".Equals(automationId))
					{
						WpfSubitemInfo returnInfo=new WpfSubitemInfo();
						// The bounding rectangle is in screen coordinates, but the subitem
						// rectangle must be relative to the toolbar, so the top-left corner is
						// converted and the size kept. Example: screen (500,300) with the toolbar
						// at (400,250) gives (100,50).
						Rect rec=child.GetBoundingRectangle();
						//change popup to control coordinates
						System.Windows.Point topLeft = 
                            ((FrameworkElement)theTestObject).PointFromScreen(rec.TopLeft);
						returnInfo.SetSubitemRect(new Rect(topLeft.X,topLeft.Y,rec.Width,rec.Height));
						return returnInfo;
					}
				}
			}
			//else Location but not POPUP
			throw new SubitemNotFoundException(subitem);
		}
		//else a different subitem type -> pass handling to ancestor
		return base.FindSubitem(subitem);
	}
}//class
}
