// Stand-in for the PowerBuilder .NET runtime: what lies under the pointer in a DataWindow.
namespace Sybase.DataWindow
{
	/// <summary>
	/// The band, the row (0 for none) and the object (null for none) at a point of a DataWindow.
	/// </summary>
	public class ObjectAtPointer
	{
		private DataWindowBand band;
		private int rowNumber;
		private GraphicObject gob;

		public ObjectAtPointer(BandType type, int rowNumber, GraphicObject gob)
		{
			band = new DataWindowBand(type);
			this.rowNumber = rowNumber;
			this.gob = gob;
		}

		public DataWindowBand Band
		{
			get { return band; }
		}

		public int RowNumber
		{
			get { return rowNumber; }
		}

		public GraphicObject Gob
		{
			get { return gob; }
		}
	}
}
