using System;
using System.Collections;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// A set of named property values; values compare by their string form. A masked property
	/// matches any value (or none).
	/// </summary>
	public class MaskedPropertySet
	{
		private Hashtable properties = new Hashtable();
		private Hashtable maskedProperties = new Hashtable();

		public MaskedPropertySet()
		{
		}

		/// <summary>
		/// The properties of the table, all masked or none.
		/// </summary>
		public MaskedPropertySet(Hashtable properties, bool masked)
		{
			if (properties != null)
				foreach (DictionaryEntry property in properties)
					AddProperty((string)property.Key, property.Value, masked);
		}

		public void AddProperty(string name, object value, bool masked)
		{
			properties[name] = value;
			maskedProperties[name] = masked;
		}

		public override bool Equals(object other)
		{
			MaskedPropertySet otherSet = other as MaskedPropertySet;
			return otherSet != null && Matches(otherSet) && otherSet.Matches(this);
		}

		/// <summary>
		/// Constant: a masked property equals every value, so the hash cannot depend on the values.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		public override string ToString()
		{
			ArrayList entries = new ArrayList();
			foreach (DictionaryEntry entry in properties)
			{
				entries.Add(entry.Key + "=" + ((bool)maskedProperties[entry.Key] ? "[masked]" : Convert.ToString(entry.Value)));
			}
			entries.Sort();
			return "{" + string.Join(", ", (string[])entries.ToArray(typeof(string))) + "}";
		}

		/// <summary>
		/// Whether each of this set's unmasked properties has the same value in the other, unless
		/// the other masks it.
		/// </summary>
		private bool Matches(MaskedPropertySet otherSet)
		{
			foreach (DictionaryEntry entry in properties)
			{
				if ((bool)maskedProperties[entry.Key] || (otherSet.maskedProperties.Contains(entry.Key) && (bool)otherSet.maskedProperties[entry.Key]))
					continue;
				if (!otherSet.properties.ContainsKey(entry.Key) || Convert.ToString(entry.Value) != Convert.ToString(otherSet.properties[entry.Key]))
					return false;
			}
			return true;
		}
	}
}
