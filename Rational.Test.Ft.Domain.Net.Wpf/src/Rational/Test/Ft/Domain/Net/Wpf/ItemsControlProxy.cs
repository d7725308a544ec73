/*
 * Exposes a WPF ItemsControl to functional testing by adding item-based test data and by listing
 * its item containers as children. GetTestData handles the three item data types and passes any
 * other type to the base proxy. GetAllItemsData and GetChildren both walk the list returned by
 * GetItemContainers. Items are converted to strings by GetItemData, and each container is wrapped
 * in a proxy by domain.GetProxy. The virtual helpers let subclasses change how containers are
 * found, how text is read and how grouped children are listed.
 */
namespace Rational.Test.Ft.Domain.Net.Wpf
{
	using System;
	using Rational.Test.Ft.Domain;
	using Rational.Test.Ft.Util;
	using System.Runtime.Remoting;
	using System.Windows;
	using System.Windows.Controls;
	using System.Collections;
	using System.Windows.Automation;

	using Rational.Test.Ft.Value;
	using Rational.Test.Ft.Script;

	using Rational.Test.Ft.Vp;
	using Rational.Test.Ft.Vp.Impl;
	using System.Windows.Media;
	using System.Collections.Generic;
    using System.Windows.Automation.Peers;

	[Rational.Test.Ft.Domain.ThreadingModel(Rational.Test.Ft.Domain.ThreadingModel.STA)]
    public class ItemsControlProxy : ControlWithSubobjectsProxy
    {
        /// <summary>
        /// Typed copy of theTestObject, set once in the constructor. The cast throws
        /// InvalidCastException if the wrapped object is not an ItemsControl.
        /// </summary>
        private ItemsControl myItemsControlObject;
        public ItemsControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            :
            base(domain, channel, theTestObject)
        {
            myItemsControlObject = (ItemsControl)theTestObject;
        }

		public override Hashtable GetTestDataTypes()
		{
			// Hashtable.Add throws ArgumentException if the base table already holds one of these
			// keys.
			Hashtable testdata_types = base.GetTestDataTypes();
			testdata_types.Add(TESTDATA_ALL_ITEMS ,TESTDATA_ALL_ITEMS_DESCRIPTION );
			testdata_types.Add(TESTDATA_ALL_ITEMS_TEXT ,TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION );
			testdata_types.Add(TESTDATA_ITEM_COUNT ,TESTDATA_ITEM_COUNT_DESCRIPTION );
			return testdata_types;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData testdata = null;

			debug.Debug("getting testdata: " + testDataType);

			switch (testDataType)
			{
				case TESTDATA_ITEM_COUNT:
					// The count is stored as decimal text, for example "3" for three items.
					testdata = new TestDataText(GetItemsCount().ToString());
					break;
				case TESTDATA_ALL_ITEMS:
					// false is passed through to GetItemData as textOnly, so this list holds full
					// item data and the next case holds text only.
					string[] items = GetAllItemsData(false);
					testdata = new TestDataList(new TestDataElementList(items));
					break;
				case TESTDATA_ALL_ITEMS_TEXT:
					string[] txtitems = GetAllItemsData(true);
					testdata = new TestDataList(new TestDataElementList(txtitems));
					break;
				default:
					testdata = base.GetTestData(testDataType);
					break;
			}
			return testdata;
		}

		/// <summary>
		/// Returns null rather than an empty array when the control has no items. Otherwise it
		/// returns one string per container, in container order, with string.Empty for any
		/// container that is not a FrameworkElement.
		/// </summary>
		protected virtual string[] GetAllItemsData(bool textOnly)
		{
			string[] allItems = null;
			if (myItemsControlObject.HasItems)
			{
				ArrayList selectableElements = GetItemContainers();

				allItems = new string[selectableElements.Count];

				for (int ix = 0; ix < selectableElements.Count; ix++)
				{
					string itemText = string.Empty;
					DependencyObject child = (DependencyObject)selectableElements[ix];
					if (child is FrameworkElement)
					{
						itemText = GetItemData((FrameworkElement)child, textOnly);
					}
					allItems[ix] = itemText;
				}
			}
			return allItems;
		}

		/// <summary>
		/// Counts the Items collection, not the container list that GetAllItemsData and GetChildren
		/// walk.
		/// </summary>
		protected virtual int GetItemsCount()
		{
			int count = 0;
			if (((ItemsControl)this.theTestObject).HasItems)
			{
				count = ((ItemsControl)this.theTestObject).Items.Count;
			}
			return count;
		}

