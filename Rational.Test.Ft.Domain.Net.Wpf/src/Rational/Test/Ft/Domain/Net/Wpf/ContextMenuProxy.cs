/*
 * Finds the test parent of a WPF ContextMenu from its Parent and TemplatedParent, in an order set
 * by an install option, and wraps it through the domain.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Rational.Test.Ft.Services;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class ContextMenuProxy : MenuBaseProxy
	{
		private System.Windows.Controls.ContextMenu myMenuObject;
		
		public ContextMenuProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			// The cast throws if the wrapped object is not a ContextMenu.
			myMenuObject = (System.Windows.Controls.ContextMenu) theTestObject;
		}
		
		public override ProxyTestObject GetParent() {
			ProxyTestObject parent = null;
			DependencyObject testParent = null;
			FrameworkElement content = (FrameworkElement)theTestObject;
			bool beforeTemplatedParent = false;
			// With the option off, which is the default, TemplatedParent wins over Parent; with it
			// on, Parent is tried first.
			beforeTemplatedParent = FtInstallOptions.GetBooleanOption("rational.test.ft.Wpf.parent.beforetemplatedparent", false);
			if (beforeTemplatedParent) {
				if (content.Parent != null)
					testParent = content.Parent;
				else if (content.TemplatedParent != null)
					testParent = content.TemplatedParent;
			} else {
				if (content.TemplatedParent != null)
					testParent = content.TemplatedParent;
				else if (content.Parent != null)
					testParent = content.Parent;
			}
			// When both are null, GetParentControl supplies the parent instead. If that is also
			// null the method returns null without using the base proxy.
			if (content.TemplatedParent == null && content.Parent == null) {
				testParent = GetParentControl(content);
			}
			if (testParent != null) {
				parent = domain.GetProxy(testParent, channel);
			} 
			return parent;
		}

	}
}
