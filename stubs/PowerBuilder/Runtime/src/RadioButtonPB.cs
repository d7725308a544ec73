// Stand-in for the PowerBuilder .NET runtime: a radio button of a PowerBuilder window.
using System.Windows.Forms;

namespace Sybase.PowerBuilder.Win
{
	public class RadioButtonPB : RadioButton
	{
	}
}
