// Stand-in for Siebel Test Automation (CAS): the automation interface of the S_CAS object.
namespace Interop.cascomLib
{
	/// <summary>
	/// The Siebel automation server. Objects are named by their ODS, the nested path
	/// &lt;Obj ClassName=".." RepositoryName=".."&gt;...&lt;/Obj&gt; from the application down.
	/// Every method returns 0 on success, or a negative CAS error code with its text in the out
	/// string.
	/// </summary>
	public interface ISSCASAutomation
	{
		/// <summary>
		/// Calls a CAS method of an object; args is null, one value or an array of values.
		/// </summary>
		int Submit(string ods, string method, object args, out object ret, out string err);

		int SetSubmitTimeout(int timeOut, out string err);

		int GetObjectFromId(string htmlId, out string ods, out string err);

		/// <summary>
		/// Mode 1: the screen dump of an object (of the whole application when ods is empty).
		/// </summary>
		int GetObjectContents(int mode, string ods, out string xml, out string err);

		int GetObjectDefinitions(string ver, out string xml, out string err);

		int GetRootObject(out string ods, out string err);

		int GetLastError(out string err);

		/// <summary>
		/// Raised for each user action while at least one handler is subscribed.
		/// </summary>
		event CASEventHandler CASEvent;
	}
}
