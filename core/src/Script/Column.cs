namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A column of a table: by index, or by another subitem such as its header text.
	/// </summary>
	public class Column : Subitem
	{
		private Index index;
		private Subitem subitem;

		public Column(int index)
		{
			this.index = new Index(index);
		}

		public Column(string header) : this(new Text(header))
		{
		}

		public Column(Subitem subitem)
		{
			this.subitem = subitem;
		}

		public bool IsIndex()
		{
			return index != null;
		}

		public Index GetIndex()
		{
			return index;
		}

		public bool IsSubitem()
		{
			return subitem != null;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}

		public override string ToString()
		{
			return "atColumn(" + (index != null ? index.GetIndex().ToString() : subitem.ToString()) + ")";
		}
	}
}
