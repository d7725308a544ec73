/*
 * Acts as the test proxy for a WPF HeaderedContentControl, reporting its header alongside its
 * content. Visual header and content objects become child proxies, in that order. Header text from
 * GetHeaderData(textOnly) backs the HeaderText property, the header test-data types and the
 * descriptive name. Subitem lookup by point prefers a hit TextBlock or Image inside a Panel
 * header. Lookup by value handles only Header subitems wrapping Text or Image, and everything else
 * is delegated to the base.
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

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy for System.Windows.Controls.HeaderedContentControl control
	/// </summary>
	[ThreadingModel( ThreadingModel.STA )]
	public class HeaderedContentControlProxy : ContentControlProxy
	{

		/// <summary>
		/// Typed view of the wrapped control, assigned once by the constructor.
		/// </summary>
		private HeaderedContentControl myTestObject;		
		
		private const string HEADERTEXT_PROPERTY =			"HeaderText";	///< property for header

		/// <summary>
		/// Constructor for HeaderedContentControlProxy
		/// </summary>
		/// <param name="domain">Net Test Domain</param>
		/// <param name="channel">Channel</param>
		/// <param name="theTestObject">System.Windows.Controls.HeaderedContentControl object</param>
		public HeaderedContentControlProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject )
		{
			// Throws InvalidCastException when the object is not a HeaderedContentControl.
			myTestObject = ( HeaderedContentControl ) theTestObject;
		}

		/// <summary>
		/// Overrides base method to add custom with header object
		/// </summary>
		/// <returns>ProxyTestObject array containing children</returns>
		public override ProxyTestObject[] GetChildren()
		{
			ArrayList objectList = new ArrayList();
			ProxyTestObject[] children = null;
			// Header and content are added only when they are Visuals; plain strings or data
			// objects are not turned into child proxies.
			if( ( myTestObject.HasHeader ) && ( myTestObject.Header is Visual ) )
			{
				objectList.Add( this.domain.GetProxy( myTestObject.Header, this.channel ) );
			}
			if( ( myTestObject.HasContent ) && ( myTestObject.Content is Visual ) )
			{
				objectList.Add( this.domain.GetProxy( myTestObject.Content, this.channel ) );
			}

			// Falls back to the base children only when neither the header nor the content
			// produced a proxy.
			if( objectList.Count > 0 )
			{
				children = new ProxyTestObject[objectList.Count];
				objectList.CopyTo( children );
			}
			else
			{
				children = base.GetChildren();
			}

			return children;
		}

		/// <summary>
		/// Overrides base method to add header
		/// </summary>
		/// <returns>Hashtable testdata </returns>
		public override Hashtable GetTestDataTypes()
		{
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

				case UIElementProxy.TESTDATA_HEADER:
					{
						object[] headerData = GetHeaderData( false );
						retval = new TestDataList( new TestDataElementList( headerData ) );
					}
					break;
				case UIElementProxy.TESTDATA_HEADER_TEXT:
					{
						object[] headerData = GetHeaderData( true );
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
		protected virtual string[] GetHeaderData( bool textOnly )
		{
			// Returns string[] here, so the joining code below needs no object conversion; a
			// subclass may override it to supply different header text.
			return GetHeaderData( this.myTestObject , textOnly );
		}

		/// <summary>
		/// Overrides base method to add custom properties
		/// </summary>
		/// <param name="propertyName">Property Name</param>
		/// <returns>object</returns>
		public override object GetProperty( string propertyName )
		{
			object obj = null;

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
		/// Builds the HeaderText value: one piece is returned unchanged, several become
		/// "&lt;a&gt;&lt;b&gt;", and null or empty data gives an empty string.
		/// </summary>
		private string getHeaderProperty()
		{
			string headerProperty = string.Empty;
			string[] headerData = GetHeaderData(true);
			if (headerData != null)
			{
				if (headerData.Length == 1)
				{
					headerProperty = headerData[0].ToString();
				}
				else
				{
					for (int i = 0; i < headerData.Length; i++)
					{
						headerProperty += String.Format("<{0}>", headerData[i]);
					}
				}
			}
			return headerProperty;
		}

		/// <summary>
		/// Hit-tests the control at a screen point and returns a TextBlock's text when that block
		/// is a direct child of a Panel header. Otherwise it uses the header subitem from the base,
		/// retagged with the clicked image when that subitem is an Image and a header image was
		/// hit. A control without a header returns null.
		/// </summary>
		protected override Script.Subitem GetSubitemAtPoint( Point screenPt )
		{
			Script.Subitem subitem = null;

			if( this.myTestObject.HasHeader )
			{
				System.Windows.Controls.Image imageElement = null;
				object header = this.myTestObject.Header;

				// PointFromScreen throws InvalidOperationException if the control is not connected
				// to a presentation source.
				Point hdrPoint = this.myTestObject.PointFromScreen( screenPt );
				IInputElement hitElement = this.myTestObject.InputHitTest( hdrPoint );
				if( hitElement is FrameworkElement )
				{
					object headerObject = this.myTestObject.Header;

					if( hitElement is TextBlock )
					{
						// check if the hit element is part of the list of children
						if( headerObject is System.Windows.Controls.Panel )
						{
							System.Windows.Controls.Panel headerPanel = ( System.Windows.Controls.Panel ) headerObject;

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
					subitem = GetSubitemInHeaderedContentControl( this.myTestObject );
					if( ( subitem != null ) && ( subitem is Script.Image ) && ( imageElement != null ) )
					{
						string tag = this.GetTagForImage( imageElement );
						subitem = new Script.Image( tag );
					}
				}
			}

			return subitem;
		}

		public override string GetDescriptiveName()
		{
			string name = null;

			string[] headerData = GetHeaderData( true );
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

		/// <summary>
		/// Handles Header subitems itself and passes every other kind to the base. A Header
		/// wrapping anything other than Text or Image returns null instead of reaching the base.
		/// </summary>
		protected override WpfSubitemInfo FindSubitem( Subitem subitem )
		{
			WpfSubitemInfo subitemInfo = null;

			if( subitem is Header )
			{
				Subitem headerText = ( ( Header ) subitem ).GetHeader();

				if( ( headerText is Text ) || ( headerText is Script.Image ) )
				{
					subitemInfo = FindSubitemInfoInHeaderedContentControl( this.myTestObject, headerText );
				}
			}
			else
			{
				subitemInfo = base.FindSubitem( subitem );			
			}

			return subitemInfo;
		}

	}
}
