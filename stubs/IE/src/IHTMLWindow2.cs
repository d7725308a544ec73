// Stand-in for Internet Explorer: mshtml IHTMLWindow2.
namespace mshtml
{
	/// <summary>
	/// A window's document.
	/// </summary>
	public interface IHTMLWindow2
	{
		IHTMLDocument2 document { get; }
	}
}
