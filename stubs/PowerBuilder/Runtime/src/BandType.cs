// Stand-in for the PowerBuilder .NET runtime: the bands of a DataWindow.
namespace Sybase.DataWindow
{
	public enum BandType
	{
		None,
		Detail,
		Header,
		Footer,
		Summary,
		Trailer = 6,
		Background,
		Foreground,
		TreeLevel
	}
}
