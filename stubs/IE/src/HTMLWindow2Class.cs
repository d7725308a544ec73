// Stand-in for Internet Explorer: a frame's window.
namespace mshtml
{
	/// <summary>
	/// The window of a frame, showing a document.
	/// </summary>
	internal class HTMLWindow2Class : HTMLWindow2
	{
		private readonly string frameName;
		private readonly HTMLFrameElementClass frame;
		private readonly HTMLDocumentClass content;

		internal HTMLWindow2Class(string name, HTMLFrameElementClass frame, HTMLDocumentClass document)
		{
			frameName = name;
			this.frame = frame;
			content = document;
		}

		public object frameElement
		{
			get { return frame; }
		}

		public string name
		{
			get { return frameName; }
		}

		public FramesCollection frames
		{
			get { return content.frames; }
		}

		public IHTMLDocument2 document
		{
			get { return content; }
		}
	}
}
