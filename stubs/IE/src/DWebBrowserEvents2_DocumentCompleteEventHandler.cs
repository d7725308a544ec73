// Stand-in for Internet Explorer: the handler of the browser's DocumentComplete event.
namespace Interop.Shdocvw
{
	/// <summary>
	/// Called when a document has loaded: pDisp is the browser (IWebBrowser2) of the document,
	/// URL its address.
	/// </summary>
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);
}
