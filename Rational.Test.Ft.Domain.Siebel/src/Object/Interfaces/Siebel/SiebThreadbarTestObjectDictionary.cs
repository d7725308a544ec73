using System;
using System.Collections;
using Rational.Test.Ft.Object;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Summary description for SiebThreadbarTestObjectDictionary.
	/// </summary>
	public class SiebThreadbarTestObjectDictionary: DictionaryBase
	{
		/// <summary>
		/// Threadbars are keyed by repository name, so a duplicate name keeps only the first object
		/// added.
		/// </summary>
		const string REPOSITORY_NAME = "RepositoryName";

		/// <summary>
		/// create the dictionary
		/// </summary>
		internal SiebThreadbarTestObjectDictionary()
		{
		}

		/// <summary>
		/// add the objects to the dictionary
		/// </summary>
		internal static SiebThreadbarTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			SiebThreadbarTestObjectDictionary dictionary = new SiebThreadbarTestObjectDictionary();

			// Every element must be a threadbar test object, or the cast throws outside the try.
			foreach (SiebThreadbarTestObject obj in objects)
			{
				try
				{
					// Objects whose name cannot be read or is already present are skipped
					// silently.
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
		public SiebThreadbarTestObject this[ string key ]
		{
			get
			{
				// Returns null when the key is not present.
				return((SiebThreadbarTestObject) Dictionary[key]);
			}

			set
			{
				// Entries cannot be replaced through the indexer.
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
			// Yields the threadbar objects themselves rather than dictionary entries.
			return Dictionary.Values.GetEnumerator();
		}

		/// <summary>
		/// add the item
		/// </summary>
		public void Add( string key, SiebThreadbarTestObject value )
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
