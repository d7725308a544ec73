// Stand-in for the PowerBuilder .NET runtime: a text object, such as a column's title.
namespace Sybase.DataWindow
{
	public class GraphicObjectText : GraphicObject
	{
		public GraphicObjectText(string name, int x) : base(name, x)
		{
		}
	}
}
