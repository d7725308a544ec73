// Stand-in for Internet Explorer: the browser's automation interface (SHDocVw IWebBrowser2).
namespace Interop.Shdocvw
{
	/// <summary>
	/// A browser: its document, window handle, whether it is the top-level one, and its place on
	/// the screen.
	/// </summary>
	public interface IWebBrowser2
	{
		object Document { get; }

		int HWND { get; }

		bool TopLevelContainer { get; }

		int Left { get; }

		int Top { get; }
	}
}
