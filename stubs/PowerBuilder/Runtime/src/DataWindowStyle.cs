// Stand-in for the PowerBuilder .NET runtime: the presentation styles of a DataWindow.
namespace Sybase.DataWindow
{
	public enum DataWindowStyle
	{
		None,
		Tabular,
		Grid,
		FreeForm,
		Graph,
		Group,
		Label,
		Nup,
		Crosstab,
		Composite,
		TreeView,
		GridTreeView,
		FormLine,
		FormGrid
	}
}
