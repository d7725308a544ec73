using System;

using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Class FocusNavDirection specifies the direction to move focus.
	/// </summary>
	/// <remarks> The direction to move the focus can be specified explicitly by using 
	/// class FocusNavDirection, which is a subclass of class 
	/// <code>Rational.Test.Ft.Script.Subitem</code>.
	/// </remarks>
	public class FocusNavDirection : Rational.Test.Ft.Script.Subitem
	{
		/// <summary>
		/// The constant identifying the down direction in focus navigation.
		/// </summary>
		public const string DOWN = "DOWN";
		
		/// <summary>
		/// May be null; GetFocusNavigationDirection maps null to an empty string.
		/// </summary>
		private string focusNavDir;
		
		/// <summary>
		/// The constructor taking the focus navigation direction to specify.
		/// </summary>
		/// <param name="focusNavDir"> the direction to navigate the focus. 
		/// </param>
		public FocusNavDirection(string focusNavDir) 
		{
			this.focusNavDir =  focusNavDir;
		}
		
		/// <summary>
		/// Returns the focus navigation direction specified.
		/// </summary>
		/// <returns> a String identifying the direction to move focus
		/// </returns>
		public virtual string GetFocusNavigationDirection() 
		{
			// Never returns null, so IsDown and ToString can compare and print safely.
			if (focusNavDir != null) {
				return focusNavDir;
			}
			return "";
		}
		
		/// <summary>
		/// The GetDown constant for obtaining a FocusNavDirection of DOWN.
		/// </summary> 
		/// <returns> FocusNavDirection 
		/// </returns>
		public static FocusNavDirection GetDown() 
		{
			return new FocusNavDirection(DOWN);
		}

		/// <summary>
		/// Indicates that focus has been navigated down from the current focus.
		/// </summary> 
		/// <returns> True if focus has been navigated down
		/// </returns>
		public virtual bool IsDown() 
		{
			// The comparison is ordinal and case-sensitive, so "down" does not match.
			return GetFocusNavigationDirection().Equals(DOWN);
		}

		/// <summary>
		/// Indicates if the value is one of the predefined values.
		/// </summary>
		/// <returns> True if is predefined
		/// </returns>
		public bool IsPredefinedFocusNavDir() {
			// Reads the field directly, so it throws when the direction was built with null,
			// unlike IsDown.
			return(focusNavDir.Equals(DOWN));
		}

		/// <summary>
		/// Yields a string indicating the value of the direction object.
		/// </summary>
		/// <returns> the focus navigation direction specified.
		/// </returns>
		public override string ToString() {
			return (GetFocusNavigationDirection());
		}

	}
}
