// Stand-in for the PowerBuilder .NET runtime: a picture of a PowerBuilder window.
using System.Windows.Forms;

namespace Sybase.PowerBuilder.Win
{
	public class PictureBox : System.Windows.Forms.PictureBox
	{
	}
}
