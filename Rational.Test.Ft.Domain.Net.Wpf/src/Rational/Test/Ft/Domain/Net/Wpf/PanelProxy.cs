using System.Collections;
using System.Windows;
using System.Windows.Controls;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary> Definition class for the tesdata of a WPF control. Please note that
	/// this is an internal class that should not be used outside the .NET Win
	/// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class PanelProxy : FrameworkElementProxy
    {
		
		public PanelProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject):base(domain, channel, theTestObject)
		{
        }

        /// <summary>
        /// Reports the same role for every Panel subclass.
        /// </summary>
        public override string GetRole()
        {
            return "Panel";
        }

		/// <summary> Define the children</summary>
		public override ProxyTestObject[] GetChildren()
		{
		    Panel panel = (Panel)theTestObject;
            ProxyTestObject[] children = null; 
            ArrayList childrensObjList = new ArrayList();
			// One proxy per child in Children order; an empty panel falls back to the base class's
			// children.
			for (int i=0; i < panel.Children.Count; i++)
			{
                UIElement childCtrl = panel.Children[i];
                childrensObjList.Add(domain.GetProxy(childCtrl, channel));
            }
            if (childrensObjList.Count > 0)
            {
                children = new ProxyTestObject[childrensObjList.Count];
                childrensObjList.CopyTo(children);
            }
            else
            {
                children = base.GetChildren();
            }
			return children;
        }
	}
}
