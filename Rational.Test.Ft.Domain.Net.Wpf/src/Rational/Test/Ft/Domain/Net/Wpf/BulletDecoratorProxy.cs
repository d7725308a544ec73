/*
 * Exposes a WPF bullet decorator to the test domain by returning its bullet and its child as proxy
 * children, and falls back to the base decorator's children when neither is set.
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
	/// Spy definition for System.Windows.Controls.Primitives.BulletDecorator
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class BulletDecoratorProxy : DecoratorProxy
	{
		public BulletDecoratorProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Provides the children of the of the current Visual object.
		/// </summary>
		/// <returns><c>ProxyTestObject[]</c> containing all the children, or <c>null</c> if there is no children</returns>
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] returnChildren=null;
			// The bullet is added before the child, so with both set the result is bullet at index
			// 0 and child at index 1.
			ArrayList retList=new ArrayList();
			System.Windows.Controls.Primitives.BulletDecorator decorator=	(System.Windows.Controls.Primitives.BulletDecorator)theTestObject;
			if (decorator.Bullet!=null)
			{
				retList.Add(domain.GetProxy(decorator.Bullet,channel));
			}
			if (decorator.Child!=null)
			{
				retList.Add(domain.GetProxy(decorator.Child,channel));		
			}
			// With only one of the two set, the array holds just that one entry.
			if (retList.Count>0)
			{
				returnChildren=new ProxyTestObject[retList.Count];
				retList.CopyTo(returnChildren);
			}
			else
			{
				// Reached only when both bullet and child are null, so the base result can itself
				// be null.
				returnChildren=base.GetChildren();
			}
			return returnChildren;
		}
	}
}
