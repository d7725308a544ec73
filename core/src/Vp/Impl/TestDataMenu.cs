/*
 * Holds one menu item's data for a verification point and compares two items field by field. The
 * setters fill the fields after construction. SetProperty records a named value and, separately,
 * whether it is masked, so setting a name again can unmask it. Equals compares the fixed fields,
 * with strings compared ordinally, and then runs SameProperties in both directions.
 */
using System;
using System.Collections;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// The data of one menu item: text, mnemonic, accelerator, check box or radio item and selected
	/// state, and named
	/// properties; a property set as masked is left out of the comparison.
	/// </summary>
	public class TestDataMenu
	{
		private string text;
		private string mnemonic;
		private string accelerator;
		private bool checkboxMenuItem;
		private bool radioMenuItem;
		private bool selected;
		/// <summary>
		/// Property values are compared by their string forms unless either side is a
		/// MaskedPropertySet.
		/// </summary>
		private Hashtable properties = new Hashtable();
		/// <summary>
		/// Only the keys matter here: a name present means masked, and the stored value is always
		/// true.
		/// </summary>
		private Hashtable maskedProperties = new Hashtable();

		public TestDataMenu(string text)
		{
			this.text = text;
		}

		public void SetMnemonic(string mnemonic)
		{
			this.mnemonic = mnemonic;
		}

		public void SetAccelerator(string accelerator)
		{
			this.accelerator = accelerator;
		}

		public void SetCheckboxMenuItem(bool checkboxMenuItem)
		{
			this.checkboxMenuItem = checkboxMenuItem;
		}

		public void SetRadioMenuItem(bool radioMenuItem)
		{
			this.radioMenuItem = radioMenuItem;
		}

		public void SetSelected(bool selected)
		{
			this.selected = selected;
		}

		public void SetProperty(string name, object value, bool masked)
		{
			// Setting a name again replaces its value, and the mask flag follows the latest call,
			// so an unmasked set clears an earlier mask.
			properties[name] = value;
			if (masked)
			{
				maskedProperties[name] = true;
			}
			else
			{
				maskedProperties.Remove(name);
			}
		}

		public override bool Equals(object other)
		{
			TestDataMenu otherMenu = other as TestDataMenu;
			// Both directions are needed, because one direction alone accepts an extra unmasked
			// property on the other item: with this {a=1} and other {a=1, b=2},
			// this.SameProperties(other) is true but other.SameProperties(this) fails on b.
			return otherMenu != null && otherMenu.text == text && otherMenu.mnemonic == mnemonic
				&& otherMenu.accelerator == accelerator && otherMenu.checkboxMenuItem == checkboxMenuItem && otherMenu.radioMenuItem == radioMenuItem
				&& otherMenu.selected == selected && SameProperties(otherMenu) && otherMenu.SameProperties(this);
		}

		public override int GetHashCode()
		{
			// Only the text is hashed, so items that Equals accepts always share a hash, while
			// items differing in other fields may collide.
			return text == null ? 0 : text.GetHashCode();
		}

		public override string ToString()
		{
			string result = text;
			if (mnemonic != null)
			{
				result += " &" + mnemonic;
			}
			if (accelerator != null)
			{
				result += " (" + accelerator + ")";
			}
			if (checkboxMenuItem)
			{
				result += " [check box]";
			}
			if (radioMenuItem)
			{
				result += " [radio]";
			}
			if (selected)
			{
				result += " [selected]";
			}
			ArrayList named = new ArrayList();
			foreach (DictionaryEntry property in properties)
			{
				// A masked value prints as [masked], and a null value prints as empty: for b=2 and
				// a masked a, the output ends " [a=[masked]] [b=2]" after sorting.
				named.Add(" [" + property.Key + "=" + (maskedProperties.ContainsKey(property.Key) ? "[masked]" : Convert.ToString(property.Value)) + "]");
			}
			// Sorting makes the output independent of the hashtable's enumeration order.
			named.Sort();
			return result + string.Concat((string[])named.ToArray(typeof(string)));
		}

		/// <summary>
		/// Whether every property of this item that neither side masks is on the other item too,
		/// with the same value.
		/// </summary>
		private bool SameProperties(TestDataMenu otherMenu)
		{
			foreach (object name in properties.Keys)
			{
				// A mask on either item hides the name, even when the other item lacks it.
				if (maskedProperties.ContainsKey(name) || otherMenu.maskedProperties.ContainsKey(name))
				{
					continue;
				}
				// An unmasked name missing from the other item fails the comparison.
				if (!otherMenu.properties.ContainsKey(name) || !SameValue(properties[name], otherMenu.properties[name]))
				{
					return false;
				}
			}
			return true;
		}

		private static bool SameValue(object value, object otherValue)
		{
			if (value is MaskedPropertySet)
			{
				return value.Equals(otherValue);
			}
			if (otherValue is MaskedPropertySet)
			{
				return otherValue.Equals(value);
			}
			// Comparing string forms makes an int 5 equal to the string "5".
			return Convert.ToString(value) == Convert.ToString(otherValue);
		}
	}
}
