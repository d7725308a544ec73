/*
 * Gives test scripts access to a WPF ContentControl's content: its text and content as
 * verification data, a Text property, a descriptive name, and Text or Image subitems found by
 * position or by value. Text-oriented members go through GetContentData or
 * GetContentDataInStringFormat on the owner control. Point lookups hit-test the control and fall
 * back to GetSubitemInContentControl. Other data types, properties and subitem kinds are passed to
 * the base proxy.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using System.Drawing;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Collections;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Rational.Test.Ft.Services;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class ContentControlProxy : ControlWithSubobjectsProxy
	{
		protected const string TEXTPROPERTY = "Text";

		public ContentControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
		
		/// <summary>
		/// The content becomes the single child only when the install option is exactly "false" and
		/// the content is itself a Visual. A missing option or any other value uses the base
		/// children.
		/// </summary>
		public override ProxyTestObject[] GetChildren() {
			string visualEnabled = FtInstallOptions.GetOption("rational.test.ft.Wpf.visual.enabled");

			ProxyTestObject[] results = null;
			if (visualEnabled != null && visualEnabled.Equals("false")) {
				System.Windows.Controls.ContentControl control = (System.Windows.Controls.ContentControl) theTestObject;
				if (control.HasContent && control.Content is System.Windows.Media.Visual) {
					results = new ProxyTestObject[1];
					results[0] = domain.GetProxy(control.Content, channel);
				} else
					results = base.GetChildren();
			} else
				results = base.GetChildren();
			return results;
		}
		
		/// <summary>
		/// Null input, or a type not matched below, yields an empty string.
		/// </summary>
		protected virtual string GetTextContent(object element) {
		    String returnVal = string.Empty;
		    if (element != null) {
			    if (element is string) {
				    returnVal = element.ToString();
			    } else if (element is System.Windows.Controls.TextBlock) {
				    returnVal = ((System.Windows.Controls.TextBlock) element).Text;
			    } else if (element is System.Windows.Controls.AccessText) {
				    returnVal = ((System.Windows.Controls.AccessText) element).Text;
			    } else if (element is System.Windows.Controls.ContentControl) {
				    // Recurses into nested content, so a ContentControl whose content is a
				    // TextBlock reports that block's text.
				    returnVal = GetTextContent(((System.Windows.Controls.ContentControl) element).Content);
                } else if (element is System.Windows.Documents.Hyperlink) {
                    HyperlinkAutomationPeer peer = new HyperlinkAutomationPeer((System.Windows.Documents.Hyperlink)element);
                    returnVal = peer.GetName();
			    } else if (element is System.Windows.FrameworkElement) {
				    // Takes the name of the first TextBlock automation peer among the element's
				    // children. Later text blocks are ignored, and finding none leaves the empty
				    // string.
				    FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer((System.Windows.FrameworkElement)element);
				    System.Collections.Generic.List<AutomationPeer> children = peer.GetChildren();
				    if (children != null) {
					    foreach(AutomationPeer childPeer in children) {
						    if (childPeer is TextBlockAutomationPeer) {
							    TextBlockAutomationPeer textPeer = (TextBlockAutomationPeer) childPeer;
							    returnVal = textPeer.GetName();
							    break;
						    }
					    }
				    }

			    } else {
				    UIElementProxy.debug.Debug("GetTextContent called for " + element.GetType());
			    }
		    }
		    return returnVal;
	    }
		
		public override Hashtable GetTestDataTypes()
		{
			// Hashtable.Add throws if the base table already holds either key.
			Hashtable data = base.GetTestDataTypes();
			
			// Add context description for custom type
			data.Add(TESTDATA_TEXT_CONTENT, TESTDATA_TEXT_CONTENT_DESCRIPTION);
			data.Add(TESTDATA_CONTENT, TESTDATA_CONTENT_DESCRIPTION);
			
			return data;
		}

		public override Rational.Test.Ft.Vp.ITestData GetTestData(string testDataType)
		{
			Rational.Test.Ft.Vp.ITestData data = null;

			switch (testDataType)
			{
				// Both data types build a list from GetContentData, and only the text type passes
				// true for text only.
				case TESTDATA_TEXT_CONTENT:
					string[] textArray = GetContentData(true);
					data = new TestDataList(new TestDataElementList(textArray));
					break;
				case TESTDATA_CONTENT:
					string[] texts = GetContentData(false);
					data = new TestDataList(new TestDataElementList(texts));
					break;
				default:
					data = base.GetTestData(testDataType);
					break;
			}

			return data;
		}

		protected virtual string[] GetContentData(bool textOnly) {
			return (GetContentData((System.Windows.Controls.ContentControl) myOwner, textOnly));
		}
		
		protected string GetContentDataInStringFormat(bool textOnly) {
			return (GetContentDataInStringFormat((System.Windows.Controls.ContentControl) myOwner, textOnly));
		}
		
        protected override Subitem GetSubitemAtPoint(System.Windows.Point screenPt) {
			System.Windows.Controls.ContentControl control = (System.Windows.Controls.ContentControl)theTestObject;
			Subitem subitem=null; 
			// Without content no subitem is resolved and null is returned.
			if (control.HasContent) {
				System.Windows.Controls.Image image= null;
				System.Windows.Point pt = control.PointFromScreen(screenPt);
				System.Windows.IInputElement iel = control.InputHitTest(pt);
				if (iel is System.Windows.FrameworkElement) {
					object content = control.Content;
					if (iel is System.Windows.Controls.TextBlock) {
						if (content is System.Windows.Controls.Panel) {
							System.Windows.Controls.Panel panel = (System.Windows.Controls.Panel)content;
							// Contains checks only the panel's direct children, so a TextBlock
							// nested deeper is not matched here.
							if (panel.Children.Contains((System.Windows.Controls.TextBlock)iel)) {
								subitem = new Text(((System.Windows.Controls.TextBlock)iel).Text);
							}
						}
					}
					else if (iel is System.Windows.Controls.Image) {
						if (content is System.Windows.Controls.Panel) {
							System.Windows.Controls.Panel panel = (System.Windows.Controls.Panel)content;
							if (panel.Children.Contains((System.Windows.Controls.Image)iel)) {
								// A hit image is only remembered here; it refines the subitem
								// below rather than becoming one directly.
								image = (System.Windows.Controls.Image)iel;
							}
						}						
					}
				}
				else if (iel is System.Windows.FrameworkContentElement) {
					// Currently ignore framework content elements
				}
				// When the hit did not yield Text, the subitem is derived from the control's
				// content as a whole.
				if (subitem == null) {
					subitem = GetSubitemInContentControl(control);
					// An Image subitem is replaced by one built from the hit image's tag, so the
					// identifier names the image under the point.
					if (subitem != null && subitem is Rational.Test.Ft.Script.Image && image != null) {
						// Need to sharpen the identifier if it matches
						string theString = GetTagForImage(image);
						subitem = new Rational.Test.Ft.Script.Image(theString);
					}
				}
			}
			return subitem;
		}
		
		public override object GetProperty(string propertyName) {
			object results = null;
			// The Text property is answered from the text-only content in string form; every other
			// name goes to the base proxy.
			if (propertyName == TEXTPROPERTY) {
				results = GetContentDataInStringFormat(true);
			} else {
				results = base.GetProperty(propertyName);
			}
			return results;
		}
		
		/// <summary>
		/// Returns a descriptive name built from the text content of the control.
		/// </summary>
		public override string GetDescriptiveName()
		{
			string txt = null;
			// Only the first text entry is used. A null, empty or whitespace-only result falls
			// back to the base name.
			object[] array = GetContentData(true);
			if (array != null && array.Length > 0) {
				txt = array[0].ToString();
			}
			if (txt == null || txt.Trim().Length == 0)
				return base.GetDescriptiveName();
			else
				return ProxyUtilities.GetIdentifier(txt, 128);
		}
		
		protected override WpfSubitemInfo FindSubitem(Subitem subitem) {
			WpfSubitemInfo theInfo = null;
			// Only Text and Image subitems are searched inside the content control.
			if (subitem is Text || subitem is Rational.Test.Ft.Script.Image) {
				theInfo = FindSubitemInfoInContentControl((System.Windows.Controls.ContentControl) theTestObject, subitem);
			} else {
				theInfo = base.FindSubitem(subitem);
			}
			return theInfo;
		}		
	}
}
