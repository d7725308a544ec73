/*
 * Describes a Win32 window for the "Win" target domain as a transient "CrossDomainContainer"
 * reference, storing the handle as a long along with the owning process and thread ids read at
 * construction.
 */
using System;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// Represents a win32 window in a different domain or process.
	/// </summary>
	public class Win32DescribedObject : DescribedObjectReference
	{
		private static FtDebug debug = new FtDebug("Win32DescribedObject");

		public Win32DescribedObject(long windowHandle) : base("CrossDomainContainer") 
		{		
			this.SetProperty(".targetDomain", "Win");
			int processID = 0;
			int threadId = Win32Layer.GetWindowThreadProcessId(new IntPtr(windowHandle), out processID);
			this.SetProperty(".window", windowHandle);		
			this.SetProperty(".pid", processID);		
			this.SetProperty(".tid", threadId);
            
			RegisterTransiently();
		}
	}
}
