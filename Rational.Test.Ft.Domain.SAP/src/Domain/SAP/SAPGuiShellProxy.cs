/*
 * Exposes a SAP GUI shell control to the test framework by casting the wrapped test object to
 * GuiShell and then to ISapShell for every read or action. SubType, Handle and CurrentContextMenu
 * are read here, any other property name falls through to the container base class, and every
 * result passes through ConvertProperty. Those three properties reject writes. Context menu
 * actions either call the COM interface directly or go through Invoke by method name.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiShellProxy : SAPGuiVContainerProxy
	{
		/// <summary>
		/// These names serve both as keys in the property tables and as labels in the GetProperty
		/// and SetProperty switches.
		/// </summary>
		protected const string PROPERTY_SUBTYPE = "SubType";
		protected const string PROPERTY_HANDLE = "Handle";
		protected const string PROPERTY_CURRENTCONTEXTMENU = "CurrentContextMenu";

		public SAPGuiShellProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject ) : base( domain, channel, theTestObject ) {}

		
		/// <summary>
		/// Builds the class name from the shell's Type and appends SubType after a dot only when
		/// SubType is neither null nor empty. For example, Type "A" with SubType "B" gives "A.B",
		/// while an empty SubType gives just "A".
		/// </summary>
		public override string GetObjectClassName()
		{
            String type = ((Interop.SAPScripting.ISapShell)((Interop.SAPScripting.GuiShell)theTestObject)).Type;
            String subtype = ((Interop.SAPScripting.ISapShell)((Interop.SAPScripting.GuiShell) theTestObject)).SubType;
            if (subtype != null && !subtype.Equals(String.Empty)) {
                type = type + "." + subtype;
            }
            
            return type;
		}

		public override System.Collections.Hashtable GetProperties()
		{
			// Hashtable.Add throws if the base table already holds one of these keys, so the base
			// class must not report SubType or Handle itself.
			System.Collections.Hashtable htResult = base.GetProperties();

			htResult.Add( PROPERTY_SUBTYPE, GetPropertyInternal( PROPERTY_SUBTYPE ) );
			htResult.Add( PROPERTY_HANDLE, GetPropertyInternal( PROPERTY_HANDLE) );

			return htResult;
		}

		public override System.Collections.Hashtable GetNonValueProperties()
		{
			// CurrentContextMenu is listed with the non-value properties, not in GetProperties.
			System.Collections.Hashtable htResult = base.GetNonValueProperties();

			htResult.Add(PROPERTY_CURRENTCONTEXTMENU, GetPropertyInternal(PROPERTY_CURRENTCONTEXTMENU));
			
			return htResult;
		}

        public override object GetProperty( string propertyName )
		{
			object obtainedValue = null;

			// Names that match no case go to the base class, and the raw value from either path
			// goes through ConvertProperty before it is returned.
			switch (propertyName) 
			{
				case PROPERTY_SUBTYPE : 
					obtainedValue = ((Interop.SAPScripting.ISapShell)((Interop.SAPScripting.GuiShell) theTestObject)).SubType;
					break;
				case PROPERTY_HANDLE :
					obtainedValue = ((Interop.SAPScripting.ISapShell)((Interop.SAPScripting.GuiShell)theTestObject)).Handle;
					break;
				case PROPERTY_CURRENTCONTEXTMENU :
					obtainedValue = ((Interop.SAPScripting.ISapShell)((Interop.SAPScripting.GuiShell)theTestObject)).CurrentContextMenu;
					break;
				default :
					obtainedValue = base.GetProperty(propertyName);
					break;
			}
			return ConvertProperty(obtainedValue);
		}

		public override void SetProperty(string propertyName, object propertyValue)
		{
			// The three shell properties refuse writes with a PropertyAccessException whose
			// message joins the class name and the property with a dot, such as "A.B.Handle" for
			// the example above. Other names are passed to the base class.
			switch (propertyName) 
			{
				case PROPERTY_SUBTYPE : 
				case PROPERTY_HANDLE :
				case PROPERTY_CURRENTCONTEXTMENU :
					throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));
				default :
					base.SetProperty(propertyName, propertyValue);
					break;
			}
		}

        //contextmenu methods
        public void SelectContextMenuItem(string functionCode)
        {
            ((Interop.SAPScripting.ISapShell)((Interop.SAPScripting.GuiShell) theTestObject)).SelectContextMenuItem(functionCode);
        }
        
        /// <summary>
        /// Like SelectContextMenuItem above, this selects a context menu entry by calling the COM
        /// interface directly rather than through Invoke, passing the text unchanged.
        /// </summary>
        public void SelectContextMenuItemByText(string text)
        {
            ((Interop.SAPScripting.ISapShell)((Interop.SAPScripting.GuiShell)theTestObject)).SelectContextMenuItemByText(text);
        }
        
        public void SelectContextMenuItemByPosition(string positionDescription)
        {
            ((Interop.SAPScripting.ISapShell)((Interop.SAPScripting.GuiShell)theTestObject)).SelectContextMenuItemByPosition(positionDescription);
        }

        /// <summary>
        /// Opens the control's context menu.
        /// </summary>
        public void ContextMenu()
        {
            // Passes an empty argument array because this method takes no parameters.
            Invoke("ContextMenu", null, new object[0]);
        }

        /// <summary>
        /// SelectMenuItem and SelectMenuItemByText go through Invoke with their single argument
        /// wrapped in an object array, unlike the context menu selectors, which call the interface
        /// directly.
        /// </summary>
        public void SelectMenuItem(string id)
        {
            Invoke("SelectMenuItem", null, new object[] { id });
        }

        public void SelectMenuItemByText(string text)
        {
            Invoke("SelectMenuItemByText", null, new object[] { text });
        }
       
	}
}
