/*
 * Acts as the test proxy for a WPF HeaderedItemsControl, adding its header to what the
 * items-control base already reports. Children are the header, when it is a Visual, followed by
 * the item containers, and the base list is used when there are none. Header text reaches callers
 * through GetHeaderData(textOnly), which feeds the HeaderText property, the two header test-data
 * types and the descriptive name. Header subitems (Text or Image) are found by point or by value.
 * Both lookups first try the header's own type (string, TextBlock, Image) and then fall back to
 * walking the header's automation peers.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Media;
using System.Windows;
using Rational.Test.Ft.Script;
using System.Windows.Automation.Peers;
using System.Collections.Generic;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy for System.Windows.Controls.HeaderedItemsControl control
	/// </summary>
	[ThreadingModel( ThreadingModel.STA )]
	public class HeaderedItemsControlProxy : ItemsControlProxy
	{

		/// <summary>
		/// Typed view of the wrapped control, set once in the constructor and read by every
		/// override below.
		/// </summary>
		private HeaderedItemsControl myHeaderedItemsControlObject;
		
		/// <summary>
		/// Property name that GetProperty answers itself with the joined header text; the match is
		/// exact and case-sensitive.
		/// </summary>
		private const string HEADERTEXT_PROPERTY = "HeaderText";	///< property for header

		/// <summary>
		/// Constructor for HeaderedItemsControlProxy
		/// </summary>
		/// <param name="domain">Net Test Domain</param>
		/// <param name="channel">Channel</param>
		/// <param name="theTestObject">System.Windows.Controls.HeaderedItemsControl object</param>
		public HeaderedItemsControlProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject )
		{
			// The cast throws InvalidCastException when the object is not a HeaderedItemsControl,
			// so this proxy can only be built around one.
			this.myHeaderedItemsControlObject = (HeaderedItemsControl)theTestObject;
		}

		/// <summary>
		/// Overrides base method to add  UIElement's for header and item containers
		/// </summary>
		/// <returns>ProxyTestObject array containing children</returns>
		public override ProxyTestObject[] GetChildren()
		{
			// Children are gathered in display order: the header proxy first, then one proxy per
			// item container.
			ArrayList objectList = new ArrayList();
			ProxyTestObject[] children = null;

			// Only a Visual header becomes a child proxy; a string or data-object header has no
			// visual of its own and is reported through header data instead.
			if( ( this.myHeaderedItemsControlObject.HasHeader ) && ( this.myHeaderedItemsControlObject.Header is Visual ) )
			{
				objectList.Add( this.domain.GetProxy( this.myHeaderedItemsControlObject.Header, this.channel ) );
			}

			if( this.myHeaderedItemsControlObject.HasItems )
			{
				// Each container returned by the base is cast to Visual, and that cast throws if
				// an entry is not a Visual.
				ArrayList itemContainers = GetItemContainers();
				for( int i = 0; i < itemContainers.Count; i++ )
				{
					Visual itemVisual = ( Visual ) itemContainers[ i ];
					objectList.Add( this.domain.GetProxy( itemVisual, this.channel ) );
				}
			}

			// An empty list means there is neither a visual header nor any items, so the base
			// decides the children instead of returning an empty array.
			if( objectList.Count > 0 )
			{
				children = new ProxyTestObject[ objectList.Count ];
				objectList.CopyTo( children );
			}
			else
			{
				children = base.GetChildren();
			}

			return children;
		}

		/// <summary>
		/// Overrides base method to return parent proxy object
		/// </summary>
		/// <returns>ProxyTestObject containing parent</returns>
		public override ProxyTestObject GetParent()
		{
			ProxyTestObject parent = null;

			// Parent is the logical parent and is null for template-generated or root elements, in
			// which case the base parent lookup is used.
			DependencyObject parentElement = this.myHeaderedItemsControlObject.Parent;
			if( parentElement != null )
			{
				parent = this.domain.GetProxy( parentElement , this.channel );
			}
			else
			{
				parent = base.GetParent();
			}

			return parent;
		}

		/// <summary>
		/// Overrides base method to add custom properties
		/// </summary>
		/// <param name="propertyName">Property Name</param>
		/// <returns>object</returns>
		public override object GetProperty( string propertyName )
		{
			object obj = null;

			// Only HeaderText is handled here; every other name, including ones that differ only
			// by case, goes to the base.
			if( propertyName == HEADERTEXT_PROPERTY )
			{
				obj = getHeaderProperty();
			}
			else
			{
				obj = base.GetProperty( propertyName );
			}

			return obj;
		}
		
		/// <summary>
		/// Joins header text into one string: one piece ["File"] gives "File", two pieces
		/// ["File","Open"] give "&lt;File&gt;&lt;Open&gt;", and null or an empty array gives an
		/// empty string.
		/// </summary>
		private string getHeaderProperty()
		{
			string headerProperty = string.Empty;
			object[] headerData = this.GetHeaderData( true );
			if( headerData != null )
			{
				if( headerData.Length == 1 )
				{
					headerProperty = headerData[ 0 ].ToString();
				}
				else
				{
					for( int i = 0; i < headerData.Length; i++ )
					{
						headerProperty += String.Format( "<{0}>" , headerData[ i ] );
					}
				}
			}

			return headerProperty;
		}

		/// <summary>
		/// Overrides base method to add custom testdata types
		/// </summary>
		/// <returns>Hashtable testdata </returns>
		public override Hashtable GetTestDataTypes()
		{
			// Hashtable.Add throws on a duplicate key, so the base table must not already hold
			// either header key.
			Hashtable qHash = base.GetTestDataTypes();
			qHash.Add( UIElementProxy.TESTDATA_HEADER_TEXT, UIElementProxy.TESTDATA_HEADER_TEXT_DESCRIPTION );
			qHash.Add( UIElementProxy.TESTDATA_HEADER, UIElementProxy.TESTDATA_HEADER_DESCRIPTION );

			return qHash;
		}

		/// <summary>
		/// Overrides base method to add custom testdata types
		/// </summary>
		/// <param name="testDataType">testdata type</param>
		/// <returns>ITestData</returns>
		public override ITestData GetTestData( string testDataType )
		{
			ITestData retval = null;

			debug.Debug( "getting testdata: " + testDataType );
			switch( testDataType )
			{

				// TESTDATA_HEADER asks for header data with textOnly false, while
				// TESTDATA_HEADER_TEXT asks with true; both wrap the resulting array in a
				// TestDataList.
				case UIElementProxy.TESTDATA_HEADER:
					{
						object[] headerData = this.GetHeaderData( false );
						retval = new TestDataList( new TestDataElementList( headerData ) );
					}
					break;
				case UIElementProxy.TESTDATA_HEADER_TEXT:
					{
						object[] headerData = this.GetHeaderData( true );
						retval = new TestDataList( new TestDataElementList( headerData ) );
					}
					break;
				default:
					retval = base.GetTestData( testDataType );
					break;
			}

			return retval;
		}

		/// <summary>
		/// Returns the header data for the object
		/// </summary>
		/// <param name="textOnly"> Boolean Indicates whether header data includes text only</param>
		/// <returns>object array containing header data</returns>
		protected virtual object[] GetHeaderData( bool textOnly )
		{
			// Routes through the base overload that takes a control, so a subclass can override
			// this to read header data from another element.
			object[] headerData = this.GetHeaderData( this.myHeaderedItemsControlObject , textOnly );
			return headerData;
		}

		/// <summary>
		/// Resolves a FrameworkElement header through its automation peer children; any other
		/// header yields null. The first TextBlock peer with a non-blank name wins as Text and
		/// stops the scan. Failing that, the remembered image tag becomes an Image. Example: a
		/// StackPanel header holding an Image tagged "open" and a TextBlock "Open" gives
		/// Text("Open"); with the image alone it gives Image("open").
		/// </summary>
		protected virtual Subitem GetHeaderSubitemUsingPeers( HeaderedItemsControl hdrItmsCtrl )
		{
			object header = hdrItmsCtrl.Header;
			Subitem retSubItem = null;

			if( header is FrameworkElement )
			{
				string tag = string.Empty;
				FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer( ( FrameworkElement ) header );
				List<AutomationPeer> children = peer.GetChildren();
				// GetChildren can return null, which is replaced with an empty list so the loop
				// simply does nothing.
				foreach( AutomationPeer childPeer in children ?? new List<AutomationPeer>() )
				{
					// A tag is captured only while none has been found yet, so the first image
					// that yields a non-blank tag is the one kept.
					if( ( childPeer is ImageAutomationPeer ) && ( tag.Trim().Length == 0 ) )
					{
						UIElement owner = ( ( ImageAutomationPeer ) childPeer ).Owner;
						if( owner is System.Windows.Controls.Image )
						{
							tag = this.GetTagForImage( ( System.Windows.Controls.Image ) owner );
						}
					}
					else if( childPeer is TextBlockAutomationPeer )
					{
						string text = childPeer.GetName();
						if( ( text != null ) && ( text.Trim().Length > 0 ) )
						{
							retSubItem = new Text( text );
							break;
						}
					}
				}

				if( ( retSubItem == null ) && ( tag != null ) && ( tag.Trim().Length > 0 ) )
				{
					retSubItem = new Script.Image( tag );
				}
			}

			return retSubItem;
		}

		/// <summary>
		/// Maps the header directly by type: a string or TextBlock becomes Text, and an Image
		/// becomes Image with its tag. Any other header goes to the peer walk, and a control
		/// without a header returns null.
		/// </summary>
		protected virtual Subitem GetHeaderSubitem( HeaderedItemsControl hdrItmsCtrl )
		{
			Subitem subitem = null;

			if( hdrItmsCtrl.HasHeader )
			{
				object header = hdrItmsCtrl.Header;

				if( header is string )
				{
					subitem = new Text( header.ToString() );
				}
				else if( header is TextBlock )
				{
					subitem = new Text( ( ( TextBlock ) header ).Text );
				}
				else if( header is System.Windows.Controls.Image )
				{
					string tag = this.GetTagForImage( ( System.Windows.Controls.Image ) header );
					subitem = new Script.Image( tag );
				}
				else
				{
					subitem = GetHeaderSubitemUsingPeers( hdrItmsCtrl );
				}
			}

			return subitem;
		}

		/// <summary>
		/// Hit-tests the header at a screen point. A TextBlock or Image that is hit and is a direct
		/// child of a Panel header is preferred. Otherwise the result falls back to
		/// GetHeaderSubitem. Returns null when the control has no header.
		/// </summary>
		protected override Subitem GetSubitemAtPoint( Point screenPt )
		{
			Subitem subitem = null;

			if( this.myHeaderedItemsControlObject.HasHeader )
			{

				System.Windows.Controls.Image imageElement = null;
				object header = this.myHeaderedItemsControlObject.Header;

				// PointFromScreen needs the control to be connected to a presentation source; WPF
				// throws InvalidOperationException otherwise.
				Point hdrPoint = this.myHeaderedItemsControlObject.PointFromScreen( screenPt );
				IInputElement hitElement = this.myHeaderedItemsControlObject.InputHitTest( hdrPoint );
				if( hitElement is FrameworkElement )
				{
					object headerObject = this.myHeaderedItemsControlObject.Header;

					if( hitElement is TextBlock )
					{
						// check if the hit element is part of the list of children
						if( headerObject is System.Windows.Controls.Panel )
						{
							System.Windows.Controls.Panel headerPanel = ( System.Windows.Controls.Panel ) headerObject;

							// Panel.Children holds only direct children, so a TextBlock nested
							// deeper inside the header panel does not match here.
							if( headerPanel.Children.Contains( ( TextBlock ) hitElement ) )
							{
								subitem = new Text( ( ( TextBlock ) hitElement ).Text );
							}
						}
					}
					else if( hitElement is System.Windows.Controls.Image )
					{
						if( headerObject is System.Windows.Controls.Panel )
						{
							System.Windows.Controls.Panel headerPanel = ( System.Windows.Controls.Panel ) headerObject;

							if( headerPanel.Children.Contains( ( System.Windows.Controls.Image ) hitElement ) )
							{
								imageElement = ( System.Windows.Controls.Image ) hitElement;
							}
						}
					}
				}
				else if( hitElement is FrameworkContentElement )
				{
				}

				if( subitem == null )
				{

					subitem = GetHeaderSubitem( this.myHeaderedItemsControlObject );
					// Keeps the Image kind but swaps in the clicked image's tag. With two header
					// images tagged "a" and "b", the peer walk reports "a", but a click on the
					// second image yields Image("b").
					if( ( subitem != null ) && ( subitem is Script.Image ) && ( imageElement != null ) )
					{
						string tag = this.GetTagForImage( imageElement );
						subitem = new Script.Image( tag );
					}
				}
			}

			return subitem;
		}

		/// <summary>
		/// Finds the header element matching a Text or Image subitem by walking automation peers
		/// and fills in its element and its rectangle relative to the control. The subitem's index
		/// counts equal matches to skip. Text("Save", index 1) against TextBlocks "Save","Save"
		/// decrements the count on the first match and returns the second. If nothing matches, the
		/// WpfSubitemInfo comes back unfilled rather than throwing.
		/// </summary>
		protected virtual WpfSubitemInfo FindSubitemInHeaderUsingPeers( HeaderedItemsControl hdrItmsCtrl, Subitem subitem )
		{
			WpfSubitemInfo subitemInfo = new WpfSubitemInfo();
			if( hdrItmsCtrl.HasHeader )
			{
				string subitemValue = string.Empty;
				int foundCnt = 0;

				if( subitem is Text )
				{
					if( hdrItmsCtrl.Header is FrameworkElement )
					{
						subitemValue = ( ( Text ) subitem ).GetText();
						foundCnt = ( ( Text ) subitem ).GetIndex();

						FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer( ( FrameworkElement ) hdrItmsCtrl.Header );
						List<AutomationPeer> children = peer.GetChildren();
						foreach( AutomationPeer childPeer in children ?? new List<AutomationPeer>() )
						{
							if( childPeer is TextBlockAutomationPeer )
							{
								string text = childPeer.GetName();
								// Blank names never match, and comparison is exact and
								// case-sensitive.
								if( ( text != null ) && ( text.Trim().Length > 0 ) && ( text.Equals( subitemValue ) ) )
								{
									if( foundCnt == 0 )
									{
										TextBlockAutomationPeer tbPeer = ( TextBlockAutomationPeer ) childPeer;
										// A TextBlock owner is measured with
										// GetChildRectWRTParent; otherwise the peer's screen
										// bounding box origin is mapped into control coordinates
										// and its size is kept as is.
										if( tbPeer.Owner is TextBlock )
										{
											subitemInfo.SetSubitemRect( GetChildRectWRTParent( tbPeer.Owner, hdrItmsCtrl ) );
											subitemInfo.SetUIElement( tbPeer.Owner );
											break;
										}
										else
										{
											Rect bboundRect = tbPeer.GetBoundingRectangle();
											Point wpfPoint = hdrItmsCtrl.PointFromScreen( bboundRect.Location );
											subitemInfo.SetUIElement( tbPeer.Owner );
											subitemInfo.SetSubitemRect( new Rect( wpfPoint, bboundRect.Size ) );
											break;
										}
									}
									else
									{
										foundCnt--;
									}
								}
							}
						}
					}
				}
				else if( subitem is Script.Image )
				{
					if( hdrItmsCtrl.Header is FrameworkElement )
					{
						subitemValue = ( ( Script.Image ) subitem ).GetTag();
						foundCnt = ( ( Script.Image ) subitem ).GetIndex();


						FrameworkElementAutomationPeer peer = new FrameworkElementAutomationPeer( ( FrameworkElement ) hdrItmsCtrl.Header );
						List<AutomationPeer> children = peer.GetChildren();
						foreach( AutomationPeer childPeer in children ?? new List<AutomationPeer>() )
						{
							if( childPeer is ImageAutomationPeer )
							{
								UIElement owner = ( ( ImageAutomationPeer ) childPeer ).Owner;
								if( owner is System.Windows.Controls.Image )
								{
									string tag = this.GetTagForImage( ( System.Windows.Controls.Image ) owner );
									// Image matching compares tags exactly, with the same index
									// countdown as the text branch.
									if( subitemValue.Equals( tag ) )
									{
										if( foundCnt == 0 )
										{
											subitemInfo.SetSubitemRect( base.GetChildRectWRTParent( owner, hdrItmsCtrl ) );
											subitemInfo.SetUIElement( owner );
											break;
										}
										else
										{
											foundCnt--;
										}
									}
								}
							}
						}
					}
				}
			}

			return subitemInfo;
		}

		/// <summary>
		/// Finds a header subitem using direct type checks first. For a string header the rectangle
		/// is the control's clickable rect and the element is the control itself; a TextBlock or
		/// Image header uses its own rect. A plain header has only one candidate, so a match with a
		/// non-zero index throws SubitemNotFoundException. A mismatch at index 0 returns the
		/// unfilled info.
		/// </summary>
		protected virtual WpfSubitemInfo FindSubitemInHeader( HeaderedItemsControl hdrItmsCtrl, Subitem subitem )
		{
			WpfSubitemInfo subitemInfo = new WpfSubitemInfo();
			if( hdrItmsCtrl.HasHeader )
			{
				string subitemValue = string.Empty;
				int foundCnt = 0;

				if( subitem is Text )
				{
					subitemValue = ( ( Text ) subitem ).GetText();
					foundCnt = ( ( Text ) subitem ).GetIndex();

					object header = hdrItmsCtrl.Header;
					if( header is string )
					{
						if( header.ToString().Equals( subitemValue ) )
						{
							if( foundCnt == 0 )
							{
								subitemInfo.SetUIElement( hdrItmsCtrl );
								subitemInfo.SetSubitemRect( this.GetClickableRect( hdrItmsCtrl ) );
							}
							else
							{
								throw new SubitemNotFoundException( "Not able to find text at index " + foundCnt );
							}
						}
					}
					else if( header is TextBlock )
					{
						TextBlock headerText = ( TextBlock ) header;
						if( subitemValue.Equals( headerText.Text ) )
						{
							if( foundCnt == 0 )
							{
								subitemInfo.SetSubitemRect( GetChildRectWRTParent( headerText, hdrItmsCtrl ) );
								subitemInfo.SetUIElement( headerText );
							}
							else
							{
								throw new SubitemNotFoundException( "Not able to find text at index " + foundCnt );
							}
						}
					}
					else
					{
						// A text subitem with a header that is neither a string nor a TextBlock is
						// resolved through peers.
						subitemInfo = FindSubitemInHeaderUsingPeers( hdrItmsCtrl, subitem );
					}
				}
				else if( subitem is Script.Image )
				{
					subitemValue = ( ( Script.Image ) subitem ).GetTag();
					foundCnt = ( ( Script.Image ) subitem ).GetIndex();

					if( hdrItmsCtrl.Header is System.Windows.Controls.Image )
					{
						System.Windows.Controls.Image hdrImage = ( System.Windows.Controls.Image ) hdrItmsCtrl.Header;
						string tag = this.GetTagForImage( hdrImage );
						if( tag.Equals( subitemValue ) )
						{
							if( foundCnt == 0 )
							{
								subitemInfo.SetSubitemRect( GetChildRectWRTParent( hdrImage, hdrItmsCtrl ) );
								subitemInfo.SetUIElement( hdrImage );
							}
							else
							{
								throw new SubitemNotFoundException( "Not able to find image at index " + foundCnt );
							}
						}
					}
					else
					{
						// An Image subitem with a header that is not itself an Image, such as a
						// panel, is resolved through peers.
						subitemInfo = FindSubitemInHeaderUsingPeers( hdrItmsCtrl, subitem );
					}
				}
				
			}


			return subitemInfo;
		}

		/// <summary>
		/// Names the object after the first text piece of the header and passes it through
		/// ProxyUtilities.GetIdentifier with 128. A missing, empty or whitespace-only header falls
		/// back to the base name.
		/// </summary>
		public override string GetDescriptiveName()
		{
			string name = null;

			object[] headerData = this.GetHeaderData( true );
			if( ( headerData != null ) && ( headerData.Length != 0 ) )
			{
				name = headerData[ 0 ].ToString();
			}

			if( ( name == null ) || ( name.Trim().Length == 0 ) )
			{
				return base.GetDescriptiveName();
			}

			return ProxyUtilities.GetIdentifier( name, 128 );
		}
	}
}
