// Stand-in for SAP GUI Scripting: a picture shell.
using System.Runtime.InteropServices;

namespace Interop.SAPScripting
{
	/// <summary>
	/// A picture (GuiShell, SubType Picture): the image of its Url or Icon, shown in its DisplayMode
	/// at the control's top left, PictureWidth by PictureHeight pixels. A click on the picture or on
	/// the rest of the control (points relative to the control) goes to the server.
	/// </summary>
	public class GuiPictureClass : GuiShellClass
	{
		internal GuiPictureClass()
		{
		}

		public string DisplayMode
		{
			get { return Get("DisplayMode", ""); }
		}

		public string Icon
		{
			get { return Get("Icon", ""); }
		}

		public string Url
		{
			get { return Get("Url", ""); }
		}

		public void ClickPictureArea(int X, int Y)
		{
			Click(X, Y, true);
		}

		public void DoubleClickPictureArea(int X, int Y)
		{
			Click(X, Y, true);
		}

		public void ClickControlArea(int X, int Y)
		{
			Click(X, Y, false);
		}

		public void DoubleClickControlArea(int X, int Y)
		{
			Click(X, Y, false);
		}

		private void Click(int x, int y, bool onPicture)
		{
			if (x < 0 || y < 0 || x >= Width || y >= Height || (x < GetInt("PictureWidth", 0) && y < GetInt("PictureHeight", 0)) != onPicture)
			{
				throw new COMException(x + "," + y + " is not in the " + (onPicture ? "picture" : "control") + " area of " + Id);
			}
			Session.Roundtrip();
		}
	}
}
