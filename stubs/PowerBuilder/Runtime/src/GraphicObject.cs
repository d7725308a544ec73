// Stand-in for the PowerBuilder .NET runtime: an object drawn in a DataWindow band.
namespace Sybase.DataWindow
{
	/// <summary>
	/// A named object of a band at its x and y in the band, in PowerBuilder units.
	/// </summary>
	public class GraphicObject
	{
		private string name;
		private Int32Property x;
		private Int32Property y;

		public GraphicObject(string name, int x)
		{
			this.name = name;
			this.x = new Int32Property(x);
			y = new Int32Property(0);
		}

		public string Name
		{
			get { return name; }
		}

		public bool Empty
		{
			get { return false; }
		}

		public Int32Property X
		{
			get { return x; }
		}

		public Int32Property Y
		{
			get { return y; }
		}
	}
}
