/*
 * Describes a control in a desktop application, covering navigation through parent, owner and
 * children, geometry, state flags, window commands and access to properties by name. Win32Object
 * implements it around a window handle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// A control in a desktop application, windowed or accessible only.
	/// </summary>
	[ComVisible(false)]
	public interface IWinControl
	{
		IWinControl Parent { get; }

		System.Drawing.Rectangle Rectangle { get; }

		bool Enabled { get; }

		bool Visible { get; }

		bool HasFocus { get; }

		IntPtr HWND { get; }

		/// <summary>
		/// Win32Object returns true whenever its handle is nonzero.
		/// </summary>
		bool HasWindow { get; }

		IWinControl[] Children { get; }

		IWinControl Owner { get; }

		object ClassName { get; }

		string Text { get; }

		string Name { get; }

		bool IsIconified { get; }

		bool IsMaximized { get; }

		bool IsTopLevelControl { get; }

		string ControlTypeName { get; }

		bool IsSubitem { get; }

		string AccessibleRole { get; }

		bool IsPopup { get; }

		string UniqueId { get; }

		bool IsWin32ParentTheDesktop { get; }

		int ProcessID { get; }

		long Id { get; }

		/// <summary>
		/// pt is in screen coordinates; Win32Object returns null when nothing lies there.
		/// </summary>
		IWinControl GetChildAtPoint(System.Drawing.Point pt);

		System.Drawing.Point PointToScreen(System.Drawing.Point pt);

		void BringToFront();

		void Close();

		void Maximize();

		void Minimize();

		void Restore();

		string[] GetSupportedProperties();

		/// <summary>
		/// Win32Object answers from its own property table first, then asks the accessibility
		/// object, and gives null if none exists.
		/// </summary>
		object GetProperty(string propertyName);

		void SetProperty(string propertyName, object propertyValue);

		bool Equals(object obj);

		IWinControl AccessibleParent { get; }

		IntPtr WindowHandle { get; }

		IWinControl[] AccessibleChildren { get; }

		bool IsReallyVisible { get; }

		string GetUsableName();

		int Index { get; }

		object AccessibilityId { get; }

		int TID { get; }

		IntPtr GetWindow();

		object Role { get; }

		bool Invalid { get; }
	}
}
