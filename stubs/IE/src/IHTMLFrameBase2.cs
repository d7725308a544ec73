// Stand-in for Internet Explorer: mshtml IHTMLFrameBase2.
namespace mshtml
{
	/// <summary>
	/// The window a frame element shows.
	/// </summary>
	public interface IHTMLFrameBase2
	{
		IHTMLWindow2 contentWindow { get; }
	}
}
