// Stand-in for the PowerBuilder .NET runtime: a whole-number attribute of a DataWindow object.
namespace Sybase.DataWindow
{
	public class Int32Property
	{
		private int value;

		public Int32Property(int value)
		{
			this.value = value;
		}

		public int Value
		{
			get { return value; }
		}
	}
}
