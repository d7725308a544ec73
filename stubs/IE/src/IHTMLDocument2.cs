// Stand-in for Internet Explorer: mshtml IHTMLDocument2.
namespace mshtml
{
	/// <summary>
	/// A document's frames, and its load state ("loading", ... "complete").
	/// </summary>
	public interface IHTMLDocument2
	{
		FramesCollection frames { get; }

		string readyState { get; }
	}
}
