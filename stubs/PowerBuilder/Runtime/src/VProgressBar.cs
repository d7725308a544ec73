// Stand-in for the PowerBuilder .NET runtime: a vertical progress bar (drawn as the horizontal one) of a PowerBuilder window.
using System.Windows.Forms;

namespace Sybase.PowerBuilder.Win
{
	public class VProgressBar : ProgressBar
	{
	}
}
