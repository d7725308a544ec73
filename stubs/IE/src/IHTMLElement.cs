// Stand-in for Internet Explorer: mshtml IHTMLElement.
namespace mshtml
{
	/// <summary>
	/// An element of a document.
	/// </summary>
	public interface IHTMLElement
	{
		string id { get; }
	}
}
