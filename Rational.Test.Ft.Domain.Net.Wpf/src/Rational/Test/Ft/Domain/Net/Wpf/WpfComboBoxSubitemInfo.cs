using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using System.Windows.Media;
using Rational.Test.Ft.Script;


namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Subitem result for combo boxes; the item index stays -1 until a container index is set.
	/// </summary>
	public class WpfComboBoxSubitemInfo : WpfSubitemInfo
	{
		/// <summary>
		/// Flags are stored for callers; nothing in this class acts on them.
		/// </summary>
		protected bool isTextOrIndex;
		protected bool isDropDown;
		protected int itemIndex = -1;

		public WpfComboBoxSubitemInfo()
		{
		}
		
		/// <summary>
		/// Sets only the item index; the drop-down and text-or-index flags keep their false
		/// defaults.
		/// </summary>
		public WpfComboBoxSubitemInfo(int index)
		{
			this.itemIndex = index;
		}

		/// <summary>
		/// Sets DropDown Subitem
		/// </summary>
		/// <param name="DropDowm"></param>
		public void SetDropDown(bool DropDowm)
		{
			isDropDown = DropDowm;
		}

		/// <summary>
		/// On Setting this flag to TRUE, only UIElement will be set.
		/// </summary>
		/// <param name="IsTextOrIndex"></param>
		public void SetTextOrIndex(bool IsTextOrIndex)
		{
			isTextOrIndex = IsTextOrIndex;
		}

		/// <summary>
		/// Sets Item Index for Subitem
		/// </summary>
		/// <param name="Index"></param>
		public void SetItemIndex(int Index)
		{
			itemIndex = Index;
		}

		/// <summary>
		/// Returns whether the Subitem is DropDown
		/// </summary>
		/// <returns></returns>
		public bool IsDropDown()
		{
			return isDropDown;
		}

		/// <summary>
		/// Gets flag whether only text or index is set in the Subitem
		/// </summary>
		/// <returns>bool IsTextOrIndex</returns>
		public bool IsTextOrIndex()
		{
			return isTextOrIndex;
		}

		/// <summary>
		/// Returns the Item Index of the Subitem to be clicked
		/// </summary>
		/// <returns>int</returns>
		public int GetItemIndex()
		{
			return itemIndex;
		}
	}
}
