namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// delegate implementing a Win32Object property request
	/// </summary>
	public delegate object Win32GetPropertyDelegate(Win32Object obj);

	/// <summary>
	/// delegate implementing a Win32Object property update
	/// </summary>
	public delegate void Win32SetPropertyDelegate(Win32Object obj, object propertyValue);
}
