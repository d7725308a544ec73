namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A column of a table: by index, by its header's text, or by another subitem such as a text.
	/// </summary>
	public class Column : Subitem
	{
		private Index index;
		private Subitem subitem;
		private string header;

		public Column(int index)
		{
			this.index = new Index(index);
		}

		public Column(string header)
		{
			this.header = header;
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

		public bool IsHeader()
		{
			return header != null;
		}

		public string GetHeader()
		{
			return header;
		}

		/// <summary>
		/// Only rows are given by the values of key columns.
		/// </summary>
		public bool IsKeyValuePairs()
		{
			return false;
		}

		public bool IsSubitem()
		{
			return subitem != null;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}

		/// <summary>
		/// The name the column is given by, or null when it is given otherwise.
		/// </summary>
		public Name GetName()
		{
			return subitem as Name;
		}

		public override string ToString()
		{
			return "atColumn(" + (index != null ? index.GetIndex().ToString() : header != null ? Rational.Test.Ft.Sys.MethodSpecification.Literal(header) : subitem.ToString()) + ")";
		}
	}
}
