// Stand-in for Internet Explorer: the frames of a document or window (mshtml FramesCollection).
namespace mshtml
{
	/// <summary>
	/// The windows of a document's frames, in order.
	/// </summary>
	public interface FramesCollection
	{
		int length { get; }

		/// <summary>
		/// The window (HTMLWindow2) of the frame at an index (an int) or with a name (a string);
		/// null if there is none.
		/// </summary>
		object item(ref object pvarIndex);
	}
}
