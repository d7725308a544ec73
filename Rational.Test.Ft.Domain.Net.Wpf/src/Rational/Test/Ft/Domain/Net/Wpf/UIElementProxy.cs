using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.IO;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;

using Rational.Test.Ft.Sys;
using Rational.Test.Ft;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using RFS = Rational.Test.Ft.Script;
using Image = System.Windows.Controls.Image;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class UIElementProxy : VisualProxy
	{	

		protected const string TESTDATA_TEXT_CONTENT			= "textcontent";
		protected const string TESTDATA_CONTENT					= "content";
		protected const string TESTDATA_ITEM_COUNT				= "itemcount";
		protected const string TESTDATA_ALL_ITEMS				= "allitems";
		protected const string TESTDATA_ALL_ITEMS_TEXT			= "allitemstext";
		protected const string TESTDATA_TAB_PLACEMENT			= "tabplacement";
		protected const string TESTDATA_SELECTED_ITEM			= "selecteditem";
		protected const string TESTDATA_SELECTED_ITEM_TEXT		= "selecteditemtext";
		protected const string TESTDATA_SELECTED_INDEX			= "selectedindex";
		protected const string TESTDATA_IMAGE_FILENAME			= "filename";
		protected const string TESTDATA_TITLE					= "title";
		protected const string TESTDATA_HEADER					= "header";
		protected const string TESTDATA_HEADER_TEXT				= "headertext";
		protected const string TESTDATA_MENU_HIERARCHY			= "menuhierarchy";
		protected const string TESTDATA_LINK_TARGETS			= "linktargets";
		protected const string TESTDATA_REPEAT_CHARACTER		= "repeatcharacter";
		protected const string TESTDATA_TREE_HIERARCHY			= "treehierarchy";
		protected const string TESTDATA_STATE					= "state";
		protected const string TESTDATA_PROPERTIES				= "RangeValues";
		protected const string TESTDATA_SELECTED				= "selectedDate";
        protected const string TESTDATA_SELECTED_RANGE          = "selectedDateRange";
		protected const string TESTDATA_SELECTED_TEXT			= "selectedtext";
		protected const string TESTDATA_TEXT					= "text";

		protected readonly string TESTDATA_TEXT_CONTENT_DESCRIPTION		= Message.Fmt("wpf.contentcontrol.datavp_textcontent");
		protected readonly string TESTDATA_CONTENT_DESCRIPTION			= Message.Fmt("wpf.contentcontrol.datavp_content");
		protected readonly string TESTDATA_ITEM_COUNT_DESCRIPTION		= Message.Fmt("wpf.itemscontrol.datavp_itemcount");
		protected readonly string TESTDATA_ALL_ITEMS_DESCRIPTION		= Message.Fmt("wpf.itemscontrol.datavp_allitems");
		protected readonly string TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION	= Message.Fmt("wpf.itemscontrol.datavp_allitemstext");
		protected readonly string TESTDATA_TAB_PLACEMENT_DESCRIPTION	= Message.Fmt("wpf.tabitem.datavp_tabplacement");
		protected readonly string TESTDATA_SELECTED_ITEM_DESCRIPTION	= Message.Fmt("wpf.selector.datavp_selecteditem");
		protected readonly string TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION=Message.Fmt("wpf.selector.datavp_selecteditemtext");
		protected readonly string TESTDATA_SELECTED_INDEX_DESCRIPTION	= Message.Fmt("wpf.selector.datavp_selectedindex");
		protected readonly string TESTDATA_IMAGE_FILENAME_DESCRIPTION	= Message.Fmt("wpf.image.datavp_filename");
		protected readonly string TESTDATA_TITLE_DESCRIPTION			= Message.Fmt("wpf.window.datavp_title");
		protected static readonly string TESTDATA_HEADER_DESCRIPTION			= Message.Fmt("wpf.headereditemscontrol.datavp_header");
		protected static readonly string TESTDATA_HEADER_TEXT_DESCRIPTION		= Message.Fmt("wpf.headereditemscontrol.datavp_headertext");
		protected readonly string TESTDATA_MENU_HIERARCHY_DESCRIPTION	= Message.Fmt("wpf.menubase.datavp_menuhierarchy");
		protected readonly string TESTDATA_LINK_TARGETS_DESCRIPTION		= Message.Fmt("wpf.pagecontent.datavp_linktargets");
		protected readonly string TESTDATA_REPEAT_CHARACTER_DESCRIPTION	= Message.Fmt("wpf.passwordbox.repeat_character");
		protected readonly string TESTDATA_TREE_HIERARCHY_DESCRIPTION	= Message.Fmt("wpf.treeviewitem.datavp_treehierarchy");
		protected readonly string TESTDATA_STATE_DESCRIPTION			= Message.Fmt("wpf.expander.datavp_state");
		protected readonly string TESTDATA_PROPERTIES_DESCRIPTION		= Message.Fmt("wpf.rangebase.datavp_properties");
		protected string TESTDATA_SELECTED_DESCRIPTION					= Message.Fmt("net.monthcalendar.datavp_selected");
		protected string TESTDATA_SELECTED_RANGE_DESCRIPTION			= Message.Fmt("net.monthcalendar.datavp_selectedrange");
		protected readonly string TESTDATA_SELECTED_TEXT_DESCRIPTION	= Message.Fmt("wpf.textbox.datavp_selectedtext");
		protected readonly string TESTDATA_TEXT_DESCRIPTION			= Message.Fmt("wpf.textbox.datavp_text");

		protected static FtDebug debug = new FtDebug("UIElementProxy"); 
		private UIElement myTestObject;

		//preDown state of modifier keys
		protected ScriptCommandFlags	preDownState;
		
		//click arguments: used to store the arguments of the doClick()
		//which gets tunnelled to a series of method calls at the bottommost level
		protected ArrayList clickArgs;

		//current method to which DoClick is tunnelled
		protected string currentMethod;

		public UIElementProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base( domain, channel, theTestObject )
		{
			// The cast throws InvalidCastException at construction when the test object is not a
			// UIElement, so every member can rely on myTestObject being set.
			myTestObject = (UIElement)theTestObject;
		}

		///<summary>
		/// Returns the value for ROLE_NAME tag in the object maps
		///</summary>
		public override string GetRole()
		{
			return "Net";
		}
		///<summary>
		/// Returns the value for TESTOBJECT_CLASS_NAME tag in the object maps
		///</summary>
		public override string GetTestObjectClassName()
		{
			return WPFGUITESTOBJECT_CLASSNAME;
		}

		public virtual System.Drawing.Rectangle GetClippedScreenRectangle(UIElement testObject)
		{
			Rect internalClippedTestObjectRect = WpfUtil.GetClippedScreenRect(testObject);		
			return WpfConverter.GetNetRectangle(internalClippedTestObjectRect);
		}

		protected virtual bool IsOffScreen(System.Windows.UIElement element)
		{
			// A new peer is built on every call instead of being cached, so the result reflects
			// the element's current layout.
			UIElementAutomationPeer uiElementAP = new UIElementAutomationPeer(element);
			return uiElementAP.IsOffscreen();
		}

		protected virtual bool IsOffScreen()
		{
			return IsOffScreen(myTestObject);
		}


		/// <summary>
		/// Gets all the printable string data in the given element
		/// </summary>
		/// <param name="element">parent element</param>
		/// <param name="textOnly">flag</param>
		/// <returns> delimited string</returns>
		protected virtual string GetItemData(FrameworkElement element, bool textOnly)
		{
			string itemData = string.Empty;
			ArrayList itemList = GetItemDataUsingPeers(element, textOnly);
			itemData = GetTokenizeData(itemList);
			return itemData;
		}


		/// <summary>
		/// Uses automation peer concepts to get all the printable string data
		/// ($content) for the element
		/// </summary>
		/// <param name="element"></param>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual ArrayList GetItemDataUsingPeers(FrameworkElement element, bool textOnly)
		{
			ArrayList dataList = new ArrayList();

			FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer(element);
			List<AutomationPeer> childElements = elementPeer.GetChildren();
			// A null child list means the element has no peer children. Its own name is then used,
			// and a blank name gives an empty list.
			if (childElements != null)
			{
				foreach (AutomationPeer peer in childElements)
				{
					if(textOnly)
					{
						// Whitespace-only names are skipped so that blank text blocks add no empty
						// entries.
						if (peer is TextBlockAutomationPeer && peer.GetName() != null && peer.GetName().Trim().Length > 0)
						{
							dataList.Add(peer.GetName());
						}
					}
					else if (peer is ImageAutomationPeer)
					{
						UIElement image = ((ImageAutomationPeer)peer).Owner;
						if (image is System.Windows.Controls.Image)
						{
							dataList.Add(GetTagForImage((System.Windows.Controls.Image)image));
						}
					}
					else if (peer.GetName() != null && peer.GetName().Trim().Length > 0)
					{
						dataList.Add(peer.GetName());
					}
				}
			}
			else if ( elementPeer.GetName() != null && elementPeer.GetName().Trim().Length > 0)
			{
				dataList.Add(elementPeer.GetName());
			}
			return dataList;
		}


		//common members

		/// <summary>
		/// Get the clickable rect for the given element
		/// </summary>
		/// <param name="frameworkElem"></param>
		/// <returns></returns>
		protected virtual System.Windows.Rect GetClickableRect(FrameworkElement frameworkElem)
		{	
			Rect clickRect = Rect.Empty;
			// Rectangles are expressed relative to the test object when it is a FrameworkElement.
			// Otherwise they are relative to the element itself, starting at the origin.
			if(myTestObject is FrameworkElement) //use WRT to parent
				clickRect = GetClickableRect(frameworkElem, myTestObject as FrameworkElement);
			else	
				clickRect = new Rect(0, 0, frameworkElem.RenderSize.Width, frameworkElem.RenderSize.Height);
			return clickRect;
		}

		protected virtual System.Windows.Rect GetClickableRect(FrameworkElement childElem, FrameworkElement prnElem)
		{
			//default is the rect for this element
			Rect elementRect = new Rect(0, 0, childElem.RenderSize.Width, childElem.RenderSize.Height);

			Rect txtRect = Rect.Empty;
			Rect imgRect = Rect.Empty;
			FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer(childElem);
			List<AutomationPeer> childElements = elementPeer.GetChildren();
			if (childElements != null)
			{
				foreach (AutomationPeer peer in childElements)
				{
					if (peer is TextBlockAutomationPeer)
					{
						//use text rect
						txtRect = peer.GetBoundingRectangle();
						// The peer bounding rectangle is in screen coordinates. Only the location
						// is mapped into the parent's space, and the size is kept in screen units.
						// The first text block wins and ends the scan.
						txtRect = new Rect(prnElem.PointFromScreen(txtRect.Location), txtRect.Size);
						break;
					}
					else if (imgRect == Rect.Empty && peer is ImageAutomationPeer)
					{
						imgRect = peer.GetBoundingRectangle();
						imgRect = new Rect(prnElem.PointFromScreen(imgRect.Location), imgRect.Size);
					}
				}
			}

			// Falls back to the child's full render size when neither text nor image was found, or
			// when the found rectangle was Rect.Empty.
			if(txtRect != Rect.Empty)
				elementRect = txtRect;
			else if (imgRect != Rect.Empty)
				elementRect = imgRect;
				
			return elementRect;
		}

		protected string GetTagForImage(Image image)
		{
			string tag = image.Source != null ? image.Source.ToString() : null;
			if (tag != null)
			{
				int l = tag.LastIndexOf(Path.AltDirectorySeparatorChar);
				tag = tag.Substring(++l);
			}
			return tag;
		}

		protected Rect GetChildRectWRTParent(UIElement child, UIElement parent)
		{
			GeneralTransform childTofather = child.TransformToAncestor(parent);

			//bounding rect co-ord of child wrt parent
			//coordinates of origin wrt parent
			Point origin = childTofather.Transform(new Point(0, 0));
			// Uses the child's render size without the transform's scale or rotation. Only the
			// origin is mapped. TransformToAncestor throws when the parent is not an ancestor of
			// the child.
			return new Rect(origin, child.RenderSize);
		}

		protected Rect GetChildRectWRTParent(UIElement child)
		{
			return GetChildRectWRTParent(child, myTestObject);
		}

		protected string GetTokenizeData(ArrayList data)
		{
			string tokenizedData = string.Empty;
			if (data != null)
			{
				// A single value is returned bare. Zero or several values are each wrapped as
				// "<value>" and joined. Example: {"a","b"} gives "<a><b>", and an empty list gives
				// an empty string.
				if (data.Count == 1)
				{
					tokenizedData = data[0].ToString();
				}
				else
				{
					for (int i = 0; i < data.Count; i++)
					{
						tokenizedData += string.Format("<{0}>", data[i]);
					}
				}
			}
			return tokenizedData;
		}

		/// <summary>
		/// Array form with the same rules. A null array, which the content and header getters
		/// return when nothing is found, gives an empty string.
		/// </summary>
		protected string GetTokenizeData(string[] data)
		{
			string tokenizedData = string.Empty;
			if (data != null)
			{
				if (data.Length == 1)
				{
					tokenizedData = data[0].ToString();
				}
				else
				{
					for (int i = 0; i < data.Length; i++)
					{
						tokenizedData += string.Format("<{0}>", data[i]);
					}
				}
			}
			return tokenizedData;
		}

		/// <summary>
		/// Uses automation peer concepts to get all the printable string data
		/// ($content) for the element
		/// </summary>
		/// <param name="element"></param>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual ArrayList GetDataUsingPeers(FrameworkElement element, bool textOnly)
		{
			ArrayList dataList = new ArrayList();
			FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer(element);
			List<AutomationPeer> childElements = elementPeer.GetChildren();
			if (childElements != null)
			{
				foreach (AutomationPeer peer in childElements)
				{
					if (textOnly)
					{
						if (peer is TextBlockAutomationPeer && peer.GetName() != null && peer.GetName().Trim().Length > 0)
						{
							dataList.Add(peer.GetName());
						}
					}
					else if (peer is ImageAutomationPeer)
					{
						UIElement image = ((ImageAutomationPeer)peer).Owner;
						if (image is System.Windows.Controls.Image)
						{
							dataList.Add(GetTagForImage((System.Windows.Controls.Image)image));
						}
					}
					else if (peer.GetName() != null && peer.GetName().Trim().Length > 0)
					{
						dataList.Add(peer.GetName());
					}
				}
			}
			else if (elementPeer.GetName() != null && elementPeer.GetName().Trim().Length > 0)
			{
				dataList.Add(elementPeer.GetName());
			}
			return dataList;
		}

		////--- ContentControl---////

		/// <summary>
		/// Gets all the printable string data ($content) in 
		/// the developer defined ContentTemplate format
		/// </summary>
		/// <param name="contentCtrl">ContentControl object</param>
		/// <param name="textOnly">flag</param>
		/// <returns></returns>
		protected string GetContentDataInStringFormat(ContentControl contentCtrl, bool textOnly)
		{
			string cntData = string.Empty;
			string[] cntList = GetContentData(contentCtrl, textOnly);
			cntData = GetTokenizeData(cntList);
			return cntData;
		}


		/// <summary>
		/// Uses automation peer concepts to get all the printable string data
		/// ($content) for the ContentControl element
		/// </summary>
		/// <param name="contentCtrl"></param>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual ArrayList GetContentDataUsingPeers(ContentControl contentCtrl, bool textOnly)
		{
			ArrayList dataList = new ArrayList();
			//try reaching at tree level if possible
			if (contentCtrl.HasContent && contentCtrl.Content is FrameworkElement)
			{
				dataList = GetDataUsingPeers((FrameworkElement)contentCtrl.Content, textOnly);
			}
			if (dataList.Count == 0)
				dataList = GetDataUsingPeers(contentCtrl, textOnly);
			return dataList;
		}

		/// <summary>
		/// Gets all the printable string data ($content) in 
		/// the developer defined ContentTemplate format.
		/// Returns an array of string representing the data.
		/// </summary>
		/// <param name="contentCtrl"></param>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual string[] GetContentData(ContentControl contentCtrl, bool textOnly)
		{
			string[] cntList = null;
			ArrayList vecCnt = new ArrayList();
			if (contentCtrl.HasContent)
			{
				object content = contentCtrl.Content;
				if (content is string)
				{
					vecCnt.Add(content.ToString());
				}
				else if (content is TextBlock)
				{
					vecCnt.Add(((TextBlock)content).Text);
				}
				else if (content is Image)
				{
					// In text-only mode a bare image content gives no entry at all, so the result
					// is null.
					if(!textOnly)
						vecCnt.Add(GetTagForImage((Image)content));
				}
				else
				{
					// Non-trivial content such as panels or data objects is read through
					// automation peers instead of being converted with ToString.
					vecCnt.AddRange(GetContentDataUsingPeers(contentCtrl, textOnly));
				}

				// Null is returned rather than an empty array when nothing was collected.
				// GetTokenizeData turns that into an empty string.
				if (vecCnt.Count > 0)
				{
					cntList = new string[vecCnt.Count];
					vecCnt.CopyTo(cntList);
				}
			}
			return cntList;
		}

		////--- HeaderedContentControl---////


		/// <summary>
		/// Gets all the printable string header data in 
		/// the developer defined HeaderTemplate format
		/// </summary>
		/// <param name="contentCtrl">HeaderedContentControl object</param>
		/// <param name="textOnly">flag</param>
		/// <returns></returns>
		protected string GetHeaderDataInStringFormat(HeaderedContentControl contentCtrl, bool textOnly)
		{
			string cntData = string.Empty;
			string[] cntList = GetHeaderData(contentCtrl, textOnly);
			cntData = GetTokenizeData(cntList);
			return cntData;
		}


		/// <summary>
		/// Uses automation peer concepts to get all the printable string header 
		/// data ($content) for the ContentControl element
		/// </summary>
		/// <param name="hdrContentCtrl"></param>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual ArrayList GetHeaderDataUsingPeers(HeaderedContentControl hdrContentCtrl, bool textOnly)
		{
			ArrayList dataList = new ArrayList();
			//try reaching at tree level if possible
			if (hdrContentCtrl.HasHeader && hdrContentCtrl.Header is FrameworkElement)
			{
				dataList = GetDataUsingPeers((FrameworkElement)hdrContentCtrl.Header, textOnly);
			}
			if (dataList.Count == 0)
				dataList = GetDataUsingPeers(hdrContentCtrl, textOnly);
			return dataList;
		}

		/// <summary>
		/// Gets all the printable string header data in 
		/// the developer defined HeaderTemplate format.
		/// Returns an array of string representing the data.
		/// </summary>
		/// <param name="hdrContentCtrl"></param>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual string[] GetHeaderData(HeaderedContentControl hdrContentCtrl, bool textOnly)
		{
			string[] hdrList = null;
			ArrayList vecHdr = new ArrayList();
			if (hdrContentCtrl.HasHeader)
			{
				object content = hdrContentCtrl.Header;
				if (content is string)
				{
					vecHdr.Add(content.ToString());
				}
				else if (content is TextBlock)
				{
					vecHdr.Add(((TextBlock)content).Text);
				}
				else if (content is Image)
				{
					if (!textOnly)
						vecHdr.Add(GetTagForImage((Image)content));
				}
				else
				{
					vecHdr.AddRange(GetHeaderDataUsingPeers(hdrContentCtrl, textOnly));
				}

				if (vecHdr.Count > 0)
				{
					hdrList = new string[vecHdr.Count];
					vecHdr.CopyTo(hdrList);
				}
			}
			return hdrList;
		}


		////--- HeaderedItemsControl---////

		/// <summary>
		/// Gets all the printable string header data in 
		/// the developer defined HeaderTemplate format
		/// </summary>
		/// <param name="hdrItmsCtrl">HeaderedItemsControl object</param>
		/// <param name="textOnly">flag</param>
		/// <returns></returns>
		protected string GetHeaderDataInStringFormat(HeaderedItemsControl hdrItmsCtrl, bool textOnly)
		{
			string cntData = string.Empty;
			string[] cntList = GetHeaderData(hdrItmsCtrl, textOnly);
			cntData = GetTokenizeData(cntList);
			return cntData;
		}


		/// <summary>
		/// Uses automation peer concepts to get all the printable string header 
		/// data ($content) for the HeaderedItemsControl element
		/// </summary>
		/// <param name="hdrItmsCtrl"></param>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual ArrayList GetHeaderDataUsingPeers(HeaderedItemsControl hdrItmsCtrl, bool textOnly)
		{
			ArrayList dataList = new  ArrayList();
			//try reaching at tree level if possible
			if (hdrItmsCtrl.HasHeader && hdrItmsCtrl.Header is FrameworkElement)
			{
				FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer( (FrameworkElement)hdrItmsCtrl.Header);
				List<AutomationPeer>  childElements = elementPeer.GetChildren();
				if (childElements == null)
					childElements = new List<AutomationPeer>();
				// A null list of the header's peer children is treated as empty. Only a header
				// that is a FrameworkElement is examined, and there is no
				// fallback to the control's own peers.
				foreach (AutomationPeer peer in childElements)
				{
					if (textOnly)
					{
						if (peer is TextBlockAutomationPeer && peer.GetName() != null && peer.GetName().Trim().Length > 0)
						{
							dataList.Add(peer.GetName());
						}
					}
					else if (peer is ImageAutomationPeer)
					{
						UIElement image = ((ImageAutomationPeer)peer).Owner;
						if (image is Image)
						{
							dataList.Add(GetTagForImage((Image)image));
						}
					}
					else if (peer.GetName() != null && peer.GetName().Trim().Length > 0)
					{
						dataList.Add(peer.GetName());
					}
				}
			}
			return dataList;
		}

		/// <summary>
		/// Gets all the printable string header data in 
		/// the developer defined HeaderTemplate format.
		/// Returns an array of string representing the data.
		/// </summary>
		/// <param name="hdrItmsCtrl"></param>
		/// <param name="textOnly"></param>
		/// <returns></returns>
		protected virtual string[] GetHeaderData(HeaderedItemsControl hdrItmsCtrl, bool textOnly)
		{
			string[] hdrList = null;
			ArrayList vecHdr = new ArrayList();
			if (hdrItmsCtrl.HasHeader)
			{
				object hdr = hdrItmsCtrl.Header;
				if (hdr is string)
				{
					vecHdr.Add(hdr.ToString());
				}
				else if (hdr is TextBlock)
				{
					vecHdr.Add(((TextBlock)hdr).Text);
				}
				else if (hdr is Image)
				{
					if (!textOnly)
						vecHdr.Add(GetTagForImage((Image)hdr));
				}
				else
				{
					vecHdr.AddRange(GetHeaderDataUsingPeers(hdrItmsCtrl, textOnly));
				}

				if (vecHdr.Count > 0)
				{
					hdrList = new string[vecHdr.Count];
					vecHdr.CopyTo(hdrList);
				}
			}
			return hdrList;
		}

		/// <summary>
		/// Builds immediate tree
		/// </summary>
		/// <param name="treeViewItem"></param>
		protected void BuildImmediateTree(TreeViewItem treeViewItem)
		{
			bool childBuilt = false;

			if (treeViewItem != null)
			{
				// Build a tree of elements at this level so we can
				// navigate them as items using the automation peers.
				if (!treeViewItem.IsExpanded)
				{
					treeViewItem.IsExpanded = true;
					childBuilt = true;
				}

				// If we expanded the tree, redo our layout and collapse the tree again.
				if (childBuilt)
				{
					treeViewItem.UpdateLayout();
					treeViewItem.IsExpanded = false;
				}
			}
		}

		protected virtual ArrayList GetItemContainers(ItemsControl itemsControl)
		{
			ArrayList containerList = new ArrayList();
			if (itemsControl.HasItems)
			{
				// Missing containers, such as virtualized items, are generated on demand. Only
				// Visual containers are returned, so the list can be shorter than Items.Count. Any
				// generator status other than ContainersGenerated or NotStarted yields an empty
				// list.
				if (itemsControl.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
				{
					ItemCollection items = itemsControl.Items;
					for (int i = 0; i < items.Count; i++)
					{
						DependencyObject container = itemsControl.ItemContainerGenerator.ContainerFromIndex(i);
						if (container == null)
						{
							container = GenerateContainerForItemIndex(itemsControl, i);
						}
						if (container != null && container is System.Windows.Media.Visual)
						{
							containerList.Add(container);
						}
					}
				}
				else if (itemsControl.ItemContainerGenerator.Status == GeneratorStatus.NotStarted)
				{
					for (int i = 0; i < itemsControl.Items.Count; i++)
					{
						DependencyObject container = GenerateContainerForItemIndex(itemsControl, i);
						if (container != null && container is System.Windows.Media.Visual)
						{
							containerList.Add(container);
						}
					}
				}
			}
			return containerList;
		}

		protected virtual DependencyObject GenerateContainerForItemIndex(ItemsControl itemsControl, int index)
		{
			DependencyObject container = null; 

			IItemContainerGenerator generator = itemsControl.ItemContainerGenerator; 
			bool newlyRealized = false;
			// A negative position index with no offset means the generator has no position to
			// start from, and null is returned.
			GeneratorPosition pos = generator.GeneratorPositionFromIndex(index); 
			if (pos.Index > -1 || pos.Offset > 0)
			{
				// The generator must be disposed to end the generation pass. Disposing is also
				// needed before another StartAt can begin.
				using (IDisposable d = generator.StartAt(pos, GeneratorDirection.Forward, true))
				{
					container = generator.GenerateNext(out newlyRealized);
					if (newlyRealized)
					{
						// The container is prepared only when it is already in the visual tree.
						// The template is applied after any newly realized container, and its
						// result is not used.
						if (VisualTreeHelper.GetParent(container) != null)
						{
							generator.PrepareItemContainer(container);
						}
						bool hullSuccess = itemsControl.ApplyTemplate();
					}
				}
			}
			return container; 
		}

		protected virtual Visual GetItemContainerAtIndex(ItemsControl itemsControl, int index)
		{
			Visual vis = null;
			if (itemsControl.HasItems && itemsControl.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
			{
				// Only an upper bound is checked. A negative index reaches ContainerFromIndex
				// unchecked.
				if (itemsControl.Items.Count > index)
				{
					DependencyObject container = itemsControl.ItemContainerGenerator.ContainerFromIndex(index);
					if (container == null)
					{
						container = GenerateContainerForItemIndex(itemsControl, index);
					}
					if (container != null && container is Visual)
					{
						vis = (Visual)container;
					}
				}
			}
			else if (itemsControl.ItemContainerGenerator.Status == GeneratorStatus.NotStarted)
			{
				DependencyObject container = GenerateContainerForItemIndex(itemsControl, index);
				if (container != null && container is Visual)
				{
					vis = (Visual)container;
				}
			}
			return vis;
		}



		//--------------------- GetSubitem ---------------------//


		/// <summary>
		/// Uses the automation peers to find out the subitem for the specified element
		/// </summary>
		/// <param name="fElement"></param>
		/// <returns></returns>
		protected virtual Subitem GetSubitemUsingPeers(FrameworkElement fElement)
		{
			Subitem subitem = null;
			string img = string.Empty;
			FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer(fElement);

			string name = elementPeer.GetName();

			List<AutomationPeer> childElements = elementPeer.GetChildren();
			if (childElements != null)
			{
				foreach (AutomationPeer peer in childElements)
				{
					// The first image found is kept, but a non-empty text block always wins and
					// ends the scan. The element's own name is used only when no text and no image
					// was found.
					if (peer is ImageAutomationPeer && img.Trim().Length == 0)
					{
						UIElement image = ((ImageAutomationPeer)peer).Owner;
						if (image is Image)
						{
							img = GetTagForImage((Image)image);
						}
					}
					else if (peer is TextBlockAutomationPeer)
					{
						string txt = peer.GetName();
						if (txt != null && txt.Trim().Length > 0)
						{
							subitem = new Text(txt);
							break;
						}
					}
				}
			}	
			if (subitem == null && img != null && img.Trim().Length > 0)
			{
				subitem = new RFS.Image(img);
			}
			if (subitem == null && name != null && name.Trim().Length > 0)
			{
				subitem = new Text(name);
			}
			return subitem;
		}

		/// <summary>
		/// Finds the repective subitem and its complete information in the 
		/// given element
		/// </summary>
		/// <param name="fElement"></param>
		/// <param name="subitem"></param>
		/// <returns></returns>
		protected virtual WpfSubitemInfo FindSubitemInfoUsingPeers(FrameworkElement fElement, Subitem subitem)
		{
			WpfSubitemInfo subitemInfo = null;
			// For an image subitem this holds the tag to match rather than text.
			string subitemText = string.Empty; //could be text or left over string to match for image
			int subitemIndex = 0;
			bool isImageSubitem = false;
			if (subitem is Text)
			{
				subitemText = ((Text)subitem).GetText();
				subitemIndex = ((Text)subitem).GetIndex();
				isImageSubitem = false;
			}
			else if (subitem is RFS.Image)
			{
				subitemText = ((RFS.Image)subitem).GetTag();
				subitemIndex = ((RFS.Image)subitem).GetIndex();
				isImageSubitem = true;
			}
			else
			{	
				return subitemInfo;
			}

			FrameworkElementAutomationPeer elementPeer = new FrameworkElementAutomationPeer(fElement);
			List<AutomationPeer> childElements = elementPeer.GetChildren();
			if (childElements != null)
			{
				foreach (AutomationPeer peer in childElements)
				{
					// A text subitem looks only at text block peers and an image subitem only at
					// image peers. A text subitem never matches an image with the same name, and
					// the reverse also holds.
					if (!isImageSubitem)
					{
						if (peer is TextBlockAutomationPeer)
						{
							string txt = peer.GetName();
							if (txt != null && txt.Trim().Length > 0 && txt.Equals(subitemText))
							{
								if (subitemIndex == 0)
								{
									TextBlockAutomationPeer txtPeer = peer as TextBlockAutomationPeer;
									subitemInfo = new WpfSubitemInfo();
									subitemInfo.SetSubitemRect(GetChildRectWRTParent(txtPeer.Owner));
									subitemInfo.SetUIElement(fElement);
									subitemInfo.SetSubitemUIElement(txtPeer.Owner);
									break;
								}
								// Each equal text found before the requested one uses up one
								// index. Example: index 2 skips the first two matching text blocks
								// and returns the third.
								subitemIndex--;
							}
						}
					}
					else if (peer is ImageAutomationPeer)
					{
						UIElement image = ((ImageAutomationPeer)peer).Owner;
						if (image is Image)
						{
							string tag = GetTagForImage((Image)image);
							if (subitemText.Equals(tag))
							{
								if (subitemIndex == 0)
								{
									subitemInfo = new WpfSubitemInfo();
									subitemInfo.SetSubitemUIElement(image);
									subitemInfo.SetSubitemRect(GetChildRectWRTParent(image));
									subitemInfo.SetUIElement(fElement);
									break;
								}
								// Image matches use up the index in the same way as text, so index
								// 1 returns the second child image whose tag is equal.
								subitemIndex--;
							}
						}
					}
				}
			}
			// The element's own name is tried only for a text subitem that still has no remaining
			// index, so an index left over from the child scan never matches the element itself.
			// GetName is assumed non-null here: a null name throws instead of returning no match.
			if (subitemInfo == null && !isImageSubitem && subitemIndex == 0) //check for text in this element itself
			{
				string txt = elementPeer.GetName();
				if (txt.Equals(subitemText))
				{
					subitemInfo = new WpfSubitemInfo();
					subitemInfo.SetUIElement(fElement);
					subitemInfo.SetSubitemUIElement(fElement);
					subitemInfo.SetSubitemRect(GetClickableRect(fElement));
				}
			}
			return subitemInfo;
		}

		/// <summary>
		/// Tries to find the subitem in the ContentControl Content using peers
		/// </summary>
		/// <param name="contentCtrl"></param>
		/// <returns></returns>
		protected virtual Subitem GetSubitemInContentControlUsingPeers(ContentControl contentCtrl)
		{
			Subitem subitem = null;
			if (contentCtrl.HasContent && contentCtrl.Content is FrameworkElement)
			{
				subitem = GetSubitemUsingPeers((FrameworkElement)contentCtrl.Content);
			}
			if (subitem == null)
				subitem = GetSubitemUsingPeers(contentCtrl);
			return subitem;
		}

		/// <summary>
		/// Gets the subitem available in the Content of ContentControl
		/// </summary>
		/// <param name="contentCtrl"></param>
		/// <returns></returns>
		protected virtual Subitem GetSubitemInContentControl(ContentControl contentCtrl)
		{
			Subitem subitem = null;
			if (contentCtrl.HasContent)
			{
				object content = contentCtrl.Content;
				if (content is string)
				{
					subitem = new Text(content.ToString());
				}
				else if (content is TextBlock)
				{
					subitem = new Text(((TextBlock)content).Text);
				}
				else if (content is Image)
				{
					subitem = new RFS.Image(GetTagForImage((Image)content));
				}
				else
				{
					subitem = GetSubitemInContentControlUsingPeers(contentCtrl);
				}
			}
			return subitem;
		}

		/// <summary>
		/// Finds the repective subitem and its complete information in the 
		/// given element
		/// </summary>
		/// <param name="contentCtrl"></param>
		/// <param name="subitem"></param>
		/// <returns></returns>
		protected virtual WpfSubitemInfo FindSubitemInfoInContentControlUsingPeers(ContentControl contentCtrl, Subitem subitem)
		{
			WpfSubitemInfo subitemInfo = null;
			if (contentCtrl.HasContent && contentCtrl.Content is FrameworkElement)
			{
				subitemInfo = FindSubitemInfoUsingPeers((FrameworkElement)contentCtrl.Content, subitem);
			}
			if (subitemInfo == null)
				subitemInfo = FindSubitemInfoUsingPeers(contentCtrl, subitem);
			return subitemInfo;
		}

		/// <summary>
		/// Gets the actual element corresponding to the subitem present within the element
		/// </summary>
		/// <param name="contentCtrl"></param>
		/// <param name="subitem"></param>
		/// <returns></returns>
		protected virtual WpfSubitemInfo FindSubitemInfoInContentControl(ContentControl contentCtrl, Subitem subitem)
		{
			WpfSubitemInfo subitemInfo = null;
			if (contentCtrl.HasContent)
			{
				string subitemText = string.Empty;
				int subitemIndex = 0;

				if (subitem is Text)
				{
					subitemText = ((Text)subitem).GetText();
					subitemIndex = ((Text)subitem).GetIndex();

					//check for content
					object content = contentCtrl.Content;
					if (content is string)
					{
						if (content.ToString().Equals(subitemText))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetUIElement(contentCtrl);
								subitemInfo.SetSubitemUIElement(contentCtrl);
								subitemInfo.SetSubitemRect(GetClickableRect(contentCtrl));
							}
							else
							{
								// A plain string or single text block holds only one occurrence,
								// so a matching text with a nonzero index cannot exist and is
								// reported as an error rather than returned as null. A text that
								// does not match still returns null.
								throw new SubitemNotFoundException("Not able to find text at index " + subitemIndex);
							}
						}
					}
					else if (content is TextBlock)
					{
						TextBlock txtBlk = (TextBlock)content;
						if (subitemText.Equals(txtBlk.Text))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetSubitemUIElement(txtBlk);
								subitemInfo.SetSubitemRect(GetChildRectWRTParent(txtBlk));
								subitemInfo.SetUIElement(contentCtrl);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + subitemIndex);
							}
						}
					}
					else
					{
						subitemInfo = FindSubitemInfoInContentControlUsingPeers(contentCtrl, subitem);
					}
				}
				else if (subitem is RFS.Image)
				{
					subitemText = ((RFS.Image)subitem).GetTag();
					subitemIndex = ((RFS.Image)subitem).GetIndex();

					if (contentCtrl.Content is System.Windows.Controls.Image)
					{
						System.Windows.Controls.Image img = (System.Windows.Controls.Image)contentCtrl.Content;
						string tag = GetTagForImage(img);
						// A content image with no Source gives a null tag, and this call then
						// throws a NullReferenceException.
						if (tag.Equals(subitemText))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetSubitemRect(GetChildRectWRTParent(img));
								subitemInfo.SetUIElement(contentCtrl);
								subitemInfo.SetSubitemUIElement(img);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find image at index " + subitemIndex);
							}
						}
					}
					else
					{
						subitemInfo = FindSubitemInfoInContentControlUsingPeers(contentCtrl, subitem);
					}
				}
			}
			return subitemInfo;
		}



		/// <summary>
		/// Tries to find the subitem in the HeaderedContentControl Header using peers
		/// </summary>
		/// <param name="hdrContentCtrl"></param>
		/// <returns></returns>
		protected virtual Subitem GetSubitemInHeaderedContentControlUsingPeers(HeaderedContentControl hdrContentCtrl)
		{
			Subitem subitem = null;
			if (hdrContentCtrl.HasHeader && hdrContentCtrl.Header is FrameworkElement)
			{
				subitem = GetSubitemUsingPeers((FrameworkElement)hdrContentCtrl.Header);
			}
			if (subitem == null)
				subitem = GetSubitemUsingPeers(hdrContentCtrl);
			return subitem;
		}

		/// <summary>
		/// Gets the subitem available in the Header of HeaderedContentControl
		/// </summary>
		/// <param name="hdrItmsCtrl"></param>
		/// <returns></returns>
		protected virtual Subitem GetSubitemInHeaderedContentControl(HeaderedContentControl hdrItmsCtrl)
		{
			Subitem subitem = null;
			if (hdrItmsCtrl.HasHeader)
			{
				object hdr = hdrItmsCtrl.Header;
				if (hdr is string)
				{
					subitem = new Text(hdr.ToString());
				}
				else if (hdr is TextBlock)
				{
					subitem = new Text(((TextBlock)hdr).Text);
				}
				else if (hdr is Image)
				{
					subitem = new RFS.Image(GetTagForImage((Image)hdr));
				}
				else
				{
					subitem = GetSubitemInHeaderedContentControlUsingPeers(hdrItmsCtrl);
				}
			}
			return subitem;
		}

		/// <summary>
		/// Finds the repective subitem and its complete information in the 
		/// given element
		/// </summary>
		/// <param name="contentCtrl"></param>
		/// <param name="subitem"></param>
		/// <returns></returns>
		protected virtual WpfSubitemInfo FindSubitemInfoInHeaderedContentControlUsingPeers(HeaderedContentControl contentCtrl, Subitem subitem)
		{
			WpfSubitemInfo subitemInfo = null;
			if (contentCtrl.HasHeader && contentCtrl.Header is FrameworkElement)
			{
				subitemInfo = FindSubitemInfoUsingPeers((FrameworkElement)contentCtrl.Header, subitem);
			}
			if (subitemInfo == null)
				subitemInfo = FindSubitemInfoUsingPeers(contentCtrl, subitem);
			return subitemInfo;
		}

		/// <summary>
		/// Gets the actual element corresponding to the subitem present within the element
		/// </summary>
		/// <param name="contentCtrl"></param>
		/// <param name="subitem"></param>
		/// <returns></returns>
		protected virtual WpfSubitemInfo FindSubitemInfoInHeaderedContentControl(HeaderedContentControl contentCtrl, Subitem subitem)
		{
			WpfSubitemInfo  subitemInfo = null;
			if (contentCtrl.HasHeader)
			{
				string subitemText = string.Empty;
				int subitemIndex = 0;

				if (subitem is Text)
				{
					subitemText = ((Text)subitem).GetText();
					subitemIndex = ((Text)subitem).GetIndex();

					//check for content
					object content = contentCtrl.Header;
					if (content is string)
					{
						if (content.ToString().Equals(subitemText))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetUIElement(contentCtrl);
								subitemInfo.SetSubitemUIElement(contentCtrl);
								subitemInfo.SetSubitemRect(GetClickableRect(contentCtrl));
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + subitemIndex);
							}
						}
					}
					else if (content is TextBlock)
					{
						TextBlock txtBlk = (TextBlock)content;
						if (subitemText.Equals(txtBlk.Text))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetSubitemUIElement(txtBlk);
								subitemInfo.SetSubitemRect(GetChildRectWRTParent(txtBlk));
								subitemInfo.SetUIElement(contentCtrl);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + subitemIndex);
							}
						}
					}
					else
					{
						subitemInfo = FindSubitemInfoInHeaderedContentControlUsingPeers(contentCtrl, subitem);
					}
				}
				else if (subitem is RFS.Image)
				{
					subitemText = ((RFS.Image)subitem).GetTag();
					subitemIndex = ((RFS.Image)subitem).GetIndex();

					if (contentCtrl.Header is System.Windows.Controls.Image)
					{
						System.Windows.Controls.Image img = (System.Windows.Controls.Image)contentCtrl.Header;
						string tag = GetTagForImage(img);
						// Same as the content case: a header image with no Source gives a null
						// tag, and Equals on it throws.
						if (tag.Equals(subitemText))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetSubitemRect(GetChildRectWRTParent(img));
								subitemInfo.SetUIElement(contentCtrl);
								subitemInfo.SetSubitemUIElement(img);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find image at index " + subitemIndex);
							}
						}
					}
					else
					{
						subitemInfo = FindSubitemInfoInHeaderedContentControlUsingPeers(contentCtrl, subitem);
					}
				}
			}
			return subitemInfo;
		}


		////--- HeaderedItemsControl---////


		/// <summary>
		/// Finds the WpfSubitemInfo for HeaderedItemsControl using peers
		/// </summary>
		/// <param name="hdrItmsCtrl"></param>
		/// <param name="subitem"></param>
		/// <returns></returns>
		protected virtual WpfSubitemInfo FindSubitemInfoInHeaderedItemsControlUsingPeers(HeaderedItemsControl hdrItmsCtrl, Subitem subitem)
		{
			// Unlike the content-control variant, no attempt is made on the header element first.
			// Only the control's own peers are searched.
			return FindSubitemInfoUsingPeers(hdrItmsCtrl, subitem);
		}

		/// <summary>
		/// Gets the actual element corresponding to the subitem present within the element
		/// </summary>
		/// <param name="hdrItmsCtrl"></param>
		/// <param name="subitem"></param>
		/// <returns></returns>
		protected virtual WpfSubitemInfo FindSubitemInfoInHeaderedItemsControl(HeaderedItemsControl hdrItmsCtrl, Subitem subitem)
		{
			WpfSubitemInfo subitemInfo = null;
			if (hdrItmsCtrl.HasHeader)
			{
				string subitemText = string.Empty;
				int subitemIndex = 0;

				if (subitem is Text)
				{
					subitemText = ((Text)subitem).GetText();
					subitemIndex = ((Text)subitem).GetIndex();

					//check for content
					object hdr = hdrItmsCtrl.Header;
					if (hdr is string)
					{
						if (hdr.ToString().Equals(subitemText))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetUIElement(hdrItmsCtrl);
								subitemInfo.SetSubitemUIElement(hdrItmsCtrl);
								subitemInfo.SetSubitemRect(GetClickableRect(hdrItmsCtrl));
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + subitemIndex);
							}
						}
					}
					else if (hdr is TextBlock)
					{
						TextBlock txtBlk = (TextBlock)hdr;
						if (subitemText.Equals(txtBlk.Text))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetSubitemRect(GetChildRectWRTParent(txtBlk));
								subitemInfo.SetUIElement(hdrItmsCtrl);
								subitemInfo.SetSubitemUIElement(txtBlk);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + subitemIndex);
							}
						}
					}
					else
					{
						subitemInfo = FindSubitemInfoInHeaderedItemsControlUsingPeers(hdrItmsCtrl, subitem);
					}
				}
				else if (subitem is RFS.Image)
				{
					subitemText = ((RFS.Image)subitem).GetTag();
					subitemIndex = ((RFS.Image)subitem).GetIndex();

					if (hdrItmsCtrl.Header is System.Windows.Controls.Image)
					{
						System.Windows.Controls.Image img = (System.Windows.Controls.Image)hdrItmsCtrl.Header;
						string tag = GetTagForImage(img);
						// A header image with no Source gives a null tag, and Equals on it throws.
						if (tag.Equals(subitemText))
						{
							if (subitemIndex == 0)
							{
								subitemInfo = new WpfSubitemInfo();
								subitemInfo.SetSubitemRect(GetChildRectWRTParent(img));
								subitemInfo.SetUIElement(hdrItmsCtrl);
								subitemInfo.SetSubitemUIElement(img);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find image at index " + subitemIndex);
							}
						}
					}
					else
					{
						subitemInfo = FindSubitemInfoInHeaderedItemsControlUsingPeers(hdrItmsCtrl, subitem);
					}
				}
			}
			return subitemInfo;
		}

		/// <summary>
		/// Tests if this UI Element has the keyboard focus.
		/// </summary>
		/// <returns>Is the keyboard focus on the control.</returns>
		public override bool HasFocus()
		{
			return myTestObject.IsFocused;
		}

		/// <summary>
		/// Tests if this UI Element is enabled.
		/// </summary>
		/// <returns>Is the control enabled.</returns>
		public override bool IsEnabled()
		{
			return myTestObject.IsEnabled;
		}

		
		/// <summary>
		/// Tests if this UI Element is opaque.
		/// </summary>
		/// <returns>Is the control opaque.</returns>
		public override bool IsOpaque()
		{
			// Any opacity other than exactly 0 counts as opaque, so 0.01 reports true.
			return myTestObject.Opacity != 0;
		}

		/// <summary>
		/// Tests if the UI Element is visible.
		/// </summary>
		/// <returns>Is the control visible.</returns>
		public override bool IsShowing()
		{
			return myTestObject.IsVisible;
		}

		protected override Rect GetClientRectangle()
		{
			Size renderSize = myTestObject.RenderSize;
			// The width and height are truncated to whole units. Example: 10.7 x 5.2 becomes 10 x
			// 5.
			return new Rect (0, 0, (int)renderSize.Width, (int)renderSize.Height);
		}

		/// <summary>
		/// Asks UI Automation for a clickable point. The cast to FrameworkElement throws for a test
		/// object that is a UIElement but not a FrameworkElement, and a peer that reports no
		/// clickable point throws from GetClickablePoint, so callers get an exception rather than a
		/// fallback point.
		/// </summary>
		protected override Point GetClickablePoint()
		{
			AutomationPeer automationPeer = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement((FrameworkElement)theTestObject);
			Point targetPoint = automationPeer.GetClickablePoint();
			return targetPoint;
		}

	}
}
