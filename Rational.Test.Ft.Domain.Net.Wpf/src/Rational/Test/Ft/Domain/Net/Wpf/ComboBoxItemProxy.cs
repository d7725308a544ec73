/*
 * Resolves the parent of a WPF combo-box item for the test domain. GetParent takes the item's
 * logical Parent when one is set, otherwise the container found by getSelectorParent, then asks
 * the domain for that object's proxy; it returns null when neither exists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Script;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class ComboBoxItemProxy: ListBoxItemProxy
	{
		ListBoxItem myTestObject;
	
		public ComboBoxItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			myTestObject = (ComboBoxItem) theTestObject;
		}

		public override ProxyTestObject GetParent()
		{
			DependencyObject parent;
			parent = myTestObject.Parent;
			if (parent == null)
				parent = getSelectorParent();
			if(parent != null)
				return domain.GetProxy(parent, channel);			
			return null;
		}

		/// <summary>
		/// Accepts a logical parent only when it is a ListBox or ComboBox; otherwise it climbs
		/// visual parents to the first ListBox, ComboBox or ItemsPresenter. An ItemsPresenter
		/// counts only through a TemplatedParent that is a Selector; in any other case, or when the
		/// climb passes the root, null is returned.
		/// </summary>
		protected Selector getSelectorParent()
		{
			if (myTestObject.Parent != null)
			{
				if (myTestObject.Parent is ListBox || myTestObject.Parent is ComboBox)
					return (Selector) myTestObject.Parent;
			}
			
			DependencyObject parent = VisualTreeHelper.GetParent(myTestObject);
			while (parent != null
				&& !(parent is ListBox || parent is ComboBox || parent is ItemsPresenter))
			{
				parent = VisualTreeHelper.GetParent(parent);
			}
			
			if (parent != null)
			{
				if (parent is ItemsPresenter)
				{
					ItemsPresenter x = (ItemsPresenter) parent;
					if (x.TemplatedParent != null && x.TemplatedParent is Selector)
					{
						return (Selector) x.TemplatedParent;
					}
				}
				else
					return (Selector) parent;
			}
			return null;
		}
	}
}
