using System;
using System.Collections;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// A set of named property values; values compare by their string form. A masked set matches
	/// anything.
	/// </summary>
	public class MaskedPropertySet
	{
		private Hashtable properties;
		private bool masked;

		public MaskedPropertySet(Hashtable properties, bool masked)
		{
			this.properties = properties == null ? new Hashtable() : new Hashtable(properties);
			this.masked = masked;
		}

		public override bool Equals(object other)
		{
			MaskedPropertySet otherSet = other as MaskedPropertySet;
			if (masked || (otherSet != null && otherSet.masked))
			{
				return true;
			}
			if (otherSet == null || otherSet.properties.Count != properties.Count)
			{
				return false;
			}
			foreach (DictionaryEntry entry in properties)
			{
				if (!otherSet.properties.ContainsKey(entry.Key)
					|| Convert.ToString(entry.Value) != Convert.ToString(otherSet.properties[entry.Key]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Constant: a masked set equals every set, so the hash cannot depend on the values.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		public override string ToString()
		{
			if (masked)
			{
				return "{masked}";
			}
			ArrayList entries = new ArrayList();
			foreach (DictionaryEntry entry in properties)
			{
				entries.Add(entry.Key + "=" + Convert.ToString(entry.Value));
			}
			entries.Sort();
			return "{" + string.Join(", ", (string[])entries.ToArray(typeof(string))) + "}";
		}
	}
}
