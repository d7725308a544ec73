// Stand-in for Internet Explorer: a frame's window (the mshtml HTMLWindow2 coclass).
namespace mshtml
{
	/// <summary>
	/// The window of a frame: the frame element that holds it, its name, and the frames of its
	/// document.
	/// </summary>
	public interface HTMLWindow2 : IHTMLWindow2
	{
		object frameElement { get; }

		string name { get; }

		FramesCollection frames { get; }
	}
}
