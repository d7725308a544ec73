using System;
using System.Collections;
using Rational.Test.Ft.Object;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Summary description for TestObjectDictionary.
	/// </summary>
	public class SiebTestObjectDictionary: DictionaryBase
	{
		/// <summary>
		/// Objects are keyed by this property, so two objects sharing a repository name cannot both
		/// be stored.
		/// </summary>
		const string REPOSITORY_NAME = "RepositoryName";

		/// <summary>
		/// create the dictionary
		/// </summary>
		internal SiebTestObjectDictionary()
		{
		}

		/// <summary>
		/// add the objects to the dictionary
		/// </summary>
		internal static SiebTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			SiebTestObjectDictionary dictionary = new SiebTestObjectDictionary();

			// The foreach casts each element, so an element of another type throws outside the try
			// and aborts the whole build.
			foreach (SiebTestObject obj in objects)
			{
				try
				{
					// A failed property read, a non-string value or a duplicate key throws here;
					// the catch skips that object and keeps the rest.
					dictionary.Add((string) obj.GetProperty(REPOSITORY_NAME), obj);
				}
				catch (System.Exception)
				{
				}
			}

			return dictionary;
		}

		/// <summary>
		/// the item
		/// </summary>
		public SiebTestObject this[ string key ]
		{
			get
			{
				// Returns null for an unknown key instead of throwing.
				return((SiebTestObject) Dictionary[key]);
			}

			set
			{
				// The dictionary is read-only through the indexer; entries can only be added with
				// Add.
				throw new System.NotSupportedException();
			}
		}

		/// <summary>
		/// the keys for the dictionary
		/// </summary>
		public ICollection Keys
		{
			get
			{
				return(Dictionary.Keys);
			}
		}

		/// <summary>
		/// the values for the dictionary
		/// </summary>
		public ICollection Values
		{
			get
			{
				return(Dictionary.Values);
			}
		}

		/// <summary>
		/// get the enumerator for the dictionary
		/// </summary>
		public new IEnumerator GetEnumerator()
		{
			// Enumerates the stored test objects, not key/value entries as the DictionaryBase
			// enumerator would.
			return Dictionary.Values.GetEnumerator();
		}

		/// <summary>
		/// add the item
		/// </summary>
		public void Add( string key, SiebTestObject value )
		{
			Dictionary.Add( key, value );
		}

		/// <summary>
		/// check if contains
		/// </summary>
		public bool Contains( string key )
		{
			return(Dictionary.Contains( key ));
		}

		/// <summary>
		/// remove it
		/// </summary>
		public void Remove( string key )
		{
			Dictionary.Remove( key );
		}
	}
}
