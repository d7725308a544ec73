namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// A proxy of a page: a document shown within a window, where the walk up to the top visual
	/// parent of the page's contents stops.
	/// </summary>
	public interface PageProxy
	{
	}
}
