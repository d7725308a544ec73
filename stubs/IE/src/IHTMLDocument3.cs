// Stand-in for Internet Explorer: mshtml IHTMLDocument3.
namespace mshtml
{
	/// <summary>
	/// A document's elements.
	/// </summary>
	public interface IHTMLDocument3
	{
		/// <summary>
		/// The element with an id, or null.
		/// </summary>
		IHTMLElement getElementById(string v);
	}
}
