namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// The separators of a control's type name: role, then window class, then window style
	/// (".Pushbutton|Button#1342242816"), with their regular-expression forms.
	/// </summary>
	public class Delimiters
	{
		public const string roleAndClassDelimiter = "|";
		public const string classAndstyleDelimiter = "#";
		public const string regexRoleAndClassDelimiter = "\\|";
		public const string regexClassAndstyleDelimiter = "#";
	}
}
