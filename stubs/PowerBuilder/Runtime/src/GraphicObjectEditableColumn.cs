// Stand-in for the PowerBuilder .NET runtime: a column of the detail band that can be edited.
namespace Sybase.DataWindow
{
	public class GraphicObjectEditableColumn : GraphicObject
	{
		public GraphicObjectEditableColumn(string name, int x) : base(name, x)
		{
		}
	}
}
