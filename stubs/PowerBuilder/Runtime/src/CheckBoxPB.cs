// Stand-in for the PowerBuilder .NET runtime: a check box of a PowerBuilder window.
using System.Windows.Forms;

namespace Sybase.PowerBuilder.Win
{
	public class CheckBoxPB : CheckBox
	{
	}
}
