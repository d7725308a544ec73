/*
 * Gathers the property-name strings used to ask Win32 and MSAA controls for their values. Each one
 * is a compile-time constant, so callers hold their own copy fixed when they compile, and changing
 * a value here needs them rebuilt.
 */
namespace Rational.Test.Ft.Domain.Pdf
{
	/// <summary>
	/// The names of the properties of Win32 and MSAA controls. Win32Object and
	/// AccessibilityObject answer each by the method named after it (".screenRectangle" by
	/// ScreenRectangleProperty).
	/// </summary>
	public class PropertyNames
	{
		/// <summary>
		/// Every name starts with a dot, and its exact spelling, case included, is the value:
		/// ".classstyle" and ".windowedcontrol" are all lower case while most others use camel
		/// case.
		/// </summary>
		public const string PROPERTY_ASSOCIATEDID = ".associatedId";
		public const string PROPERTY_BACKGROUND_COLOR = ".backgroundColor";
		/// <summary>
		/// A constant's name and its string can differ, as here with ".numChildren", and likewise
		/// for PROPERTY_DEFACTION, PROPERTY_CLIENTRECT and PROPERTY_SCREENRECT, so search by the
		/// string when tracing a property.
		/// </summary>
		public const string PROPERTY_CHILDCOUNT = ".numChildren";
		public const string PROPERTY_CLASS = ".class";
		public const string PROPERTY_CLASSINDEX = ".classIndex";
		public const string PROPERTY_CLASSSTYLE = ".classstyle";
		public const string PROPERTY_CLIENTRECT = ".clientRectangle";
		public const string PROPERTY_DEFACTION = ".defaultAction";
		public const string PROPERTY_DESCRIPTION = ".description";
		public const string PROPERTY_ENABLED = ".enabled";
		public const string PROPERTY_EXSTYLE = ".exstyle";
		public const string PROPERTY_FONT = ".font";
		public const string PROPERTY_HASFOCUS = ".hasFocus";
		public const string PROPERTY_HELP = ".help";
		public const string PROPERTY_HELPFILE = ".helpFile";
		public const string PROPERTY_HELPTOPIC = ".helpTopic";
		public const string PROPERTY_HWND = ".hwnd";
		public const string PROPERTY_ID = ".id";
		public const string PROPERTY_KEYSHORTCUT = ".keyboardShortcut";
		public const string PROPERTY_NAME = ".name";
		public const string PROPERTY_NUMBER_OF_CHARS = ".numberOfChars";
		public const string PROPERTY_PROCESSID = ".processId";
		public const string PROPERTY_PROCESSNAME = ".processName";
		public const string PROPERTY_ROLE = ".role";
		public const string PROPERTY_SCREENRECT = ".screenRectangle";
		public const string PROPERTY_STATE = ".state";
		public const string PROPERTY_STYLE = ".style";
		public const string PROPERTY_TEXT = ".text";
		public const string PROPERTY_TEXT_COLOR = ".textColor";
		public const string PROPERTY_TITLE = ".title";
		public const string PROPERTY_VALUE = ".value";
		public const string PROPERTY_VISIBLE = ".visible";
		public const string PROPERTY_WINDOWEDCTRL = ".windowedcontrol";
	}
}
