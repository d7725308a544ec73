using System.Windows.Forms;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// A subitem of a grid control: the grid it belongs to.
	/// </summary>
	public class DataGridSubitemInfo : SubitemInfo
	{
		private Control netControl;

		public Control GetNetControl()
		{
			return netControl;
		}

		public void SetNetControl(Control netControl)
		{
			this.netControl = netControl;
		}
	}
}
