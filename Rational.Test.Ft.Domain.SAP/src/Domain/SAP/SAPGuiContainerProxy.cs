/*
 * Wraps an SAP GUI container so the test framework can walk its children. GetChildren turns the
 * COM Children collection into proxies, and GetMappableChildren flattens that list down to the
 * proxies that should appear in an object map. Children is reported as a non-value property and
 * cannot be set. FindById looks up a component under the container and wraps the result as a proxy
 * on the same channel.
 */
using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.SAP;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Interop.SAPScripting;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiContainerProxy : SAPGuiComponentProxy
	{
		protected const string PROPERTY_CHILDREN = "Children" ;

		public SAPGuiContainerProxy ( SAPTestDomainImplementation theDomain, IChannel theChannel, object theTestObject ) : base ( theDomain, theChannel, theTestObject )
		{
		}

        public override ProxyTestObject[] GetChildren()
        {
            return GetProxies(((GuiContainer)theTestObject).Children);
        }

        public override ProxyTestObject[] GetMappableChildren()
        {
            ProxyTestObject [] mappableChildren 		= null;
            ProxyTestObject [] children 				= GetChildren();

			if ( children != null )
			{
				System.Collections.ArrayList vector 	= new System.Collections.ArrayList ( children.Length );
	            for ( int i = 0; i < children.Length; i++ )
	            {
					// A mapped child is kept as it is. An unmapped child is replaced by its own
					// mappable descendants, found by the recursive call below. For example,
					// children A (mapped) and B (not mapped, holding mappable C and D) give A, C,
					// D.
					if ( children[i].ShouldBeMapped() )
					{
	                    vector.Add( children[i]);
					}
					else
					{
						ProxyTestObject[] childMappables  	= children[i].GetMappableChildren();
						// The null check lets a child that returns null add nothing, instead of
						// failing on Length.
						for ( int j = 0; ( childMappables != null ) && ( j < childMappables.Length ); j++ )
						{
	                    	vector.Add( childMappables[j]);
						}
					}
				}
				// When nothing was collected, mappableChildren stays null, so callers get null
				// rather than an empty array.
				if (vector.Count > 0)
				{
		            mappableChildren 					= new ProxyTestObject [vector.Count];
					for ( int k = 0; k < vector.Count; k++ )
					{
			            mappableChildren[k]  			= (ProxyTestObject) vector[k]; 
					}
				}
			}

            return mappableChildren;
		}


        public override void SetProperty( String propertyName, object propertyValue )
        {
            if ( propertyName == PROPERTY_CHILDREN )
            {
                // Children is read-only. The message is the class name, a dot and "Children".
                throw new Rational.Test.Ft.PropertyAccessException ( string.Format ( "{0}.{1}", GetObjectClassName (), propertyName ) );
            }
            base.SetProperty ( propertyName, propertyValue );
        }

		public override System.Collections.Hashtable GetNonValueProperties ()
		{
			System.Collections.Hashtable b;

			b							= base.GetNonValueProperties ();

			// Hashtable.Add throws ArgumentException if the base table already holds "Children".
			b.Add( PROPERTY_CHILDREN, GetPropertyInternal( PROPERTY_CHILDREN ) );

			return b;
		}

		/// <summary>
		/// The proxy of the component at that Id, relative to this container (for a session
		/// "wnd[0]/usr/txtX") or absolute; null when there is none and raise is false.
		/// </summary>
		public ProxyTestObject FindById(string id, bool raise)
		{
			// The raise flag is passed unchanged to GuiContainer.FindById, and whatever it returns
			// is handed to the domain to be wrapped on this proxy's channel.
			return domain.GetProxy(((GuiContainer)theTestObject).FindById(id, raise), channel);
		}

    }
}
