namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The mouse buttons and keys held during a mouse action, as a bit map.
	/// </summary>
	public class MouseModifiers
	{
		private const int LEFT = 1;

		private int bitmap;

		public MouseModifiers(int bitmap)
		{
			this.bitmap = bitmap;
		}

		public static MouseModifiers Left()
		{
			return new MouseModifiers(LEFT);
		}

		public int GetBitmap()
		{
			return bitmap;
		}

		public override string ToString()
		{
			return bitmap == LEFT ? "MouseModifiers.Left()" : "new MouseModifiers(" + bitmap + ")";
		}
	}
}
