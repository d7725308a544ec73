namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// A place along a control's range (a slider's value), which need not be whole.
	/// </summary>
	public class DPosition : Subitem
	{
		private double position;

		public DPosition(double position)
		{
			this.position = position;
		}

		public double GetPosition()
		{
			return position;
		}

		public override string ToString()
		{
			return "atDPosition(" + position + ")";
		}
	}
}
