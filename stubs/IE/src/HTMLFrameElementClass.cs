// Stand-in for Internet Explorer: a <frame> element.
namespace mshtml
{
	/// <summary>
	/// A frame element: its id, its height, and the window it shows.
	/// </summary>
	internal class HTMLFrameElementClass : IHTMLElement, IHTMLFrameElement2, IHTMLFrameBase2
	{
		private readonly string frameId;
		private readonly int frameHeight;
		internal HTMLWindow2Class Window;

		internal HTMLFrameElementClass(string id, int height)
		{
			frameId = id;
			frameHeight = height;
		}

		public string id
		{
			get { return frameId; }
		}

		public object height
		{
			get { return frameHeight; }
		}

		public IHTMLWindow2 contentWindow
		{
			get { return Window; }
		}
	}
}
