// Stand-in for Internet Explorer: a page's document.
using System.Collections.Generic;

namespace mshtml
{
	/// <summary>
	/// A document: its frames, its elements by id, and its load state, "loading" until it
	/// has loaded.
	/// </summary>
	internal class HTMLDocumentClass : HTMLDocument
	{
		private readonly FramesCollectionClass frameWindows = new FramesCollectionClass();
		private readonly Dictionary<string, IHTMLElement> elements = new Dictionary<string, IHTMLElement>();
		private string state = "loading";

		public FramesCollection frames
		{
			get { return frameWindows; }
		}

		public string readyState
		{
			get { return state; }
		}

		public IHTMLElement getElementById(string v)
		{
			IHTMLElement element;
			return v != null && elements.TryGetValue(v, out element) ? element : null;
		}

		internal void Add(IHTMLElement element)
		{
			elements[element.id] = element;
		}

		/// <summary>
		/// Adds a frame of a height showing a document: its element (named as its window) and its
		/// window.
		/// </summary>
		internal void AddFrame(string name, int height, HTMLDocumentClass document)
		{
			HTMLFrameElementClass frame = new HTMLFrameElementClass(name, height);
			frame.Window = new HTMLWindow2Class(name, frame, document);
			Add(frame);
			frameWindows.Windows.Add(frame.Window);
		}

		/// <summary>
		/// The document, and those of its frames, have loaded.
		/// </summary>
		internal void Complete()
		{
			state = "complete";
			foreach (HTMLWindow2Class window in frameWindows.Windows)
			{
				((HTMLDocumentClass)window.document).Complete();
			}
		}
	}
}
