// Stand-in for Siebel Test Automation (CAS): the handler of the automation server's CASEvent.
namespace Interop.cascomLib
{
	/// <summary>
	/// Called after the user acted on an object: the object's ODS, the CAS method the action
	/// amounts to ("SetText", "Click", "Goto" ...) and its arguments (an object[] of the values the
	/// method takes, or null when it takes none).
	/// </summary>
	public delegate void CASEventHandler(string ods, string eventName, object args);
}
