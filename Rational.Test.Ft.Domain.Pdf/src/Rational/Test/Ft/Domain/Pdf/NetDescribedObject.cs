using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using System;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// This is a simple class to represent a particular object in a different
	/// domain across a process border...
	/// </summary>
	public class NetDescribedObject : DescribedObjectReference
	{
		private static FtDebug debug = new FtDebug("NetDescribedObject");

		/// <summary>
		/// Holds the window, process and thread ids that the .NET domain needs to resolve the
		/// window from another process.
		/// </summary>
		public NetDescribedObject(long windowHandle) : base("CrossDomainContainer") 
		{		
			SetProperty(".targetDomain", "Net");
			int processID = 0;
			int threadId = Win32Layer.GetWindowThreadProcessId(new IntPtr(windowHandle), out processID);
			SetProperty(".window", windowHandle);		
			SetProperty(".pid", processID);		
			SetProperty(".tid", threadId);
		
			// Each construction registers the object again, since GetProxy creates a new instance
			// on every call.
			RegisterTransiently();
		}
	}
}
