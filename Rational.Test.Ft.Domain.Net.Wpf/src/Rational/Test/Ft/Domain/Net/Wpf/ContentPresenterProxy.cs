/*
 * Resolves the test parent of a WPF ContentPresenter. Normally this is the element whose template
 * created the presenter, but for ItemsControl content it is the item container generated for the
 * presenter's data item. When neither yields a parent, the base proxy decides.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Services;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModelAttribute(ThreadingModel.STA)]
	public class ContentPresenterProxy : FrameworkElementProxy
	{
		public ContentPresenterProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
		
		public override ProxyTestObject GetParent() {
			ProxyTestObject parent = null;
			DependencyObject testParent = null;
			FrameworkElement content = (FrameworkElement)theTestObject;
			string visualEnabled = FtInstallOptions.GetOption("rational.test.ft.Wpf.visual.enabled");
			// The templated parent is used only when the install option is exactly "false".
			// Otherwise testParent stays null and the base parent is returned.
			if (visualEnabled != null && visualEnabled.Equals("false") && content.TemplatedParent != null)
				testParent = content.TemplatedParent;
			if(testParent is ItemsControl) {
				bool isGroup = false;
				ItemsControl ic = (ItemsControl)testParent;
				try {
					// For a grouped ItemsControl with a group style, the ItemsControl itself stays
					// the parent. An exception here is logged and treated as not grouped.
					isGroup = ic.IsGrouping && ic.GroupStyle!=null;
				}
				catch(Exception e){
					UIElementProxy.debug.Debug("Exception Handled :"+e.Message);
				}
				try{
					if(!isGroup) {
						DependencyObject dependencyObject = null;
						// ContainerFromItem gives null when no container exists for the data item,
						// which sends the lookup to the base parent.
						dependencyObject = ic.ItemContainerGenerator.ContainerFromItem(content.DataContext);
						testParent = dependencyObject;
					}
				}
				catch(Exception e){	
					UIElementProxy.debug.Debug("Exception Handled :"+e.Message);
				}
			}
			if (testParent != null) {
				parent = domain.GetProxy(testParent, channel);
			} else
				parent = base.GetParent();
			return parent;
		}

	}
}
