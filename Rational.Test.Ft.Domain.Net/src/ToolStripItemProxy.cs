/*
 * Represents a single ToolStripItem to the test domain. It supplies recognition data: the display
 * text with mnemonic and accelerator removed, and the item's index in its owner. It also supplies
 * verification-point data (text, tooltip text, and a menu tree built recursively from the proxies
 * returned by GetChildren) and screen geometry taken from the item's bounds on its current parent.
 * Mouse events are forwarded to the proxy of the strip that currently holds the item. Subclasses
 * override the menu-state hooks and GetChildren to fill in the tree.
 */
using System;
using System.Collections;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Object.Interfaces;
using System.Windows.Forms;
using System.Drawing;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net
{
	[ThreadingModel( ThreadingModel.MultiThreaded )]
	public class ToolStripItemProxy : ComponentProxy, IGraphical
	{
		#region member_variables

		/// <summary>
		/// The wrapped item; subclasses hide it with narrower typed copies of the same object.
		/// </summary>
		protected ToolStripItem myTestObject;
		/// <summary>
		/// Verification-point keys paired with description keys. GetTestData also accepts the two
		/// property-bearing keys, which GetTestDataTypes does not list.
		/// </summary>
		protected const string TESTDATA_TEXT = "text";
		protected const string TESTDATA_TEXT_DESCRIPTION = "net.whidbey.toolstripitem.datavp_text";
		protected const string TESTDATA_TOOLTIP_TEXT = "tooltipText";
		protected const string TESTDATA_TOOLTIP_TEXT_DESCRIPTION = "net.whidbey.toolstripitem.datavp_tooltip_text";
		protected const string TESTDATA_PROPERTIES = "itemProperties";
		protected const string TESTDATA_PROPERTIES_DESCRIPTION = "net.whidbey.toolstripitem.datavp_item_properties";
		protected const string TESTDATA_HIERARCHY = "itemHierarchy";
		protected const string TESTDATA_HIERARCHY_DESCRIPTION = "net.whidbey.toolstripitem.datavp_item_hierarchy";
		protected const string TESTDATA_HIERARCHY_WITH_PROPERTIES = "itemHierarchyProperties";
		protected const string TESTDATA_HIERARCHY_WITH_PROPERTIES_DESCRIPTION = "net.whidbey.toolstripitem.datavp_item_hierarchy_properties";

		/// <summary>
		/// Recognition property names; the index is the item's position in its owner's Items
		/// collection.
		/// </summary>
		protected const string TEXTPROPERTY = "Text";
		protected const string INDEXPROPERTY = "ToolStripItemIndex";

		#endregion member_variables

		#region vp_testdata
		/// <summary>
		/// The hierarchy type is offered only for drop-down items, the kind whose proxies report
		/// children.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			Hashtable testdataTypes = new HashtableEx();

			testdataTypes.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
			testdataTypes.Add(TESTDATA_TOOLTIP_TEXT, TESTDATA_TOOLTIP_TEXT_DESCRIPTION);

			if (this.myTestObject is ToolStripDropDownItem)
			{
				testdataTypes.Add(TESTDATA_HIERARCHY, TESTDATA_HIERARCHY_DESCRIPTION);
			}

			return testdataTypes;
		}
		public override ITestData GetTestData(String testDataType)
		{
			ITestData result = null;
			switch (testDataType) 
			{

				case TESTDATA_TEXT :
					result = new TestDataText(GetItemText());
					break;
				case TESTDATA_TOOLTIP_TEXT :
					// A null tooltip becomes empty text, so the verification point always has a
					// value.
					if (myTestObject.ToolTipText != null)
						result = new TestDataText(myTestObject.ToolTipText);
					else
						result = new TestDataText("");
					break;
				case TESTDATA_HIERARCHY_WITH_PROPERTIES :
					result = new TestDataTree(GetRootNodes(true));
					break;
				case TESTDATA_HIERARCHY :
					result = new TestDataTree(GetRootNodes(false));
					break;
                // same as TESTDATA_HIERARCHY_WITH_PROPERTIES
				case TESTDATA_PROPERTIES :
                    result = new TestDataTree(GetRootNodes(true));
                    break;
                default:
					result = base.GetTestData(testDataType);
					break;
			}
			return result;
		}
		public virtual String GetShortcutKey()
		{
			return String.Empty;
		}
		public virtual bool IsRadioCheck()
		{
			return false;
		}
		public virtual bool IsSelected()
		{
			return false;
		}
		/// <summary>
		/// Returning '\0' means no mnemonic; GetNode skips the mnemonic when it gets zero.
		/// </summary>
		public virtual char GetMnemonic()
		{
			return '\0';
		}
		/// <summary>
		/// Builds one tree node for the item and, recursively, one for each child proxy from
		/// GetChildren, so the depth of the tree matches the menu nesting. Each node carries the
		/// text, the mnemonic, a non-empty accelerator, the radio and selected state, and
		/// optionally the property set. Each child is cast to ToolStripItemProxy, so every child
		/// proxy must be one.
		/// </summary>
		protected ITestDataTreeNode GetNode( ToolStripItemProxy item, ITestDataTreeNode parent, bool includeProperties )
		{
			TestDataMenu data = new TestDataMenu( item.GetItemText() );
			// The mnemonic is stored as its character code in decimal, so 'F' becomes "70".
			int mnemonic = item.GetMnemonic();
			if (mnemonic != 0)
				data.SetMnemonic( mnemonic.ToString() );

			String key = item.GetShortcutKey();
			if (key.Length > 0)
				data.SetAccelerator( key );
			data.SetRadioMenuItem( item.IsRadioCheck() ); 
			data.SetSelected(item.IsSelected());

			if ( includeProperties)
				data.SetProperty("properties",
					new MaskedPropertySet(item.GetProperties(), false), false);

			ITestDataTreeNode node = new TestDataTreeNode( data );
			if (parent != null)
				node.SetParent( parent );
			node.SetMasked( false );
                
			ArrayList children = new ArrayList(20);

			ProxyTestObject[] childProxy = item.GetChildren();

			if (childProxy != null)
			{
				for ( int i = 0; i < childProxy.Length; i++ )
				{
					children.Add( this.GetNode( (ToolStripItemProxy)childProxy[i],
						node, 
						includeProperties ) );
				}
			}

			// Children are gathered in order and then copied into a typed array; SetChildren is
			// skipped when there are none.
			int childCount = children.Count;

			if (childCount > 0)
			{
				ITestDataTreeNode[] childNodes;
				ITestDataTreeNode[] childnodeArray = 
					new TestDataTreeNode[childCount];
			
				childNodes = childnodeArray;

				for (int i = 0 ; i < childCount ; i++)
					childNodes[ i ] = (ITestDataTreeNode)children[ i ];
					
				node.SetChildren( childNodes );
			}
			return node;
		}
		/// <summary>
		/// The tree always has exactly one root, and that root is this item.
		/// </summary>
		protected virtual ITestDataTreeNodes GetRootNodes(bool includeProperties)
			{
				ITestDataTreeNode[] rootNodes;
				ITestDataTreeNode[] rootArray = new TestDataTreeNode[1];

				rootNodes = rootArray;
				rootNodes[0] = this.GetNode(this, null, includeProperties);

				return new TestDataTreeNodes(rootNodes);
			}

		/// <summary>
		/// No children by default; drop-down item proxies override this.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{		
			return null;

		}
		#endregion vp_testdata

		public ToolStripItemProxy( NetTestDomainImplementation domain, IChannel channel, 
			object theTestObject ) : base( domain, channel, theTestObject )
		{
			this.myTestObject = (ToolStripItem)theTestObject;
		}
		public override String GetTestObjectClassName()
		{
			return "GuiSubitemTestObject";
		}
		/// <summary>
		/// Button is the role for every item proxy that does not override it.
		/// </summary>
		public override String GetRole()
		{
			return "Button";
		}
		public override bool ShouldBeMapped()
		{
			return true;
		}
		/// <summary>
		/// Removes the first '&amp;' and cuts everything from the first tab onward. For example, in
		/// "Save &amp;As\tCtrl+S" the '&amp;' at index 5 (helper gives 6) is removed to give "Save
		/// As\tCtrl+S". The tab at index 7 (helper gives 8) then cuts this to "Save As". Missing or
		/// empty text gives an empty string.
		/// </summary>
		public String GetItemText()
		{
			String itemText=String.Empty;
			if ( this.myTestObject != null && this.myTestObject.Text != null  && this.myTestObject.Text.Length > 0 )	// it is possible for an item to exist with no text
				
			{
				itemText = this.myTestObject.Text;
				int mnemonicIndex = this.GetMnemonicIndex(itemText);
				if (mnemonicIndex > 0 )
				{
					itemText = itemText.Remove(mnemonicIndex-1, 1);
				}
				mnemonicIndex = this.GetAcceleratorIndex(itemText);
				if (mnemonicIndex > 0)
				{
					itemText = itemText.Substring(0, mnemonicIndex-1);
				}
			}
			return itemText;
		}
		/// <summary>
		/// Returns IndexOf plus one, so the result is -1 only for empty input, 0 when the character
		/// is absent, and n+1 for a match at n.
		/// </summary>
		private int GetMnemonicIndex( String str )
		{
			int result = -1;
			if ( !str.Equals( String.Empty) )
			{
				result = str.IndexOf("&")+1;
			}
			return result;
		}
		private int GetAcceleratorIndex( String str )
		{
			int result = -1;
			if ( !str.Equals( String.Empty) )
			{
				result = str.IndexOf("\t")+1;
			}
			return result;
		}

		public override object GetProperty(String propertyName)
		{
			object propertyValue = null;
			// Text and index are computed here exactly as GetRecognitionProperties records them,
			// so the two always agree.
			if ( propertyName.Equals( TEXTPROPERTY) )
			{
				propertyValue = this.GetItemText();
			}
			else if ( propertyName.Equals( INDEXPROPERTY ) )
			{
				// Throws if the item has no owner, for example while it is detached.
				propertyValue = this.myTestObject.Owner.Items.IndexOf( this.myTestObject);
			}
			else
			{
				propertyValue = base.GetProperty( propertyName );
			}
			return propertyValue;
		}
		public override Hashtable GetProperties()
		{
			return this.GetRecognitionProperties();
		}
		/// <summary>
		/// Text and index are always recorded first. Then, unless the added properties already hold
		/// a class index, the mappable parent is asked for its mappable children, and the returned
		/// array is discarded. The added properties are merged last, so they replace any entry with
		/// the same name.
		/// </summary>
		public override Hashtable GetRecognitionProperties()
		{
			HashtableEx recognitionProperties = new HashtableEx(10);
			recognitionProperties[TEXTPROPERTY] = this.GetItemText();
			recognitionProperties[INDEXPROPERTY] = this.myTestObject.Owner.Items.IndexOf( this.myTestObject);

			if (!this.HasAddedRecognitionProperties() || !this.addedRecProps.Contains(".classIndex"))
			{
				ProxyTestObject cachedMapping = this.GetMappableParent();
				if (cachedMapping != null)
				{
					cachedMapping.GetMappableChildren();
				}
			}

			if (this.HasAddedRecognitionProperties())
			{
				System.Collections.IEnumerator keysEnum = this.addedRecProps.Keys.GetEnumerator();
				while (keysEnum.MoveNext())
				{
					recognitionProperties[keysEnum.Current] = this.addedRecProps[keysEnum.Current];	
				}
			}

			return recognitionProperties;
		}
		/// <summary>
		/// Weights from the added properties win; otherwise text at 60 outranks index at 30.
		/// </summary>
		public override int GetRecognitionPropertyWeight(string propertyName)
		{
			if (this.HasAddedRecognitionProperties())
			{
				if (this.addedRecPropsWeight.Contains(propertyName))
					return (int)this.addedRecPropsWeight[propertyName];
			}

			switch( propertyName )
			{
				case TEXTPROPERTY: return 60;
				case INDEXPROPERTY: return 30;

				// Property has an unknown name
				default: return base.GetRecognitionPropertyWeight(propertyName);
			}
		}
		/// <summary>
		/// Items on a drop-down are mapped under the item that opened it, not under the drop-down
		/// window; items on a plain strip are mapped under that strip.
		/// </summary>
		public override ProxyTestObject GetMappableParent()
		{
			ToolStrip parentTS = this.myTestObject.Owner;
			object parentobj = parentTS;

			if (parentTS.IsDropDown)
			{
				parentobj = ((ToolStripDropDown)parentTS).OwnerItem;
			}

			return this.domain.GetProxy(parentobj, this.channel);

		}
		public override ProxyTestObject[] GetMappableChildren()
		{
			return null;
		}
		public override void ProcessMouseEvent( IMouseActionInfo action )
		{			
			// hand action to item owner
			ProxyTestObject proxy = this.domain.GetProxy(
				this.myTestObject.GetCurrentParent(),this.channel);

			proxy.ProcessMouseEvent(action);
		}
		#region IGraphical
		public void Click(MouseModifiers modifiers, Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Click(Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Click(MouseModifiers modifiers)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Click()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void DoubleClick(MouseModifiers modifiers, Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void DoubleClick(Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void DoubleClick(MouseModifiers modifiers)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void DoubleClick()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Drag(MouseModifiers modifiers, Point pt1, Point pt2)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Drag(Point pt1, Point pt2)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Drag(MouseModifiers modifiers)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Drag()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void DragToScreenPoint(MouseModifiers modifiers, Point objectPt, Point screenPt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void DragToScreenPoint(Point objectPt, Point screenPt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void DragToScreenPoint(Point screenPt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public virtual object GetChildAtPoint(Point pt)
		{
			return null;
		}
		/// <summary>
		/// No clipping is applied here; the result equals the full screen rectangle.
		/// </summary>
		public Rectangle GetClippedScreenRectangle()
		{
			Rectangle screenRect = this.GetScreenRectangle();

			return screenRect;
		}
		protected Rectangle GetClippedClientRectangle()
		{
			return GetScreenRectangle(); 
		}
		public Point GetScreenPoint(Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public Point GetScreenPoint()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public Rectangle GetScreenRectangle()
		{
			// The bounds on the item's current parent, in screen coordinates.
			return this.myTestObject.GetCurrentParent().RectangleToScreen(this.myTestObject.Bounds);
		}
		public bool HasFocus()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Hover(double secondDelay,  Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Hover(Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Hover()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void Hover(double secondDelay)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public bool IsEnabled()
		{
			return this.myTestObject.Enabled;
		}
		public bool IsOpaque()
		{
			return true;
		}
		/// <summary>
		/// Hidden items never contain a point; for visible ones, the screen point is tested against
		/// the item's bounds converted from its current parent.
		/// </summary>
		public bool IsPointInObject(Point pt)
		{
			bool result = false;
			if (this.IsShowing())
			{
				Rectangle boundRect = this.myTestObject.GetCurrentParent().RectangleToScreen(this.myTestObject.Bounds);
				result = boundRect.Contains(pt);			
			}
			return result;
		}
		public bool IsShowing()
		{
			return this.myTestObject.Visible;
		}
		public void MouseMove(MouseModifiers modifiers, Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void MouseMove(Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void NClick(int clickCount, MouseModifiers modifiers, Point pt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void NClickDrag(int clickCount, MouseModifiers modifiers, Point pt1, Point pt2)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		public void NClickDragToScreenPoint(int clickCount, MouseModifiers modifiers, Point objectPt, Point screenPt)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion IGraphical
	}
}
