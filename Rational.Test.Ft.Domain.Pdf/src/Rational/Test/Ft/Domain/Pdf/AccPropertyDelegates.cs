namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// delegate implementing an AccessibilityObject property request
	/// </summary>
	public delegate object AccGetPropertyDelegate(AccessibilityObject obj);

	/// <summary>
	/// delegate implementing an AccessibilityObject property update
	/// </summary>
	public delegate void AccSetPropertyDelegate(AccessibilityObject obj, object propertyValue);
}
