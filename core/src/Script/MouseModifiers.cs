namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The mouse buttons and keys held during a mouse action, as a bit map.
	/// </summary>
	public class MouseModifiers
	{
		// The bits of the bit map, as Windows gives them with a mouse message.
		public const int LEFT = 0x1;
		public const int RIGHT = 0x2;
		public const int SHIFT = 0x4;
		public const int CTRL = 0x8;
		public const int MIDDLE = 0x10;
		public const int ALT = 0x20;

		private int bitmap;

		public MouseModifiers(int bitmap)
		{
			this.bitmap = bitmap;
		}

		public static MouseModifiers Left()
		{
			return new MouseModifiers(LEFT);
		}

		public static MouseModifiers Create(int bitmap)
		{
			return new MouseModifiers(bitmap);
		}

		public bool IsLeft()
		{
			return (bitmap & LEFT) != 0;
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