		/// <summary>
		/// Recurses through ContentControl.Content, so a ContentControl whose Content is a
		/// TextBlock reading "OK" yields "OK". For any other FrameworkElement, it returns the name
		/// of the first TextBlock automation peer among the element's direct peer children.
		/// Anything unmatched yields string.Empty.
		/// </summary>
		protected virtual string GetTextContent(object element)
		{
			string theContent = string.Empty;
			if (element != null)
			{
				if (element is System.String)
				{
					theContent = element.ToString();
				}
				else if (element is System.Windows.Controls.TextBlock)
				{
					theContent = ((System.Windows.Controls.TextBlock)element).Text;
				}
				else if (element is System.Windows.Controls.AccessText)
				{
					theContent = ((System.Windows.Controls.AccessText)element).Text;
				}
				else if (element is System.Windows.Controls.ContentControl)
				{
					theContent = GetTextContent(((System.Windows.Controls.ContentControl)element).Content);
				}
				else if (element is System.Windows.Documents.Hyperlink)
				{
					HyperlinkAutomationPeer peer = new HyperlinkAutomationPeer((System.Windows.Documents.Hyperlink)element);
					theContent = peer.GetName();
				}
				else if (element is FrameworkElement)
				{
					FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((FrameworkElement)element);
					List<AutomationPeer> children = peer.GetChildren();

					if (children != null)
					{
						foreach (AutomationPeer child in children)
						{
							if (child is TextBlockAutomationPeer)
							{
								TextBlockAutomationPeer textPeer = (TextBlockAutomationPeer)child;
								theContent = textPeer.GetName();
								break;
							}
						}
					}
				}
				else //Just bail
				{
					UIElementProxy.debug.Debug("GetTextContent called for " + element.GetType());
				}
			}
			return theContent;
		}

		protected virtual Visual GetItemContainerAtIndex(int index)
		{
			return GetItemContainerAtIndex(this.myItemsControlObject, index);
		}

		protected virtual ArrayList GetItemContainers()
		{
			return GetItemContainers(this.myItemsControlObject);
		}

		/// <summary>
		/// Empty hook that subclasses can override.
		/// </summary>
		protected virtual void GenerateContainersForItems()
		{
		}

		/// <summary>
		/// Given a container, it finds the enclosing GroupItem and proxies every GroupItem among
		/// the children of that group's visual parent, the group itself included. Given null, it
		/// proxies the GroupItems found under the control's ItemsPresenter. It returns an empty
		/// list rather than null when nothing is found.
		/// </summary>
		protected virtual ArrayList GetGroupedChildren(Visual container)
		{
			ArrayList subChildren = new ArrayList();
			if (container != null)
			{
				GroupItem groupItem = this.FindVisualParent<GroupItem>(container);
				if (groupItem != null)
				{
					Visual subParent = GetVisualParent(groupItem);
					List<Visual> subitems = GetVisualChildren(subParent);

					if ((subitems != null) && (subitems.Count > 0))
					{
						for (int ix = 0; ix < subitems.Count; ix++)
						{
							if (subitems[ix] is GroupItem)
							{
								subChildren.Add(domain.GetProxy(subitems[ix], channel));
							}
						}
					}
				}
			}
			else
			{
				ItemsPresenter itemsPresenter = this.FindVisualChild<ItemsPresenter>(this.myItemsControlObject);
				if (itemsPresenter != null)
				{
					List<GroupItem> groupItems = this.FindVisualChildren<GroupItem>(itemsPresenter);
					if ((groupItems != null) && (groupItems.Count > 0))
					{
						for (int ix = 0; ix < groupItems.Count; ix++)
						{
							subChildren.Add(domain.GetProxy(groupItems[ix], channel));
						}
					}

				}
			}
			return subChildren;
		}	

		public override ProxyTestObject[] GetChildren()
		{	
			ProxyTestObject[] proxies = null;

			// Item containers are skipped only when IsGrouping is true and a GroupStyle is also
			// set.
			if ((!myItemsControlObject.IsGrouping || myItemsControlObject.GroupStyle == null))
			{  //If we are grouping data we dont need to show any of these children

				if (myItemsControlObject.HasItems)
				{
					ArrayList itemChildren = new ArrayList();

					ArrayList items = GetItemContainers();
					if (items.Count > 0)
					{
						for (int ix = 0; ix < items.Count; ix++)
						{
							// Each container is cast to Visual, so a non-Visual entry throws
							// InvalidCastException.
							System.Windows.Media.Visual curItem = (System.Windows.Media.Visual)items[ix];
							itemChildren.Add(domain.GetProxy(curItem, channel));
						}
					}
					if (itemChildren.Count > 0)
					{
						proxies = new ProxyTestObject[itemChildren.Count];
						itemChildren.CopyTo(proxies);
					}
				}
			}
			// When there are no items, no containers, or grouping is active, the children come
			// from the base proxy instead.
			if (proxies == null)
			{
				proxies = base.GetChildren();
			}
			return proxies;
		}
	}
}
