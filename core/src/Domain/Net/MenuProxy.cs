using System.Drawing;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net
{
	/// <summary>
	/// The proxy of a WinForms menu (a component, not a control). Its items are found by the
	/// subclass (FindSubitem) as rectangles on screen; a path is clicked level by level, each
	/// click opening the submenu in which the next level is found.
	/// </summary>
	public class MenuProxy : ComponentProxy
	{
		public MenuProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// A script clicks the menu's subitems, with or without modifiers.
		/// </summary>
		public override string GetTestObjectClassName()
		{
			return "GuiSubitemTestObject";
		}

		/// <summary>
		/// The item's information (its rectangle on screen), or null when there is no such item.
		/// This base knows no items.
		/// </summary>
		protected virtual SubitemInfo FindSubitem(Subitem subitem)
		{
			throw new UnsupportedSubitemException(subitem);
		}

		public virtual void Click(Subitem subitem)
		{
			Click(MouseModifiers.Left(), subitem);
		}

		/// <summary>
		/// Clicks each level of a path in turn (the last with the modifiers), or the one subitem.
		/// </summary>
		public virtual void Click(MouseModifiers modifiers, Subitem subitem)
		{
			if (subitem is List)
			{
				Subitem[] path = ((List)subitem).GetSubitems();
				for (int level = 1; level <= path.Length; level++)
				{
					Subitem[] part = new Subitem[level];
					System.Array.Copy(path, part, level);
					ClickItem(level == path.Length ? modifiers : MouseModifiers.Left(), new List(part));
				}
			}
			else
				ClickItem(modifiers, subitem);
		}

		/// <summary>
		/// Clicks the middle of the item and lets the application open what the click opens.
		/// </summary>
		private void ClickItem(MouseModifiers modifiers, Subitem subitem)
		{
			SubitemInfo info = FindSubitem(subitem);
			if (info == null)
				throw new SubitemNotFoundException(subitem);
			Rectangle rect = info.GetSubitemRect();
			BaseChannelScreen.NClick(1, modifiers, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2), true);
		}
	}
}
