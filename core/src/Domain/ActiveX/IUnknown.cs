using System.Runtime.InteropServices;

namespace Rational.Test.Ft.Domain.ActiveX
{
	/// <summary>
	/// COM's IUnknown, whose interface id the domains read when they marshal a COM object.
	/// </summary>
	[ComImport]
	[Guid("00000000-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IUnknown
	{
	}
}
