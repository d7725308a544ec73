// Stand-in for a PowerBuilder .NET application: one window of PowerBuilder controls.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sybase.DataWindow;
using Sybase.PowerBuilder.Win;
using PictureBox = Sybase.PowerBuilder.Win.PictureBox;

namespace PBApp
{
	/// <summary>
	/// The orders window: the DataWindow dw_orders with the rows of orders.txt, the check box
	/// cbx_rush, the radio buttons rb_air and rb_sea in gb_ship, the progress bars hpb_done and
	/// vpb_stock, the picture p_logo, and the box "status" that shows the last thing done, such
	/// as "clicked row 2 customer" or "cbx_rush Checked".
	/// </summary>
	public class OrdersWindow : Form
	{
		private TextBox status = new TextBox();

		public OrdersWindow()
		{
			Text = "Orders";
			Name = "w_orders";
			ClientSize = new Size(480, 320);

			DataWindowControl orders = new DataWindowControl();
			orders.Name = "dw_orders";
			orders.SetBounds(10, 10, 300, 120);
			orders.ImportFile(Path.Combine(Path.GetDirectoryName(typeof(OrdersWindow).Assembly.Location), "orders.txt"));
			orders.Clicked += delegate (int row, string name) { Log("clicked row " + row + " " + name); };
			orders.DoubleClicked += delegate (int row, string name) { Log("double-clicked row " + row + " " + name); };

			CheckBoxPB rush = new CheckBoxPB();
			rush.Name = "cbx_rush";
			rush.Text = "Rush";
			rush.SetBounds(10, 140, 120, 24);
			rush.CheckStateChanged += delegate { Log("cbx_rush " + rush.CheckState); };

			GroupBox ship = new GroupBox();
			ship.Name = "gb_ship";
			ship.Text = "Ship by";
			ship.SetBounds(10, 170, 200, 70);
			ship.Controls.Add(Radio("rb_air", "Air", 20));
			ship.Controls.Add(Radio("rb_sea", "Sea", 42));
			((RadioButtonPB)ship.Controls[1]).Checked = true;

			HProgressBar done = new HProgressBar();
			done.Name = "hpb_done";
			done.SetBounds(10, 250, 200, 20);
			done.Value = 40;

			VProgressBar stock = new VProgressBar();
			stock.Name = "vpb_stock";
			stock.SetBounds(330, 10, 20, 120);
			stock.Value = 70;

			PictureBox logo = new PictureBox();
			logo.Name = "p_logo";
			logo.SetBounds(370, 10, 32, 32);
			logo.Image = new Bitmap(32, 32);

			status.Name = "status";
			status.ReadOnly = true;
			status.SetBounds(10, 285, 460, 24);

			Controls.AddRange(new Control[] { orders, rush, ship, done, stock, logo, status });
		}

		private RadioButtonPB Radio(string name, string text, int top)
		{
			RadioButtonPB radio = new RadioButtonPB();
			radio.Name = name;
			radio.Text = text;
			radio.SetBounds(10, top, 100, 22);
			radio.CheckedChanged += delegate { if (radio.Checked) Log(name + " checked"); };
			return radio;
		}

		private void Log(string text)
		{
			status.Text = text;
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new OrdersWindow());
		}
	}
}
