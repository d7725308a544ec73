using System;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// An item of a menu: its rectangle on screen and the handle of the menu that holds it.
	/// </summary>
	public class MenuSubitemInfo : SubitemInfo
	{
		private IntPtr winHandle;

		/// <summary>
		/// The rectangle is on screen, not in a control's client area.
		/// </summary>
		public MenuSubitemInfo()
		{
			SetClientSubitem(false);
		}

		public void SetWinHandle(IntPtr winHandle)
		{
			this.winHandle = winHandle;
		}
	}
}
