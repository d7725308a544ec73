using System;
using System.Collections;
using Rational.Test.Ft.Object;

namespace Rational.Test.Ft.Object.Interfaces.Siebel
{
	/// <summary>
	/// Summary description for SiebToolbarTestObjectDictionary.
	/// </summary>
	public class SiebToolbarTestObjectDictionary: DictionaryBase
	{
		/// <summary>
		/// Toolbars are keyed by repository name, so a duplicate name keeps only the first object
		/// added.
		/// </summary>
		const string REPOSITORY_NAME = "RepositoryName";

		/// <summary>
		/// create the dictionary
		/// </summary>
		internal SiebToolbarTestObjectDictionary()
		{
		}

		/// <summary>
		/// add the objects to the dictionary
		/// </summary>
		internal static SiebToolbarTestObjectDictionary CreateDictionary(TestObject[] objects)
		{
			SiebToolbarTestObjectDictionary dictionary = new SiebToolbarTestObjectDictionary();

			// A non-toolbar element makes the cast throw outside the try and aborts the build.
			foreach (SiebToolbarTestObject obj in objects)
			{
				try
				{
					// Objects with unreadable names or duplicate keys are dropped silently.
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
		public SiebToolbarTestObject this[ string key ]
		{
			get
			{
				// Returns null for a missing key.
				return((SiebToolbarTestObject) Dictionary[key]);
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
			// Yields the toolbar objects themselves, not key/value pairs.
			return Dictionary.Values.GetEnumerator();
		}

		/// <summary>
		/// add the item
		/// </summary>
		public void Add( string key, SiebToolbarTestObject value )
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
