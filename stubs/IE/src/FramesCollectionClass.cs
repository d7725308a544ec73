// Stand-in for Internet Explorer: the frames of a document.
using System.Collections.Generic;

namespace mshtml
{
	/// <summary>
	/// The windows of a document's frames.
	/// </summary>
	internal class FramesCollectionClass : FramesCollection
	{
		internal readonly List<HTMLWindow2Class> Windows = new List<HTMLWindow2Class>();

		public int length
		{
			get { return Windows.Count; }
		}

		public object item(ref object pvarIndex)
		{
			if (pvarIndex is int)
			{
				int index = (int)pvarIndex;
				return index >= 0 && index < Windows.Count ? Windows[index] : null;
			}
			string name = pvarIndex as string;
			return Windows.Find(delegate (HTMLWindow2Class window) { return window.name == name; });
		}
	}
}
