namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A row of a table: by index, by its header's text, by another subitem, or by the values of
	/// key columns given as pairs of column header and value.
	/// </summary>
	public class Row : Subitem
	{
		private Index index;
		private Subitem subitem;
		private object[] keyValuePairs;
		private string header;

		public Row(int index)
		{
			this.index = new Index(index);
		}

		public Row(Subitem subitem)
		{
			this.subitem = subitem;
		}

		public Row(string header)
		{
			this.header = header;
		}

		public Row(object[] keyValuePairs)
		{
			this.keyValuePairs = keyValuePairs;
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

		public bool IsSubitem()
		{
			return subitem != null;
		}

		public Subitem GetSubitem()
		{
			return subitem;
		}

		public bool IsKeyValuePairs()
		{
			return keyValuePairs != null;
		}

		public object[] GetKeyValuePairs()
		{
			return keyValuePairs;
		}

		public override string ToString()
		{
			if (index != null)
				return "atRow(" + index.GetIndex() + ")";
			if (subitem != null)
				return "atRow(" + subitem + ")";
			if (header != null)
				return "atRow(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(header) + ")";
			string pairs = "";
			for (int i = 0; i < keyValuePairs.Length; i++)
				pairs += (i == 0 ? "" : ", ") + Rational.Test.Ft.Sys.MethodSpecification.Literal("" + keyValuePairs[i]);
			return "atRow(" + pairs + ")";
		}
	}
}
