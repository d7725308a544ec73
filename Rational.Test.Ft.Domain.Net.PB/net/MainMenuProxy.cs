using System;
using System.Windows.Forms;
using Accessibility;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a form's main menu (a WinForms MainMenu). Its items are matched with the menu
	/// bar's accessible objects, which are those of the Win domain (the Pdf domain); so this class of
	/// the framework's .NET domain is built here, above the Pdf domain, and not in core.
	/// </summary>
	public class MainMenuProxy : MenuProxy
	{
		private const int OBJID_MENU = -3;

		public MainMenuProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// The accessible object of the menu bar of the menu's form, or null when it has none.
		/// </summary>
		protected IWinControl GetWinObjectOfMenuBar()
		{
			IntPtr hWnd = ((MainMenu)theTestObject).GetForm().Handle;
			IAccessible menuBar;
			if (AccessibilityLayer.AccessibleObjectFromWindow(hWnd, OBJID_MENU, ref AccessibilityLayer.IAccessibleGuid, out menuBar) != AccessibilityLayer.S_OK)
				return null;
			return new AccessibilityObject(null, menuBar, hWnd, IntPtr.Zero);
		}

		/// <summary>
		/// The system menu of a maximized MDI child stands first on its frame's menu bar: a click
		/// on it is a click on that item. Other subitems are menu items.
		/// </summary>
		public override void Click(MouseModifiers modifiers, Subitem subitem)
		{
			if (!(subitem is Location) || !((Location)subitem).IsSystemMenu())
			{
				base.Click(modifiers, subitem);
				return;
			}
			IntPtr hWnd = ((MainMenu)theTestObject).GetForm().Handle;
			object rect = MenuBarLayer.GetMenuItemRect(hWnd, MenuBarLayer.GetMenu(hWnd), 0);
			if (rect == null)
				throw new SubitemNotFoundException(subitem);
			System.Drawing.Rectangle item = (System.Drawing.Rectangle)rect;
			BaseChannelScreen.NClick(1, modifiers, new System.Drawing.Point(item.X + item.Width / 2, item.Y + item.Height / 2), true);
		}

		/// <summary>
		/// An item's text as the user reads it: without its mnemonic '&amp;' ("&amp;&amp;" is a
		/// '&amp;') and without the shortcut after a tab.
		/// </summary>
		protected string GetItemText(string text)
		{
			if (text == null)
				return "";
			int tab = text.IndexOf('\t');
			if (tab >= 0)
				text = text.Substring(0, tab);
			return text.Replace("&&", "\0").Replace("&", "").Replace("\0", "&");
		}
	}
}
