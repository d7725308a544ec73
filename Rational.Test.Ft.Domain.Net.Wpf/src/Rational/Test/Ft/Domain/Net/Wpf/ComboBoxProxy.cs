/*
 * Exposes a WPF ComboBox to the test domain as an object that can be typed into and selected from.
 * It turns hit-test points into recorded action arguments, builds data-driven Select or SetText
 * commands, and resolves script subitems (text, image or index) to item containers and rectangles.
 * Finding a subitem opens the drop-down first. Each container is then checked by its direct
 * content and, failing that, through automation peers. The item index found is carried in
 * WpfComboBoxSubitemInfo, which Select(string) and ScrollIntoView use to set SelectedIndex
 * directly. After a container is generated for an index, Virtualize asks the generator again and
 * removes an already realized entry at that position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using Image = System.Windows.Controls.Image;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using System.Text;
using Rational.Test.Ft.Script;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class ComboBoxProxy : SelectorProxy, Rational.Test.Ft.Object.Interfaces.IText, Rational.Test.Ft.Object.Interfaces.ISelect
    {
        /// <summary>
        /// Holds the same object as theTestObject, typed as ComboBox; the constructor's cast throws
        /// for any other type.
        /// </summary>
        ComboBox myTestObject;
        /// <summary>
        /// One logger shared by every instance; calls to it are guarded by FtDebug.DEBUG in some
        /// places and not in others.
        /// </summary>
        static FtDebug debug = new FtDebug("ComboBoxProxy");

        public ComboBoxProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            myTestObject = (ComboBox)theTestObject;
        }

        public override string GetTestObjectClassName()
        {
            return WPFTEXTSELECTGUISUBITEMTESTOBJECT_CLASSNAME;
        }

        public override string GetRole()
        {
            return "ComboBox";
        }
      
        /// <summary>
        /// Climbs from the hit visual to the nearest ComboBox, ComboBoxItem or ToggleButton. A
        /// ToggleButton gives an empty argument list and a ComboBoxItem gives one Text argument.
        /// Anything else, including a missed hit test, defers to the base class.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point pt)
        {
            ArrayList actionArgs = new ArrayList();
            DependencyObject visualParent = null;
            string textInComboBoxItem = null;
			
			// HitTest expects coordinates relative to the visual, so the screen point is converted
			// first.
			Point pointOnMonitor = ((UIElement) theTestObject).PointFromScreen(new Point(pt.X, pt.Y));
            HitTestResult hitTestResult = VisualTreeHelper.HitTest((Visual) theTestObject,
														   pointOnMonitor);
			debug.Debug(theTestObject + "->GetActionArgs HitTest = " + hitTestResult);
			
			if (hitTestResult != null)
			{
				visualParent = hitTestResult.VisualHit;
				while (visualParent != null
					&& !(visualParent is ComboBox || visualParent is ComboBoxItem||visualParent is ToggleButton))
				{
					debug.Debug(theTestObject + "->GetActionArgs Visual Parent = " + visualParent);
					visualParent = VisualTreeHelper.GetParent(visualParent);
					
				}
			}
           
			// Tested before the ComboBoxItem branch, so a hit on the toggle yields no subitem
			// argument at all.
			if (visualParent is ToggleButton)
			{
				return actionArgs;
			}
			
			if (visualParent is ComboBoxItem)
			{
				ComboBoxItem item = (ComboBoxItem) visualParent;
				object content = item.Content;
				// For non-string DependencyObject content, the text of its first direct visual
				// child whose type is exactly TextBlock is used. For example, a StackPanel holding
				// an Image and a TextBlock "Red" gives "Red". A subclass of TextBlock does not
				// match this exact type-name test.
				if (!content.GetType().ToString().Equals("System.String") && content is DependencyObject)
				{
					// get all the children of that item
					for (int i = 0; i < VisualTreeHelper.GetChildrenCount((DependencyObject) content); i++)
					{
						DependencyObject child = VisualTreeHelper.GetChild((DependencyObject) content, i);
						if (child.GetType().ToString().Equals("System.Windows.Controls.TextBlock"))
						{
							textInComboBoxItem = ((TextBlock)child).Text;
							break;
						}                                              
					}
				}
				// With no TextBlock found, the content's ToString() is recorded, e.g. a plain
				// string item "Red" yields Text("Red").
				if (textInComboBoxItem == null)
				{
					actionArgs.Add(new Rational.Test.Ft.Script.Text((content).ToString()));
				}
				else
				{
					actionArgs.Add(new Rational.Test.Ft.Script.Text(textInComboBoxItem));
				}
				debug.Debug(theTestObject + "->GetActionArgs found ComboBoxItem = " + visualParent);
			}
			else
				return base.GetActionArgs(pt);
			
			return actionArgs;
		}
		
		/// <summary>
		/// Before the generator has started there are no containers to collect. The drop-down is
		/// opened and the template applied so generation can begin, and the drop-down is closed
		/// again before the base class gathers the containers.
		/// </summary>
		protected override ArrayList GetItemContainers()
		{
			if (myTestObject.ItemContainerGenerator.Status == GeneratorStatus.NotStarted)
			{
				myTestObject.IsDropDownOpen=true;
				bool b = myTestObject.ApplyTemplate();
				myTestObject.IsDropDownOpen=false;
			}
			return base.GetItemContainers();
		}
		
		/// <summary>
		/// Starts the generator at the index's position and takes the next container. Only a newly
		/// realized container is prepared, and the items control's template is then applied.
		/// Preparation failures are only logged, so an unprepared container can be returned.
		/// Virtualize runs for the same index in every case, and null is returned when nothing was
		/// generated.
		/// </summary>
		protected override DependencyObject GenerateContainerForItemIndex(ItemsControl itemsControl, int index)
		{
			DependencyObject container = null;
			IItemContainerGenerator generator = itemsControl.ItemContainerGenerator;
			bool newlyRealized;
			GeneratorPosition position = generator.GeneratorPositionFromIndex(index);
			// A negative generator position index with no offset means the item has no start
			// point; nothing is generated then.
			if (position.Index > -1 || position.Offset > 0)			
			{
				// Passing true lets StartAt begin on an already realized item; GenerateNext then
				// returns that existing container with newlyRealized false.
				using (generator.StartAt(position, GeneratorDirection.Forward, true))
				{
					container = generator.GenerateNext(out newlyRealized);
					if (newlyRealized)
					{
                        try 
						{
							generator.PrepareItemContainer(container);
						}
						catch (Exception e) 
						{
							if (FtDebug.DEBUG)
                            {
								debug.debug("ComboBoxProxy, GenerateContainerForItemIndex, PrepareItemContainer : " + e.Message);
							}
						}
						
						bool applyTemplate = itemsControl.ApplyTemplate();
					}
				}
			}
			Virtualize(itemsControl, index);
			return container;
		}	
		
		/// <summary>
		/// Generates at the index again. When the container there is already realized, it removes
		/// one entry from the generator at that position. Unlike the generating step, it needs
		/// position.Index above -1, so a position that has only an offset is left untouched. Every
		/// exception is swallowed and only logged in debug mode.
		/// </summary>
		protected virtual void Virtualize(ItemsControl itemsControl, int index)
		{
			try 
			{
				DependencyObject container = null;
				IItemContainerGenerator generator = itemsControl.ItemContainerGenerator;
				bool newlyRealized;
				GeneratorPosition position = generator.GeneratorPositionFromIndex(index);
				if (position.Index > -1)			
				{
					using (generator.StartAt(position, GeneratorDirection.Forward, true))
					{
						container = generator.GenerateNext(out newlyRealized);
						if (!newlyRealized)
						{
							generator.Remove(position, 1);
							if (FtDebug.DEBUG)
								debug.debug("ComboBoxProxy, virtualized:" + position + " : " + index);
						}
					}
				}
			}
			catch (Exception e) 
			{
				if (FtDebug.DEBUG)
					debug.debug("ComboBoxProxy, Exception virtualizing back : " + index + " : " + e.Message);
			}
		}	

		/// <summary>
		/// Reports the live drop-down state of the control; this is separate from the flag stored
		/// in WpfComboBoxSubitemInfo.
		/// </summary>
		public bool IsDropDown()
		{
		   return ((ComboBox)theTestObject).IsDropDownOpen;
		}

		/// <summary>
		/// Decides whether GetDataDrivableCommand produces SetText or Select, and whether SetText
		/// is allowed.
		/// </summary>
		protected bool isEditable()
		{
			return myTestObject.IsEditable && !myTestObject.IsReadOnly;
		}
		
		protected string GetCurrentText()
		{
			return myTestObject.Text;
		}
		
		/// <summary>
		/// Returns at most limit texts. With more items than the limit, the first limit items are
		/// read one at a time through their containers, e.g. 250 items with a limit of 100 give 100
		/// texts. Otherwise GetAllItemsData supplies the list.
		/// </summary>
		protected string[] GetAllText(int limit)
		{
			string[] texts = null;
			
			if (myTestObject.Items.Count > limit)
			{
				texts = new string[limit];
				for (int index = 0; index < limit; index++)
				{
					texts[index] = GetItemTextAtIndex(index);
				}
			}
			else
				texts = GetAllItemsData(true);
			
			return texts;
		}

		/// <summary>
		/// An empty box gives null. A non-editable box gives Select, with the selected item's text
		/// as the datapool value, or item 0's text when nothing is selected. It does so only when
		/// nothing is selected or that text is non-empty; a selected empty-text item gives null. An
		/// editable box gives SetText with its current text. Both offer up to 100 item texts as
		/// datapool choices.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			if (GetItemsCount() == 0) return null;
			
			int selectedIndex = (myTestObject.SelectedIndex);			
			ArrayList items = GetItemContainers();
			string selectedText = selectedIndex >= 0 ? GetItemTextAtIndex(selectedIndex) : (GetItemsCount() >= 0 ? GetItemTextAtIndex(0) : null);

			if (!isEditable())
            {
				if (selectedIndex < 0 || (selectedText != null && !selectedText.Equals("")))
					return MethodSpecification.ProxyMethod(this, "Select", new object[] {MethodSpecification.DatapoolRef(selectedText, GetAllText(100))});
			}
			else
				return MethodSpecification.ProxyMethod(this, "SetText", new object[] {MethodSpecification.DatapoolRef(GetCurrentText(), GetAllText(100))});
			return null;
				
		}
		
		/// <summary>
		/// Returns an empty string when the container at the index is not a ListBoxItem.
		/// </summary>
		protected string GetItemTextAtIndex(int selected)
		{
			string itemText = string.Empty;
			
			
			//To get the Children Container view
			Visual view = GetItemContainerAtIndex(selected);
			if (view is ListBoxItem)
				itemText = GetItemData((ListBoxItem)view, true);
			return itemText;
		}
		
		/// <summary>
		/// While the box is open, the height grows by the drop-down's maximum height, e.g. a
		/// 22-high box with MaxDropDownHeight 200 reports 222.
		/// </summary>
		protected override Rect GetClientRectangle()
		{
			Rect clientRectangle = base.GetClientRectangle();
			
			if (myTestObject.IsDropDownOpen)
			{
				clientRectangle.Height += myTestObject.MaxDropDownHeight;
			}
			return clientRectangle;
		}
		
		#region IText Implementation

		/// <summary>
		/// The read-only check comes first, so a box that is both read-only and disabled reports
		/// read-only. The text is assigned directly to the control.
		/// </summary>
		public void SetText(string text)
		{
			if (!isEditable())
				throw new UnableToPerformActionException(Message.Fmt("net.combobox.read_only"));
			if (!IsEnabled())
				throw new UnableToPerformActionException(Message.Fmt("net.combobox.disabled"));
			myTestObject.Text = text;
		}

		/// <summary>
		/// Joins every item text with "\n", e.g. items A, B and C give "A\nB\nC"; a null list gives
		/// an empty string.
		/// </summary>
		public string GetText()
		{
			string[] texts = GetAllText(GetItemsCount());
			int count = texts == null ? 0 : texts.Length;
			StringBuilder builder = new StringBuilder();
			for (int index = 0; index < count; index++)
			{
				if (index != 0) builder.Append("\n");
				builder.Append(texts[index]);
			}
			return builder.ToString();
		}
		
		public string GetSelectedText()
		{
			string selectedText = string.Empty;
			string[] texts = GetSelectedItemsData(true);
			if (texts != null && texts.Length != 0)
				selectedText = texts[0];
			return selectedText;
		}

		#endregion
		
		#region ISelect Interface Implementation

		/// <summary>
		/// Accepts only 0 to Items.Count - 1; a negative index also throws this message.
		/// </summary>
		public void Select(int index)
		{
			if (index > -1 && index < myTestObject.Items.Count)
			{
				myTestObject.SelectedIndex  = index;
				return;
			}
			throw new UnableToPerformActionException("Index value greater than ComboBox Items Count");
		}

		/// <summary>
		/// FindSubitem opens the drop-down. For a combo-box info with a valid index, the item is
		/// selected directly and the drop-down is closed again. An index outside the item range
		/// throws, including -1 when no index was recorded. Any other info type falls back to a
		/// click on the text.
		/// </summary>
		public void Select(string item)
		{
			WpfSubitemInfo info = FindSubitem(new Rational.Test.Ft.Script.Text(item));
			if (info is WpfComboBoxSubitemInfo)
			{
				int index = ((WpfComboBoxSubitemInfo)info).GetItemIndex();
				if(index >-1 && index < myTestObject.Items.Count)
				{
					myTestObject.SelectedIndex = index;
					if (myTestObject.IsDropDownOpen)
						myTestObject.IsDropDownOpen = false;  //returning back for generating the items
				}
				else
				{
					throw new UnableToPerformActionException("Index value greater than ComboBox Items Count");
				}
			}
			else					
				Click(new Rational.Test.Ft.Script.Text(item));
		}
		#endregion
		
		/**
		 * Method to bring the Subitem to view
		 * @param info
		 */
		protected override System.Drawing.Rectangle ScrollIntoView(WpfSubitemInfo info) 
		{
			Rectangle result = Rectangle.Empty;

			// When the info's container is realized, it is brought into view and selected as a
			// side effect. The whole combo box's screen rectangle is returned rather than the
			// item's. Other cases go to the base class.
			if (info is WpfComboBoxSubitemInfo)
			{
				WpfComboBoxSubitemInfo comboInfo = (WpfComboBoxSubitemInfo)info;
				int itemIndex = comboInfo.GetItemIndex();
				if (itemIndex > -1)
				{
					DependencyObject dependencyObject = myTestObject.ItemContainerGenerator.ContainerFromIndex(itemIndex);
					if (dependencyObject is ListBoxItem)
					{
						((ListBoxItem)dependencyObject).BringIntoView();
						myTestObject.SelectedIndex = itemIndex;
						Rect visibleScreenRect = new Rect(
							myTestObject.PointToScreen(new Point(0, 0)),
							myTestObject.RenderSize);
						return WpfConverter.GetNetRectangle(visibleScreenRect);
					}
				}
				
			}
			
			result = base.ScrollIntoView(info);
			return result;
		}

		/**
		 * This method is used to find out the subitem info in ComboBox using the automation peers
		 */
		protected override WpfSubitemInfo FindSubitemInfoUsingPeers(FrameworkElement fElement, Rational.Test.Ft.Script.Subitem subitem)
		{
			// Only a ListBoxItem with content is searched. The first match fills a new combo info.
			// If no UI element ends up set, the base class search result is returned instead.
			ListBoxItem element = null;

			if (fElement is ListBoxItem)
				element = (ListBoxItem)fElement;

			WpfComboBoxSubitemInfo info = new WpfComboBoxSubitemInfo();
			if (element != null && element.HasContent)
			{
				string textToBeClicked = string.Empty;
				int index = 0;
				// TextBlock and Label child peers whose non-blank name equals the text count as
				// matches. The subitem index skips that many earlier matches, e.g. index 1 takes
				// the second "Red". The rect comes from the owner's position inside the item when
				// possible, otherwise from the peer bounds.
				if (subitem is Rational.Test.Ft.Script.Text)
				{
					textToBeClicked = ((Rational.Test.Ft.Script.Text)subitem).GetText();
					index = ((Rational.Test.Ft.Script.Text)subitem).GetIndex();
					ComboBoxAutomationPeer peerForCombo = new ComboBoxAutomationPeer(myTestObject);
					ListBoxItemAutomationPeer peer = new ListBoxItemAutomationPeer(element, peerForCombo);
					List<AutomationPeer> elementPeerChildren = peer.GetChildren();
					if (elementPeerChildren != null)
					{
						foreach (AutomationPeer childPeer in elementPeerChildren)
						{
							if (childPeer is TextBlockAutomationPeer)
							{
								string textInPeer = childPeer.GetName();
								if (textInPeer != null && textInPeer.Trim().Length > 0 && textInPeer.Equals(textToBeClicked))
								{
									if(index == 0)
									{
										TextBlockAutomationPeer textBlockPeer = (TextBlockAutomationPeer)childPeer;
										if (textBlockPeer.Owner is TextBlock)
										{
											info.SetSubitemRect(GetChildRectWRTParent(textBlockPeer.Owner, element));

											//To get the Item Index
											int index1 = myTestObject.ItemContainerGenerator.IndexFromContainer(element);
											info.SetItemIndex(index1);
											info.SetUIElement(textBlockPeer.Owner);
											break;
										}
										
										// The peer's bounding rectangle is in screen coordinates,
										// so its location is mapped into the item's space before
										// use.
										Rect bRect = textBlockPeer.GetBoundingRectangle();
										Point point = element.PointFromScreen(bRect.Location);
										info.SetUIElement(textBlockPeer.Owner);

										//To get the Item Index
										int containerIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(element);
										info.SetItemIndex(containerIndex);
										info.SetSubitemRect(new Rect(point, bRect.Size));
										break;
									}
									else
										index--;
								}
							}
							else if (childPeer is LabelAutomationPeer)
							{
								string textInPeer = childPeer.GetName();
								if (textInPeer != null && textInPeer.Trim().Length > 0 && textInPeer.Equals(textToBeClicked))
								{
									if(index == 0)
									{
										LabelAutomationPeer peer1 = (LabelAutomationPeer) childPeer;
										if (peer1.Owner is FrameworkElement)
										{
											info.SetSubitemRect(GetChildRectWRTParent(peer1.Owner, element));

											//To get the Item Index
											int index1 = myTestObject.ItemContainerGenerator.IndexFromContainer(element);
											info.SetItemIndex(index1);
											info.SetUIElement(peer1.Owner);
											break;
										}
										
										Rect bRect = peer1.GetBoundingRectangle();
										Point point = element.PointFromScreen(bRect.Location);
										info.SetUIElement(peer1.Owner);

										//To get the Item Index
										int containerIndex = myTestObject.ItemContainerGenerator.IndexFromContainer(element);
										info.SetItemIndex(containerIndex);
										info.SetSubitemRect(new Rect(point, bRect.Size));
										break;
									}
									else
										index--;
								}
							}
						}
					}
					else
					{
						// With no child peers, the item's own peer name is compared. A match
						// covers the whole item and sets no item index.
						string name = peer.GetName();
						if (name != null && name.Trim().Length > 0 && name.Equals(textToBeClicked))
						{
							info.SetUIElement(element);
							info.SetSubitemRect(new Rect(0, 0, element.RenderSize.Width, element.RenderSize.Height));
						}
					}
				}
				
				// Image owners match when GetTagForImage equals the subitem's tag, with the same
				// index skipping. Only the rect and element are set here, not the item index.
				if (subitem is Rational.Test.Ft.Script.Image)
				{
					textToBeClicked = ((Rational.Test.Ft.Script.Image)subitem).GetTag();
					index = ((Rational.Test.Ft.Script.Image)subitem).GetIndex();
					ComboBoxAutomationPeer peerForCombo = new ComboBoxAutomationPeer(myTestObject);
					ListBoxItemAutomationPeer peer = new ListBoxItemAutomationPeer(element, peerForCombo);
					List<AutomationPeer> elementPeerChildren = peer.GetChildren();
					if (elementPeerChildren != null)
					{
						foreach (AutomationPeer childPeer in elementPeerChildren)
						{
							if (childPeer is ImageAutomationPeer)
							{
								FrameworkElement image = (FrameworkElement) ((ImageAutomationPeer) childPeer).Owner;
								if (image is Image)
								{
									string imageTag = GetTagForImage(image as Image);
									if (textToBeClicked.Equals(imageTag))
									{
										if(index == 0)
										{
											info.SetSubitemRect(GetChildRectWRTParent(image, element));
											info.SetUIElement(image);
											break;
										}
										else
											index--;
									}
								}
							}
						}
					}
				}
			}


			if (info.GetUIElement() == null)
			{
				return base.FindSubitemInfoUsingPeers(fElement, subitem);
			}
			
			return info;
		}
		
		/// <summary>
		/// Yields an info with only the drop-down flag set; it has no element, rect or index.
		/// </summary>
		private WpfSubitemInfo findSubitemInfoForDropDownSubitem()
		{
			WpfComboBoxSubitemInfo info = new WpfComboBoxSubitemInfo();
			info.SetDropDown(true);
			return info;
		}
			
		/// <summary>
		/// Checks the container's direct content: a string or TextBlock equal to the text, or an
		/// Image with a matching tag. A match at index 0 fills the element, rect and item index. A
		/// match with any other index throws SubitemNotFoundException. Other content types go to
		/// the peer search, and no match returns an info without an element.
		/// </summary>
		private WpfSubitemInfo findSubitemInfoForSubitem(ListBoxItem lbItmsCtrl, Rational.Test.Ft.Script.Subitem subitem)
		{
			WpfComboBoxSubitemInfo info = new WpfComboBoxSubitemInfo();
			
			if (lbItmsCtrl.HasContent)
			{
				string textToBeClicked = string.Empty;
				int index = 0;
				if (subitem is Rational.Test.Ft.Script.Text)
				{
					textToBeClicked = ((Rational.Test.Ft.Script.Text)subitem).GetText();
					index = ((Rational.Test.Ft.Script.Text)subitem).GetIndex();
					
					object content = lbItmsCtrl.Content;
					if (content is string)
					{
						if (content.ToString().Equals(textToBeClicked))
						{
							if (index == 0)
							{
								info.SetUIElement(lbItmsCtrl);

								//To get the Item Index
								int index1 = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
								info.SetItemIndex(index1);
								// For string content, the clickable rect prefers a TextBlock, then
								// an Image, and otherwise covers the whole item.
								info.SetSubitemRect(GetClickableRect(lbItmsCtrl));
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + index);
							}
						}
					}
					else if (content is TextBlock)
					{
						TextBlock text = (TextBlock) content;
						if (textToBeClicked.Equals(text.Text))
						{
							if (index == 0)
							{
                                info.SetSubitemRect(GetChildRectWRTParent(text, lbItmsCtrl));

								//To get the Item Index
								int index1 = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
								info.SetItemIndex(index1);
								info.SetUIElement(text);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find text at index " + index);
							}
						}
					}
					else
					{
						return FindSubitemInfoUsingPeers(lbItmsCtrl, subitem);
					}
				}
				else if (subitem is Rational.Test.Ft.Script.Image)
				{
					textToBeClicked = ((Rational.Test.Ft.Script.Image)subitem).GetTag();
					index = ((Rational.Test.Ft.Script.Image)subitem).GetIndex();

					if (lbItmsCtrl.Content is Image)
					{
						Image image = (Image) lbItmsCtrl.Content;
						string getTextByTag = GetTagForImage(image);
						if (getTextByTag.Equals(textToBeClicked))
						{
							if (index == 0)
							{

								info.SetSubitemRect(GetChildRectWRTParent(image, lbItmsCtrl));

								//To get the Item Index
								int index1 = myTestObject.ItemContainerGenerator.IndexFromContainer(lbItmsCtrl);
								info.SetItemIndex(index1);
								info.SetUIElement(image);
							}
							else
							{
								throw new SubitemNotFoundException("Not able to find image at index " + index);
							}
						}
					}
					else
					{
						return FindSubitemInfoUsingPeers(lbItmsCtrl, subitem);
					}
				}			
			}
			
			return info;
		}
			
		public override void Click(MouseModifiers modifiers)
		{
			// Without an explicit point, it clicks GetComboBoxCenterPoint, which for an editable
			// box lies right of the text box.
			Click(modifiers, GetComboBoxCenterPoint());
		}
		
		/**
		 * Method used to find out the subitem info for given subitem
		 * @param subitem Subitem from script
		 */
		protected override WpfSubitemInfo FindSubitem(Rational.Test.Ft.Script.Subitem subitem)
		{		
			// The drop-down is opened here and left open; Select(string) closes it again. Text and
			// image subitems scan the containers in order and return the first one with a UI
			// element. If none matches, the last container's info is returned, or the initial
			// empty info when there are no containers. Other subitem kinds go to the base class.
			WpfSubitemInfo subitemInfo = new WpfComboBoxSubitemInfo();
			if (!myTestObject.IsDropDownOpen)
				myTestObject.IsDropDownOpen = true;
			
			if (subitem is Rational.Test.Ft.Script.Text || subitem is Rational.Test.Ft.Script.Image)
			{
				
				ArrayList itemsCollection = GetItemContainers(myTestObject);
				for (int i = 0; i < itemsCollection.Count; i++)
				{
					ListBoxItem listBoxItem = (ListBoxItem)itemsCollection[i];
					
					subitemInfo = findSubitemInfoForSubitem(listBoxItem, subitem);
					
					if (subitemInfo != null && subitemInfo.GetUIElement() != null)
						return subitemInfo;
				}
			}
			else if (subitem is Rational.Test.Ft.Script.Index)
			{
				Rational.Test.Ft.Script.Index itemRef = (Rational.Test.Ft.Script.Index)subitem;
				ArrayList subitems = GetItemContainers(myTestObject);
				// With 3 containers, index 2 is accepted and index 3 throws.
				if(subitems.Count <= itemRef.GetIndex())
				{
					throw new UnsupportedSubitemException("Index value greater than children count");
				}
				ListBoxItem item = (ListBoxItem)subitems[itemRef.GetIndex()];
				subitemInfo.SetUIElement(item);

				((WpfComboBoxSubitemInfo)subitemInfo).SetItemIndex(itemRef.GetIndex());
				subitemInfo.SetSubitemRect(GetClickableRect(item));
				return subitemInfo;
				
			}
			else
				return base.FindSubitem(subitem);
			return subitemInfo;
		}
		
		/// <summary>
		/// A non-editable box uses the centre of its render size, e.g. 120x22 gives (60,11). An
		/// editable box treats the area right of its TextBox peer as the button and returns that
		/// area's centre in local coordinates. For example, a combo 120 wide, a text box 100 wide
		/// and a height of 22 give (100 + 20/2, 11) = (110,11). With no TextBox peer, (1,1) is
		/// returned.
		/// </summary>
		protected System.Drawing.Point GetComboBoxCenterPoint()
		{
			System.Drawing.Point clickPoint = new System.Drawing.Point(1, 1);

			if (myTestObject.IsEditable)
			{
				ComboBoxAutomationPeer comboBoxAutomationPeer = new ComboBoxAutomationPeer(myTestObject);
				List<AutomationPeer> children = comboBoxAutomationPeer.GetChildren();
				if (children != null)
				{
					foreach (AutomationPeer childPeer in children)
					{
						if (childPeer is TextBoxAutomationPeer)
						{
							Rect textElemBounds=childPeer.GetBoundingRectangle();
							Rect comboBoxElemBounds=comboBoxAutomationPeer.GetBoundingRectangle();
                            Size OrignalDdButtonsize = new Size(comboBoxElemBounds.Width - textElemBounds.Width, comboBoxElemBounds.Height);

							Rect ddButtonBounds=new Rect(textElemBounds.TopRight, OrignalDdButtonsize);
                            Point point = new Point((int)(textElemBounds.Width + ddButtonBounds.Width / 2), (int)ddButtonBounds.Height / 2);
                            return WpfConverter.GetNetPoint(point);
						}
					}
				}
			}
			else
			{
				clickPoint = new System.Drawing.Point((int) (myTestObject.RenderSize.Width / 2), (int) (myTestObject.RenderSize.Height / 2));
				return clickPoint;
			}
			return clickPoint;
		}

		/// <summary>
		/// Scroll subitem infos go to the base class. Otherwise the result is NullRectangle when
		/// the item's peer reports off-screen. If that check throws, the error is logged in debug
		/// mode and the rect is still computed. The subitem rect is local to its UI element and is
		/// mapped to the screen here.
		/// </summary>
		public override Rectangle GetClippedSubitemRect(WpfSubitemInfo info)
		{
			Rectangle result = NullRectangle;
			if (info is WpfScrollSubitemInfo)
				return base.GetClippedSubitemRect(info);

			ComboBoxAutomationPeer myComboBoxAutomationPeer = new ComboBoxAutomationPeer(myTestObject);
			ListBoxItemAutomationPeer peer = new ListBoxItemAutomationPeer(info.GetUIElement(), myComboBoxAutomationPeer);
			try
			{
				if (peer.IsOffscreen())
				{
					return NullRectangle;
				}
			} catch (Exception e) 
			{
				if (FtDebug.DEBUG) 
				{
					debug.warning("Exception while checking offscreen : " + e.Message);
				}
			}

			Rect r = info.GetSubitemRect();
			Rect boundRect = new Rect(info.GetUIElement().PointToScreen(r.Location), r.Size);
			return WpfConverter.GetNetRectangle(boundRect);
		}

		protected override string GetItemData(FrameworkElement element, bool textOnly)
		{
			// ListBoxItems are read as ContentControl content; other elements use the base class.
			if (!(element is ListBoxItem))
				return base.GetItemData(element, textOnly);
			string result = GetContentDataInStringFormat((System.Windows.Controls.ContentControl) element, textOnly);
			return result;
		}

		/// <summary>
		/// Returns the clickable bounds of an item, preferring its text block, then its image
		/// </summary>
		/// <param name="frameworkElem"></param>
		/// <returns></returns>
		protected override Rect GetClickableRect(FrameworkElement frameworkElem)
		{
			Rect bounds = new Rect(0, 0, frameworkElem.RenderSize.Width, frameworkElem.RenderSize.Height);
			
			//It might happen that a Selector might 
			//1. have a textblock as its item
			//2. have groupbox as its item
			//3.  have an image as its item
			//want to give more importance to the Textblock.
			Rect textBlockBounds = Rect.Empty;
			Rect imageBounds = Rect.Empty;
			// The first TextBlock peer wins and ends the scan. Only the first Image peer is kept,
			// as a fallback. Peer bounds are in screen coordinates, so their locations are mapped
			// into the element's space. With neither, the whole element is returned, e.g. (0, 0,
			// 120, 22).
			FrameworkElementAutomationPeer fElemPeer = new FrameworkElementAutomationPeer(frameworkElem);
			List<AutomationPeer> children = fElemPeer.GetChildren();
			if (children != null)
			foreach (AutomationPeer child in children)
			{
				if (child is TextBlockAutomationPeer)
				{
					textBlockBounds = child.GetBoundingRectangle();
					textBlockBounds = new Rect(frameworkElem.PointFromScreen(textBlockBounds.Location), textBlockBounds.Size);
					break;
				}
				else if (imageBounds == Rect.Empty && child is ImageAutomationPeer)
				{
					imageBounds = child.GetBoundingRectangle();
					imageBounds = new Rect(frameworkElem.PointFromScreen(imageBounds.Location), imageBounds.Size);
					continue;
				}
			}

			if (textBlockBounds != Rect.Empty)
			{
				bounds = textBlockBounds;
			}
			else if (imageBounds != Rect.Empty)
			{
				bounds = imageBounds;
			}
			
			return bounds;
		}
	}
}
