/*
 * Holds the elements of list test data and compares two lists in order, each element by its
 * Convert.ToString text, so the number 1 and the text "1" count as equal.
 */
using System.Collections;

namespace Rational.Test.Ft.Vp.Impl
{
	/// <summary>
	/// The elements of list test data, compared in order by their string form.
	/// </summary>
	public class TestDataElementList : ITestDataElementList
	{
		private object[] elements;

		public TestDataElementList(object[] elements)
		{
			// A null array becomes an empty one, so Equals, GetHashCode and ToString never meet
			// null.
			this.elements = elements == null ? new object[0] : elements;
		}

		public override bool Equals(object other)
		{
			TestDataElementList otherList = other as TestDataElementList;
			if (otherList == null || otherList.elements.Length != elements.Length)
				return false;
			for (int i = 0; i < elements.Length; i++)
				if (System.Convert.ToString(elements[i]) != System.Convert.ToString(otherList.elements[i]))
					return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Only the length, because equal lists always have equal lengths even when their
			// elements differ in type.
			return elements.Length;
		}

		public override string ToString()
		{
			ArrayList texts = new ArrayList();
			foreach (object element in elements)
				texts.Add(System.Convert.ToString(element));
			// Elements 1, null and "a" give "[1, , a]".
			return "[" + string.Join(", ", (string[])texts.ToArray(typeof(string))) + "]";
		}
	}
}
