// Stand-in for the PowerBuilder .NET runtime: a band of a DataWindow.
namespace Sybase.DataWindow
{
	public class DataWindowBand
	{
		private BandType type;

		public DataWindowBand(BandType type)
		{
			this.type = type;
		}

		public BandType Type
		{
			get { return type; }
		}
	}
}
