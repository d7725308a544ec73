using System.Collections;

namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A path of subitems, level by level; a string "File->Open" is the path of those texts.
	/// </summary>
	public class List : Subitem
	{
		private const string PATH_SEPARATOR = "->";

		private Subitem[] subitems;

		public List(string path)
		{
			string[] texts = path.Split(new string[] { PATH_SEPARATOR }, System.StringSplitOptions.None);
			subitems = new Subitem[texts.Length];
			for (int i = 0; i < texts.Length; i++)
				subitems[i] = new Text(texts[i]);
		}

		public List()
		{
			subitems = new Subitem[0];
		}

		public List(Subitem[] subitems)
		{
			this.subitems = subitems;
		}

		public List(Subitem subitem) : this(new Subitem[] { subitem })
		{
		}

		public List(Subitem first, Subitem second) : this(new Subitem[] { first, second })
		{
		}

		public List(Subitem first, Subitem second, Subitem third) : this(new Subitem[] { first, second, third })
		{
		}

		/// <summary>
		/// Adds a subitem at the end of the path.
		/// </summary>
		public void Append(Subitem subitem)
		{
			Subitem[] longer = new Subitem[subitems.Length + 1];
			subitems.CopyTo(longer, 0);
			longer[subitems.Length] = subitem;
			subitems = longer;
		}

		/// <summary>
		/// The path as a string of the subitems' texts, such as "File->Open".
		/// </summary>
		public string GetPath()
		{
			string[] texts = new string[subitems.Length];
			for (int i = 0; i < subitems.Length; i++)
				texts[i] = subitems[i] is Text ? ((Text)subitems[i]).GetText() : subitems[i].ToString();
			return string.Join(PATH_SEPARATOR, texts);
		}

		public int GetSubitemCount()
		{
			return subitems.Length;
		}

		public Subitem[] GetSubitems()
		{
			return subitems;
		}

		public Subitem GetSubitem(int index)
		{
			return subitems[index];
		}

		public Subitem GetFirstSubitem()
		{
			return subitems[0];
		}

		public Subitem GetLastSubitem()
		{
			return subitems[subitems.Length - 1];
		}

		/// <summary>
		/// atPath("File->Open") for a path of texts, atList(...) otherwise.
		/// </summary>
		public override string ToString()
		{
			bool texts = true;
			foreach (Subitem subitem in subitems)
				texts &= subitem is Text && ((Text)subitem).GetIndex() == 0;
			ArrayList parts = new ArrayList();
			foreach (Subitem subitem in subitems)
				parts.Add(texts ? ((Text)subitem).GetText() : subitem.ToString());
			string[] strings = (string[])parts.ToArray(typeof(string));
			return texts ? "atPath(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(string.Join(PATH_SEPARATOR, strings)) + ")" : "atList(" + string.Join(", ", strings) + ")";
		}
	}
}
