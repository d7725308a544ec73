// Stand-in for SAP GUI Scripting: the dispatch interface of the scripting engine (sapfewse).
namespace Interop.SAPScripting
{
	/// <summary>
	/// The scripting engine as its type library names it; the application object has it too.
	/// </summary>
	public interface _Dsapfewse
	{
		int MajorVersion { get; }
	}
}
