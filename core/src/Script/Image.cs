namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The subitem shown with this image, named by the image's tag (its source's name).
	/// </summary>
	public class Image : Subitem
	{
		private string tag;

		public Image(string tag)
		{
			this.tag = tag;
		}

		public string GetTag()
		{
			return tag;
		}

		/// <summary>
		/// Which of several subitems with the same image: the first.
		/// </summary>
		public int GetIndex()
		{
			return 0;
		}

		public override string ToString()
		{
			return "atImage(" + Rational.Test.Ft.Sys.MethodSpecification.Literal(tag) + ")";
		}
	}
}
