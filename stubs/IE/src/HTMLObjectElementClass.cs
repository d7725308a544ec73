// Stand-in for Internet Explorer: an <object> element.
namespace mshtml
{
	/// <summary>
	/// An object element: its id and the object it holds.
	/// </summary>
	internal class HTMLObjectElementClass : IHTMLElement, IHTMLObjectElement
	{
		private readonly string elementId;
		private readonly object content;

		internal HTMLObjectElementClass(string id, object content)
		{
			elementId = id;
			this.content = content;
		}

		public string id
		{
			get { return elementId; }
		}

		public object @object
		{
			get { return content; }
		}
	}
}
