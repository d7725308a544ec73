// Stand-in for Siebel Test Automation (CAS): a CAS error, as Submit returns it.
using System;

namespace Interop.cascomLib
{
	/// <summary>
	/// A failed CAS call: its error code and text.
	/// </summary>
	internal class CasException : Exception
	{
		internal const int OdsEmpty = -1008;
		internal const int InvalidOds = -1009;
		internal const int MethodEmpty = -1010;
		internal const int InvalidMethod = -1011;
		internal const int InvalidArgCount = -1012;
		internal const int InvalidArgType = -1013;
		internal const int InvalidArgValue = -1014;
		internal const int ApplicationNotFound = -1018;
		internal const int ExecutionFailure = -1022;

		internal readonly int Code;

		internal CasException(int code, string message) : base(message)
		{
			Code = code;
		}
	}
}
