using System.Collections;

namespace Rational.Test.Ft.Sys
{
	/// <summary>
	/// The tool's hash table of properties and test data types.
	/// </summary>
	public class HashtableEx : Hashtable
	{
		public HashtableEx()
		{
		}

		public HashtableEx(int capacity) : base(capacity)
		{
		}

		public void Put(object key, object value)
		{
			this[key] = value;
		}
	}
}
