using System;
using System.Windows.Forms;
using System.Drawing;




namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// Enum for PB measure Units
	/// </summary>
	public enum Units
	{
		/// <summary>
		/// Power Builder Unit
		/// </summary>
		PBUnits = 0,
		/// <summary>
		/// Pixel
		/// </summary>
		Pixels,
		/// <summary>
		/// Thousandths of an inch
		/// </summary>
		MilliInch,
		/// <summary>
		/// Thousandths of a centimeter
		/// </summary>
		MIlliCentimeter
	}
	/// <summary>
	/// X - Horizontal
	/// Y - Vertical
	/// </summary>
	public enum PBUnitAxis
	{
		/// <summary>
		/// Horizontal
		/// </summary>
		X = 0,
		/// <summary>
		/// Vertical
		/// </summary>
		Y,
	}

	/// <summary>
	/// This enum defines all the various types of DataWindow scroll actions
	/// </summary>
	public  enum ScrollAction
	{
		/// <summary>
		/// Indicates first scroll action.		
		/// </summary>
		SCROLLACTION_FIRST = 400 + 1000,

		/// <summary>
		/// Scroll up one line
		/// </summary>
		SCROLLACTION_LINEUP = SCROLLACTION_FIRST,

		/// <summary>
		/// Scroll down one line
		/// </summary>
		SCROLLACTION_LINEDOWN, 

		/// <summary>
		///  Scroll left one unit
		/// </summary>
		SCROLLACTION_LINELEFT,

		/// <summary>
		/// Scroll right one unit
		/// </summary>
		SCROLLACTION_LINERIGHT,
 
		/// <summary>
		/// Scroll up one page
		/// </summary>
		SCROLLACTION_PAGEUP,

		/// <summary>
		/// Scroll down one page
		/// </summary>
		SCROLLACTION_PAGEDOWN,

		/// <summary>
		/// Scroll left one page
		/// </summary>
		SCROLLACTION_PAGELEFT,

		/// <summary>
		/// Right one page
		/// </summary>
		SCROLLACTION_PAGERIGHT,

		/// <summary>
		/// Specify horizontal scroll position
		/// </summary>
		SCROLLACTION_HORIZSCROLLTO,

		/// <summary>
		/// Specify vertical scroll position
		/// </summary>
		SCROLLACTION_VERTSCROLLTO,

		/// <summary>
		/// Scroll to top
		/// </summary>
		SCROLLACTION_TOP,

		/// <summary>
		/// Scroll to left
		/// </summary>
		SCROLLACTION_LEFT,
 
		/// <summary>
		/// Scroll to bottom
		/// </summary>
		SCROLLACTION_BOTTOM, 

		/// <summary>
		/// Scroll to right
		/// </summary>
		SCROLLACTION_RIGHT
	}

	/// <summary>
	/// Maximum length of string.
	/// </summary>
	public enum MaxBuffLen
	{
		/// <summary>
		/// Maximum Header Band Character
		/// </summary>
		HeaderbandDescribe = 1024,

		/// <summary>
		/// Maximum Detail Band Buffer
		/// </summary>
		DetailBandDescribe = 5000,

		/// <summary>
		/// Maximmum Class Name
		/// </summary>
		ObjectClassName = 1024
	}

	/// <summary>
	/// Defines different DataWindow styles
	/// </summary>
	public enum DataWindowStyle
	{
		/// <summary>
		/// Values are matched to those the application reports, so the order must stay unchanged.
		/// </summary>
		None = 0,
		Tabular,
		Grid,
		FreeForm,
		Graph,
		Group,
		Label,
		Nup,
		Crosstab,
		Composite,
		TreeView,
		GridTreeView,
	}

	/// <summary>
	/// Specifies whether or not the DataWindow control has a border.
	/// </summary>
	public enum DataWindowBorderStyle: int
	{
		None		= 0,
		FixedSingle	= 1,
		Fixed3D		= 2,
		Sizable		= 3
	}

	/// <summary>
	/// Specifies the DataWindow band object that will be retrieved.
	/// </summary>
	public enum BandType: int
	{
		/// <summary>
		/// The value 5 is not used; the numbers are explicit so each keeps its reported value.
		/// </summary>
		None		= 0,
		Detail    	= 1,
		Header    	= 2,
		Footer    	= 3,
		Summary   	= 4,
		Trailer     = 6,
		Background  = 7,
		Foreground  = 8,
		TreeLevel = 9
	}

	/// <summary>
	/// Types of objects contained in a DataWindow
	/// </summary>
	public enum dwObjectType: int
	{
		/// <summary>
		/// Numbering starts at 1; no object type maps to 0.
		/// </summary>
		DataWindow		= 1,
		Column			= 2,
		Bitmap			= 3,
		Graph			= 4,
		Line			= 5,
		Ellipse			= 6,
		Rectangle		= 7,
		RoundRectangle	= 8,
		Report			= 9,
		TableBlob		= 10,
		Text			= 11,
		Button			= 12,
		ComputedColumn	= 13
	}

}
