// Stand-in for Internet Explorer: mshtml IHTMLObjectElement.
namespace mshtml
{
	/// <summary>
	/// An &lt;object&gt; element: the object (ActiveX control) it holds.
	/// </summary>
	public interface IHTMLObjectElement
	{
		object @object { get; }
	}
}
