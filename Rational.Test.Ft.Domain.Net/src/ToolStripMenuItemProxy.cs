/*
 * Specializes the drop-down item proxy for menu items. It reports the MenuItem role, declines to
 * be mapped on its own, and feeds the menu tree with the item's shortcut display string, checked
 * state and selection state. Recognition text, index and weights follow the same rules as the
 * general item proxy.
 */
using System;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using System.Windows.Forms;
using System.Collections;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net
{
	[ThreadingModel( ThreadingModel.MultiThreaded )]
	public class ToolStripMenuItemProxy : ToolStripDropDownItemProxy
	{
		#region member_variables

		/// <summary>
		/// Typed copy of the wrapped item, so that menu-only members such as Checked and
		/// ShortcutKeyDisplayString are reachable.
		/// </summary>
		private ToolStripMenuItem myTestObject;
		
		#endregion member_variables

		public ToolStripMenuItemProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject )
			: base( domain, channel, theTestObject )
		{
			this.myTestObject = (ToolStripMenuItem)theTestObject;
		}
		public override Hashtable GetRecognitionProperties()
		{
			HashtableEx recognitionProperties = new HashtableEx(10);
			recognitionProperties[TEXTPROPERTY] = this.GetItemText();
			// The index is the menu item's position in its owner's Items, for example 2 for the
			// third entry; reading it throws when the item has no owner.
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
		public override int GetRecognitionPropertyWeight( string propertyName )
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
		public override object GetProperty(String propertyName)
		{
			object propertyValue = null;
			if ( propertyName.Equals( TEXTPROPERTY) )
			{
				propertyValue = this.GetItemText();
			}
			else if ( propertyName.Equals( INDEXPROPERTY ) )
			{
				propertyValue = this.myTestObject.Owner.Items.IndexOf( this.myTestObject );
			}
			else
			{
				propertyValue = base.GetProperty( propertyName );
			}
			return propertyValue;
		}
		public override String GetRole()
		{
			return "MenuItem";
		}
		/// <summary>
		/// Menu items return false here, while plain items and drop-downs return true.
		/// </summary>
		public override bool ShouldBeMapped()
		{
			return false;	// default
		}
		/// <summary>
		/// A null display string becomes empty, which GetNode treats as having no accelerator.
		/// </summary>
		public override String GetShortcutKey()
		{
			String result = this.myTestObject.ShortcutKeyDisplayString;
			return (result != null ? result : String.Empty);
		}
		/// <summary>
		/// The checked state is what fills the radio flag of the menu tree node.
		/// </summary>
		public override bool IsRadioCheck()
		{
			return this.myTestObject.Checked;
		}
		public override bool IsSelected()
		{
			return this.myTestObject.Selected;
		}
	}
}
