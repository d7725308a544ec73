// Stand-in for SAP GUI Scripting: a collection of values.
using System;
using System.Collections;
using System.Globalization;

namespace Interop.SAPScripting
{
	/// <summary>
	/// An ordered list of values (node keys, column names, columns ...), which scripts may fill.
	/// </summary>
	public class GuiCollectionClass : GuiCollection
	{
		private ArrayList elements = new ArrayList();

		public GuiCollectionClass()
		{
		}

		internal GuiCollectionClass(ICollection elements)
		{
			this.elements.AddRange(elements);
		}

		public string Type
		{
			get { return "GuiCollection"; }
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

		public void Add(object Item)
		{
			elements.Add(Item);
		}

		public IEnumerator GetEnumerator()
		{
			return elements.GetEnumerator();
		}
	}
}
