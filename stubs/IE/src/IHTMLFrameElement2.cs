// Stand-in for Internet Explorer: mshtml IHTMLFrameElement2.
namespace mshtml
{
	/// <summary>
	/// A frame element's height (in pixels; 0 for a hidden frame).
	/// </summary>
	public interface IHTMLFrameElement2
	{
		object height { get; }
	}
}
