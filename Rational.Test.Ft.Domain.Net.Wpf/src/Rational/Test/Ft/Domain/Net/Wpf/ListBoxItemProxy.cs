namespace Rational.Test.Ft.Domain.Net.Wpf
{
	using System;
	using Rational.Test.Ft.Domain;
	using Rational.Test.Ft.Util;
	using System.Drawing;
	using System.Runtime.Remoting;
	using System.Windows;
	using System.Collections;
	using System.Windows.Controls;

	using Rational.Test.Ft.Value;
	using Rational.Test.Ft.Script;

	using Rational.Test.Ft.Vp;
	using Rational.Test.Ft.Vp.Impl;

	[Rational.Test.Ft.Domain.ThreadingModel(Rational.Test.Ft.Domain.ThreadingModel.STA)]
	public class ListBoxItemProxy : ContentControlProxy
	{
		private ListBoxItem myTestObject;
		public ListBoxItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject):base(domain,channel,theTestObject)
		{
			myTestObject = (ListBoxItem)theTestObject;
		}

		protected override ProxyTestObject GetTestObjectForMethodSpec()
		{
            // Recorded methods go to the owning list or combo box, so null is returned when no
            // owner is found.
            ProxyTestObject parent = null;
            ItemsControl selectorParent = this.getSelectorParent();
            if (null != selectorParent)
            {
                parent = this.domain.GetProxy(selectorParent, this.channel);
            }
            return parent;
		}

		protected override ArrayList GetActionArgs(System.Drawing.Point pt)
		{
			System.Collections.ArrayList actionArgs = new ArrayList();

			// Marks the recorded action as belonging to the parent proxy returned by
			// GetTestObjectForMethodSpec.
			this.methodSpecBelongToOtherProxy = true;

			// A subitem at the click point is preferred over the item index.
			Subitem index = GetSubitemAtPoint(WpfConverter.GetWpfPoint(pt));
			if (index != null)
			{
				actionArgs.Add(index);
			}
			else
			{
				ItemsControl selectorParent = getSelectorParent();
				// IndexFromContainer gives -1 when this item is not a container of that parent; a
				// null parent throws here.
				int indexVal = selectorParent.ItemContainerGenerator.IndexFromContainer(myTestObject);
				actionArgs.Add(new Index(indexVal));
			}
			return actionArgs;
		}

		public override ProxyTestObject GetTopMappableParent()
		{
			// Skips this item itself, so the top mappable parent is found from the parent upward.
			ProxyTestObject parent = GetParent();
			if (parent != null)
			{
				parent = parent.GetTopMappableParent();
			}
			return parent;
		}


		/// <summary>
		/// Internal function that will find the ListBox, ComboBox, or other ItemsControl that is the referance to this ListBoxItem
		/// There are 3 possible ways to get the selector parent:
		/// 1.  Check the parent to see if it right away is one of our selector casses (most uses cases)
		/// 2.  Look at the visual tree to find the selector that holds this item
		/// 3.  Use the Item generator to get the ItemControl reference (this is done if either the above fail)
		/// </summary>
		/// <returns></returns>
		protected System.Windows.Controls.ItemsControl getSelectorParent()
		{
			if (this.myTestObject.Parent != null)
			{
				if (this.myTestObject.Parent is System.Windows.Controls.ListBox || this.myTestObject.Parent is System.Windows.Controls.ComboBox)
				{
					// Only ListBox and ComboBox are accepted directly; both are Selectors, so the
					// cast holds.
					return (System.Windows.Controls.Primitives.Selector)myTestObject.Parent;
				}
			}

			//If there is no parent, or the above test failed, lets look through the visual tree to find it
			System.Windows.DependencyObject parentElement = System.Windows.Media.VisualTreeHelper.GetParent(myTestObject);
			// Stops at the first ListBox, ComboBox or ItemsPresenter, so a presenter nearer than
			// the list box is what gets checked.
			while (parentElement != null && !(parentElement is System.Windows.Controls.ListBox || parentElement is System.Windows.Controls.ComboBox || parentElement is System.Windows.Controls.ItemsPresenter))
			{
				parentElement = System.Windows.Media.VisualTreeHelper.GetParent(parentElement);
			}

			if (parentElement != null)
			{
				if (parentElement is System.Windows.Controls.ItemsPresenter)
				{
					System.Windows.Controls.ItemsPresenter itemsPresenter = (System.Windows.Controls.ItemsPresenter)parentElement;
					// A presenter whose templated parent is not a Selector falls through to the
					// container lookup below.
					if (null != itemsPresenter.TemplatedParent && (itemsPresenter.TemplatedParent is System.Windows.Controls.Primitives.Selector))
					{
						return (System.Windows.Controls.Primitives.Selector)itemsPresenter.TemplatedParent;
					}
				}
				else
				{
					return (System.Windows.Controls.Primitives.Selector)parentElement;
				}
			}

			//This failed (logically should never happen), so as a last resort, try the item container method
			System.Windows.Controls.ItemsControl owner = System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(myTestObject);
			if (owner != null)
			{
				if (Rational.Test.Ft.Util.FtDebug.DEBUG)
					debug.debug("Got " + owner.GetType().ToString() + " as selector parent ");
				return owner;
			}
			return null;

		}


	}
}
