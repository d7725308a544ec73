/*
 * Exposes a WPF ContainerVisual to the test domain by walking its visual tree. Children come from
 * the Children collection, the parent comes from Parent, and children at a screen point come from
 * a WPF hit test. Each visual found is wrapped through domain.GetProxy with this proxy's channel.
 * Every method casts the wrapped object to ContainerVisual, so any other object type throws.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Drawing;
using System.Collections;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class ContainerVisualProxy : VisualProxy
	{
		public ContainerVisualProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			
		}
		
		/// <summary>
		/// Wraps each visual child in order, so three children give a three-element array. With no
		/// children it defers to the base proxy instead of returning an empty array.
		/// </summary>
		public override Rational.Test.Ft.Domain.ProxyTestObject[] GetChildren()
		{
			ArrayList children = new ArrayList();
			System.Windows.Media.ContainerVisual dpo = (System.Windows.Media.ContainerVisual)theTestObject;
			System.Windows.Media.VisualCollection childColl = dpo.Children;
			if (childColl!= null && childColl.Count > 0) {
				for(int i=0; i<childColl.Count;i++) {
					children.Add(domain.GetProxy(childColl[i],channel));
				}
			}
			Rational.Test.Ft.Domain.ProxyTestObject[] results=null;
			if (children.Count > 0) {			
				results = new Rational.Test.Ft.Domain.ProxyTestObject[children.Count];
				children.CopyTo(results);
			}
			else
				results = base.GetChildren();
			return results;
		}
		
		/// <summary>
		/// Returns null when the visual has no parent, without falling back to the base proxy.
		/// </summary>
		public override ProxyTestObject GetParent() {
			ProxyTestObject results = null;
			System.Windows.Media.ContainerVisual child = (System.Windows.Media.ContainerVisual)theTestObject;
			if (child.Parent != null)
				results = domain.GetProxy(child.Parent,channel);
			return results;
		}
		
		public override ProxyTestObject[] GetChildrenAtPoint(System.Drawing.Point screenPt) {
			ProxyTestObject[] results = null;
			System.Windows.Media.ContainerVisual dpo = (System.Windows.Media.ContainerVisual)theTestObject;
			System.Windows.Point pt = dpo.PointFromScreen(WpfConverter.GetWpfPoint(screenPt));
			// Both are cleared first so that the count read after HitTest reflects only this call.
			hitTestRslts.Clear();
			c.Clear();
			dpo.HitTest(new System.Windows.Media.HitTestFilterCallback(HitTestFilterFunc),
				new System.Windows.Media.HitTestResultCallback(HitTestResultFunc), 
				new System.Windows.Media.PointHitTestParameters(pt));
			// With no hits the result stays null rather than an empty array.
			if (hitTestRslts.Count > 0) {
				results = new ProxyTestObject[hitTestRslts.Count];
				for (int i=0; i < hitTestRslts.Count; i++) {
					results[i] =  domain.GetProxy(hitTestRslts[i],channel);
				}
			}
			return results;
		}
	}
}
