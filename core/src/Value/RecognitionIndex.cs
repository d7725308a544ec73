namespace Rational.Test.Ft.Value
{
	/// <summary>
	/// The index of an object among the siblings of its class, a recognition property.
	/// </summary>
	public class RecognitionIndex
	{
		private int index;

		public RecognitionIndex(int index)
		{
			this.index = index;
		}

		public int GetRecognitionIndex()
		{
			return index;
		}

		public override bool Equals(object other)
		{
			return other is RecognitionIndex && ((RecognitionIndex)other).index == index;
		}

		public override int GetHashCode()
		{
			return index;
		}

		public override string ToString()
		{
			return index.ToString();
		}
	}
}
