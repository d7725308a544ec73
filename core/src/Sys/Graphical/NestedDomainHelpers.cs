using System;

namespace Rational.Test.Ft.Sys.Graphical
{
	/// <summary>
	/// Tells by a window's class which domain owns it: .NET (WinForms) or HTML (the browser's
	/// document window).
	/// </summary>
	public class NestedDomainHelpers
	{
		private const string WINFORMS_CLASS = "WindowsForms";
		private const string IE_DOCUMENT_CLASS = "Internet Explorer_Server";

		public static bool IsWinFormsClass(string className)
		{
			return className != null && className.StartsWith(WINFORMS_CLASS, StringComparison.OrdinalIgnoreCase);
		}

		public static bool DoesWindowBelongToNetDomain(IntPtr hwnd)
		{
			return IsWinFormsClass(Win32Layer.GetClassName(hwnd));
		}

		public static bool DoesWindowBelongToHtmlDomain(IntPtr hwnd)
		{
			return Win32Layer.GetClassName(hwnd) == IE_DOCUMENT_CLASS;
		}

		/// <summary>
		/// The HTML domain's kind of browser of the window.
		/// </summary>
		public static string GetHtmlTargetSubDomain(IntPtr hwnd)
		{
			return DoesWindowBelongToHtmlDomain(hwnd) ? "IE" : null;
		}
	}
}
