// Stand-in for SAP GUI Scripting: a collection a script can fill.
namespace Interop.SAPScripting
{
	/// <summary>
	/// A collection of any values; scripts create it to pass lists (such as a column order) in.
	/// </summary>
	public interface GuiCollection : ISapCollectionTarget
	{
		void Add(object Item);
	}
}
