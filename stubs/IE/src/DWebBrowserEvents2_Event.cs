// Stand-in for Internet Explorer: the browser's events (SHDocVw DWebBrowserEvents2).
namespace Interop.Shdocvw
{
	/// <summary>
	/// The events of a browser the Siebel domain listens to.
	/// </summary>
	public interface DWebBrowserEvents2_Event
	{
		/// <summary>
		/// Raised when a document (of the browser or of one of its frames) has loaded.
		/// </summary>
		event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
	}
}
