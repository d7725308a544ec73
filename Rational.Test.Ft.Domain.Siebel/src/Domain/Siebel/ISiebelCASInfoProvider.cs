using System;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// IUnknown-only layout: method order here is the vtable order, so reordering or inserting
	/// members breaks calls into the automation service.
	/// </summary>
	[ GuidAttribute("7467462F-13EF-4bab-89E0-B0E29F1E03D1"),
	  InterfaceType( ComInterfaceType.InterfaceIsIUnknown )
	]
	public interface ISiebelCASInfoProvider
	{
		int		StartRecording(out string err); 		// Start capturing CAS Interaction Info.
		int		StopRecording(out string err); 			// Stop capturing CAS Interaction Info
		bool	IsRecording();							// Is capturing on
		string	GetScreenDefinition(string casODS);		// Get the whole screen definition by passing a source/activex obj
		void	GetLastCASInfo(out string casODS, out string eventName,out object args);		// Get the ODS, event names and args corres to last executed CAS
		/// <summary>
		/// Returns a status code; retVal holds the result and err the message, and args is
		/// marshalled as a VARIANT.
		/// </summary>
		int		Submit(string casODS, string method, object args, out object retVal, out string err);	// Iterate and get the CAS state corres to GetScreenDefinition
		int		GetObjectFromId(string htmlId, out string casODS, out string err);	// get the CAS Object from the HTML id provided
		int		GetRootObject(out string casODS , out string err);					// Get the CAS object corres to Root/Appln/Browser object
		string	GetLastError();														// Get Last CAS error
		bool	IsDocumentComplete();												// Is screen loading complete.
		void	ClearCASInfo();														// Clear the Cache that contains all ODS info.
		void	AttachCAS(int hWnd , string frmName);								// Ask CAS to connect to the browser window/frame started by caller
		void	DetachCAS(int hWnd , string frmName);								// ask CAS to disconnect
		object	GetConnectedBrowser();												// Get connected browser SHDocVw object
		/// <summary>
		/// Lets long-running Siebel operations finish before the service times the submit out; the
		/// value is read under SIEBEL_CAS_SUBMIT_TIMEOUT.
		/// </summary>
		int		SetSubmitTimeout(int timeOut ,out string errMsg);					// Set the CAS Submit timeout, Some ops in Siebel take time and CAS gets timedout
		int		GetObjectContents(int nMode, string casODS, out string casContentXML, out string errMsg);	// Get the Complete object contents for objects cat wizard
		int		GetObjectDefinitions(string ver, out string caseDefnXML, out string errMsg);		// Get Object defns for categorization
	}

	/// <summary>
	/// Dual interface so the service can find it by query at run time; its GUID and layout must
	/// match the service's side.
	/// </summary>
	[ GuidAttribute("1512474A-07AA-43c7-8D3A-394599F50500")]
	[ InterfaceType( ComInterfaceType.InterfaceIsDual ) ]
	public interface ISiebelCASListener
	{
		// NOTE:
		//		Any modifications to this interface must be sync with CAS.
		//		ISiebelCASListener interface is dynamically queried from CAS Community
		ISiebelCASInfoProvider GetCASInfoProvider();
	}		
}
