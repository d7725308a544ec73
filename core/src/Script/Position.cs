namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A place along one axis of a test object, in pixels.
	/// </summary>
	public class Position : Subitem
	{
		private int position;

		public Position(int position)
		{
			this.position = position;
		}

		public int GetPosition()
		{
			return position;
		}

		public override string ToString()
		{
			return "atPosition(" + position + ")";
		}
	}
}
