// Stand-in for the PowerBuilder .NET runtime: a horizontal progress bar of a PowerBuilder window.
using System.Windows.Forms;

namespace Sybase.PowerBuilder.Win
{
	public class HProgressBar : ProgressBar
	{
	}
}
