// Stand-in for SAP GUI Scripting: a collection of components.
using System;
using System.Collections;
using System.Globalization;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A read-only list of components taken when it was asked for (children, connections ...).
	/// </summary>
	public class GuiComponentCollectionClass : GuiComponentCollection
	{
		private ArrayList elements;

		internal GuiComponentCollectionClass(ICollection elements)
		{
			this.elements = new ArrayList(elements);
		}

		public string Type
		{
			get { return "GuiComponentCollection"; }
		}

		public int Count
		{
			get { return elements.Count; }
		}

		public int Length
		{
			get { return elements.Count; }
		}

		public object ElementAt(int Index)
		{
			return elements[Index];
		}

		public object Item(object Index)
		{
			return elements[Convert.ToInt32(Index, CultureInfo.InvariantCulture)];
		}

		public IEnumerator GetEnumerator()
		{
			return elements.GetEnumerator();
		}
	}
}
