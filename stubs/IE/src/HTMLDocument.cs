// Stand-in for Internet Explorer: a page's document (the mshtml HTMLDocument coclass).
namespace mshtml
{
	/// <summary>
	/// A document: its frames and load state, and its elements by id.
	/// </summary>
	public interface HTMLDocument : IHTMLDocument2, IHTMLDocument3
	{
	}
}
