namespace Rational.Test.Ft.Domain.Net.PB {
	/// <summary>
	/// The bands of the PB DataWindow
	/// </summary>
	public enum BandType {
		/// <summary>
		/// None is 0, the default of an unassigned BandType. The members up to Summary take their
		/// values from their order (Detail 1 through Summary 4), so reordering them changes the
		/// numbers they stand for.
		/// </summary>
		None,
		/// <summary>
		/// Detail band
		/// </summary>
		Detail,
	    /// <summary>
	    /// Header band
	    /// </summary>
	    Header,
	    /// <summary>
	    /// Footer band
	    /// </summary>
	    Footer,
	    /// <summary>
	    /// Summary band
	    /// </summary>
	    Summary,
	    /// <summary>
	    /// Trailer is pinned to 6, so 5 is never a member value. Background, Foreground and
	    /// TreeLevel follow implicitly as 7, 8 and 9. A member inserted after Trailer would shift
	    /// those three values, while one inserted before it cannot move them.
	    /// </summary>
	    Trailer = 6,
	    /// <summary>
	    /// Background band
	    /// </summary>
	    Background,
	    /// <summary>
	    /// Foreground band
	    /// </summary>
	    Foreground,
		/// <summary>
		/// TreeView DataWindow uses TreeLevelCount bands in order to represent each level in a TreeView
		/// </summary>
		TreeLevel,
	};

	/// <summary>
	/// The type of DataWindows. Each reflect different types of DataWindow controls in PowerBuilder.
	/// </summary>
	public enum DataWindowStyle {
		/// <summary>
		/// None is 0, the default when no style is set. Tabular is 1, and every other value depends
		/// on declaration order.
		/// </summary>
		None,
	    /// <summary>
	    /// Tablular record display
	    /// </summary>
	    Tabular,
	    /// <summary>
	    /// Grid record display
	    /// </summary>
	    Grid,
	    /// <summary>
	    /// Free form record display
	    /// </summary>
	    FreeForm,
	    /// <summary>
	    /// A graph display (no data exposed)
	    /// </summary>
	    Graph,
	    /// <summary>
	    /// A group record display (grouping within datawindow)
	    /// </summary>
	    Group,
	    /// <summary>
	    /// Label takes the implicit value 6. Each later member counts on from it, ending with
	    /// GridTreeView at 11, so inserting a member here renumbers every style after it.
	    /// </summary>
	    Label,
	    /// <summary>
	    /// n-up record display (multiple columns within each row)
	    /// </summary>
	    Nup,
	    /// <summary>
	    /// A crosstab DataWindow style
	    /// </summary>
	    Crosstab,
	    /// <summary>
	    /// A composite DataWindow style
	    /// </summary>
	    Composite,
		/// <summary>
		/// The TreeView DataWindow control
		/// </summary>
		TreeView,
		/// <summary>
		/// A grid DataWindow combined with a TreeView
		/// </summary>
		GridTreeView,
		/// <summary>
		/// A form with its columns on lines
		/// </summary>
		FormLine,
		/// <summary>
		/// A form with its columns in a grid
		/// </summary>
		FormGrid,
	};

	/// <summary>
	/// The types of file save formats.
	/// </summary>
	public enum FileSaveAsType {
		/// <summary>
		/// Save as text
		/// </summary>
		Text = 2,
	    /// <summary>
	    /// Save as a CSV (comma-separated values) file
	    /// </summary>
	    Csv = 3,
	    /// <summary>
	    /// Save the data as SQL insert statements
	    /// </summary>
	    SqlInsert = 10,
	    /// <summary>
	    /// Save to the clipboard
	    /// </summary>
	    Clipboard = 11,
	    /// <summary>
	    /// Save as a powersoft report (PSR)
	    /// </summary>
	    PSReport = 12,
	    /// <summary>
	    /// Save as HTML
	    /// </summary>
	    HtmlTable = 14,
	    /// <summary>
	    /// Save as XML
	    /// </summary>
	    Xml = 17,
	    /// <summary>
	    /// Save as PDF (portable document format)
	    /// </summary>
	    Pdf = 19,
	    /// <summary>
	    /// Save as a Microsoft Excel file
	    /// </summary>
	    Excel = 20,
	    /// <summary>
	    /// Save as an Enhanced metafile. This puts a enhanced metafile object into the destination
	    /// </summary>
	    EnhancedMetaFile = 21,
	    /// <summary>
	    /// Save as Rich text format
	    /// </summary>
	    Rtf = 22,
	    /// <summary>
	    /// Save as an HTML file
	    /// </summary>
	    Html = 23,
	    /// <summary>
	    /// Save as a Microsoft Word file
	    /// </summary>
	    Doc,
	};
}
