/*
 * Lists the children of a WPF AdornerDecorator so that adorners drawn over its content are
 * reachable as test objects alongside the content itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Value = Rational.Test.Ft.Value;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using System.Windows.Automation;
using System.Windows.Forms;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Spy definition for System.Windows.Documents.AdornerDecorator
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class AdornerDecoratorProxy : DecoratorProxy
	{
		public AdornerDecoratorProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Provides the children of the of the current Visual object.
		/// </summary>
		/// <returns><c>ProxyTestObject[]</c> containing all the children, or <c>null</c> if there is no children</returns>
		public override ProxyTestObject[] GetChildren()
		{
			// Adorner visuals are collected first and the content second, so for two adorners and
			// one Child the result holds three proxies with the adorners at indices 0 and 1.
			ProxyTestObject[] returnChildren=null;
			ArrayList retList=new ArrayList();
			System.Windows.Documents.AdornerDecorator adornerDecorator=(System.Windows.Documents.AdornerDecorator)theTestObject;
			// A decorator without an adorner layer contributes only its content.
			if (adornerDecorator.AdornerLayer!=null)
			{
				List<System.Windows.Media.Visual> adornerLayerChildren=GetVisualChildren(adornerDecorator.AdornerLayer);
				if (adornerLayerChildren!=null && adornerLayerChildren.Count>0)
				{
					for (int i=0;i<adornerLayerChildren.Count;i++)
					{
						retList.Add(domain.GetProxy(adornerLayerChildren[i],channel));
					}
				}
			}
			if (adornerDecorator.Child!=null)
			{
				returnChildren=new ProxyTestObject[1];
				returnChildren[0]=domain.GetProxy(adornerDecorator.Child,channel);
			}
			else
			{
				// Without a Child the base proxy's children stand in for the content.
				returnChildren=base.GetChildren();
			}
			if (returnChildren!=null)
			{
				retList.AddRange(returnChildren);
			}
			// When both sources are empty the result is whatever the content step left: null, or
			// an empty array from the base.
			if (retList.Count>0)
			{
				returnChildren=new ProxyTestObject[retList.Count];
				retList.CopyTo(returnChildren);
			}
			return returnChildren;
		}
	}
}
