using System.Drawing;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// What a proxy finds out about a subitem: its rectangle in the control's client coordinates
	/// (empty until known), and what subclasses add.
	/// </summary>
	public class SubitemInfo
	{
		private Rectangle subitemRect = Rectangle.Empty;
		private bool clientSubitem = true;

		public SubitemInfo()
		{
		}

		public Rectangle GetSubitemRect()
		{
			return subitemRect;
		}

		public void SetSubitemRect(Rectangle subitemRect)
		{
			this.subitemRect = subitemRect;
		}

		/// <summary>
		/// Whether the subitem lies in the control's client area (not in its frame).
		/// </summary>
		public virtual bool IsClientSubitem()
		{
			return clientSubitem;
		}

		public void SetClientSubitem(bool clientSubitem)
		{
			this.clientSubitem = clientSubitem;
		}
	}
}
