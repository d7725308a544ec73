namespace Rational.Test.Ft.Object.Interfaces.Pdf
{
	/// <summary>
	/// Properties of a PDF reader's top-level window: its class and whether it shows in a
	/// browser or stands alone (.pdfMode).
	/// </summary>
	public class PropertyNames
	{
		public const string PROPERTY_CLASS = ".class";
		public const string PROPERTY_PDFMODE = ".pdfMode";
	}
}
