/*
 * Acts as the test proxy for a WPF Image, reporting role "Image", always asking to be mapped, and
 * exposing its Source as the Source property and as file-name test data. The descriptive name
 * comes from the image's tag, or the base name when the tag is empty. Mouse events are not
 * recorded against the image itself but forwarded to a proxy for an ancestor.
 */
using System;
using System.Windows.Controls;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Collections;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel( ThreadingModel.STA )]
	public class ImageProxy : FrameworkElementProxy
	{
		/// <summary>
		/// Property name answered from Image.Source; the comparison is exact and case-sensitive.
		/// </summary>
		protected const string SOURCEPROPERTY = "Source";

		public ImageProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject )
		{
		}
		

		#region mouse event processing
		/// <summary>
		///  Current Implementation just passes events up to parents.  If a custom implementation is needed, then follow the patter for processing
		///  mouse events as outlined in the Net ButtonProxy Source code.        
		/// </summary>
		/// <param name="action"></param>
		public override void ProcessMouseEvent( IMouseActionInfo action )
		{
			// Climbs the ancestor chain, making proxies only for Visual ancestors, and stops at
			// the first one whose proxy should be mapped. If none qualifies, the proxy of the last
			// Visual ancestor seen still receives the event.
			DependencyObject parentElem = WpfUtil.GetParent( ( DependencyObject ) this.theTestObject );

			// find the parent that will respond to the same event
			ProxyTestObject oParentProxy = null;
			while( parentElem != null )
			{
				if( parentElem is System.Windows.Media.Visual )
				{
					oParentProxy = this.domain.GetProxy( parentElem, this.channel );

					if( oParentProxy.ShouldBeMapped() )
					{
						break;
					}
				}

				parentElem = WpfUtil.GetParent( parentElem );
			}

			if( oParentProxy != null )
			{
				// record the test case against parent object
				oParentProxy.ProcessMouseEvent( action );
			}
		}
		#endregion mouse event processing
		
		#region Methods/Functions
		public override string GetRole()
		{
			return "Image";
		}

		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override object GetProperty( string propertyName )
		{
			object obj = null;

			if( propertyName.Equals( SOURCEPROPERTY ) )
			{
				obj = ( ( System.Windows.Controls.Image ) this.theTestObject ).Source;
				return obj.ToString();
			}

			return base.GetProperty( propertyName );
		}
		#endregion Methods/Functions

		#region ProxyTestObject Members

		public override System.Collections.Hashtable GetTestDataTypes()
		{
			Hashtable qHash = base.GetTestDataTypes();
			qHash.Add( TESTDATA_IMAGE_FILENAME, TESTDATA_IMAGE_FILENAME_DESCRIPTION );

			return qHash;
		}

		public override ITestData GetTestData( string testDataType )
		{
			string path = ( ( System.Windows.Controls.Image ) this.theTestObject ).Source.ToString();

			int index = path.LastIndexOf( System.IO.Path.AltDirectorySeparatorChar );
			path = path.Substring( index + 1 );

			return new TestDataText( path );
		}
		#endregion

		public override string GetDescriptiveName()
		{
			string descriptiveName = GetTagForImage( ( System.Windows.Controls.Image ) theTestObject );
			// A null or empty tag falls back to the base name; otherwise the tag is passed through
			// ProxyUtilities.GetIdentifier with 128.
			if( ( descriptiveName == null ) || ( descriptiveName.Length == 0 ) )
			{
				return base.GetDescriptiveName();
			}

			return ProxyUtilities.GetIdentifier( descriptiveName, 128 );
		}

	}
}
