/*
 * Each method here only passes its arguments to one subitem constructor (or to a point's), so
 * every rule about a subitem, such as what index 0 means or which way a row is chosen, lives in
 * that subitem's class. The method names match what those classes' ToString writes, so a printed
 * step builds the same subitem again when compiled. Nothing is checked or cached here, and each
 * call makes a new object.
 */
using System.Drawing;

namespace Rational.Test.Ft.Script
{
	/// <summary>
	/// The subitems and points of recorded steps, in the notation the steps print them
	/// (atCell(atRow(4), atColumn(atName("customer"))), atPoint(18, 5) ...): with
	/// "using static Rational.Test.Ft.Script.SubitemFactory;" a printed step compiles as it stands.
	/// </summary>
	public static class SubitemFactory
	{
		public static Text atText(string text)
		{
			return new Text(text);
		}

		/// <summary>
		/// Index 0 prints as the one-argument form, so atText("OK", 0) prints back as atText("OK").
		/// </summary>
		public static Text atText(string text, int index)
		{
			return new Text(text, index);
		}

		public static Name atName(string name)
		{
			return new Name(name);
		}

		public static Name atName(string name, int index)
		{
			return new Name(name, index);
		}

		public static ToolTipText atToolTipText(string toolTipText)
		{
			return new ToolTipText(toolTipText);
		}

		public static ToolTipText atToolTipText(string toolTipText, int index)
		{
			return new ToolTipText(toolTipText, index);
		}

		public static Index atIndex(int index)
		{
			return new Index(index);
		}

		public static List atPath(string path)
		{
			return new List(path);
		}

		public static List atList(params Subitem[] subitems)
		{
			return new List(subitems);
		}

		public static Cell atCell(Row row, Column column)
		{
			return new Cell(row, column);
		}

		/// <summary>
		/// C# overload resolution picks the row's kind: atRow(4) takes the index, atRow("Total")
		/// the header, atRow(atText("x")) the subitem. Only calls with two or more arguments, or an
		/// object[] array, reach the params overload.
		/// </summary>
		public static Row atRow(int index)
		{
			return new Row(index);
		}

		public static Row atRow(Subitem subitem)
		{
			return new Row(subitem);
		}

		public static Row atRow(string header)
		{
			return new Row(header);
		}

		/// <summary>
		/// The pairs run header, value, header, value; atRow("Id", 7) keeps "Id" and the boxed 7,
		/// and Row's ToString prints each through Literal of its text, so 7 comes back as text.
		/// </summary>
		public static Row atRow(params object[] keyValuePairs)
		{
			return new Row(keyValuePairs);
		}

		public static Column atColumn(int index)
		{
			return new Column(index);
		}

		public static Column atColumn(string header)
		{
			return new Column(header);
		}

		public static Column atColumn(Subitem subitem)
		{
			return new Column(subitem);
		}

		public static ColumnHeader atColumnHeader(Subitem header)
		{
			return new ColumnHeader(header);
		}

		public static RowHeader atRowHeader(Subitem header)
		{
			return new RowHeader(header);
		}

		/// <summary>
		/// The null is never read back, since TopLeftHeader's ToString always prints
		/// atTopLeftHeader().
		/// </summary>
		public static TopLeftHeader atTopLeftHeader()
		{
			return new TopLeftHeader(null);
		}

		public static Header atHeader(Subitem header)
		{
			return new Header(header);
		}

		public static Button atButton(Subitem subitem)
		{
			return new Button(subitem);
		}

		public static Location atLocation(string location)
		{
			return new Location(location);
		}

		public static Position atPosition(int position)
		{
			return new Position(position);
		}

		public static DPosition atDPosition(double position)
		{
			return new DPosition(position);
		}

		public static Date atDate(int month, int day, int year)
		{
			return new Date(month, day, year);
		}

		public static Image atImage(string tag)
		{
			return new Image(tag);
		}

		public static Link atLink(string link)
		{
			return new Link(link);
		}

		public static Separator atSeparator(int separator)
		{
			return new Separator(separator);
		}

		/// <summary>
		/// A System.Drawing.Point, not a Subitem, so it names a place in pixels instead of a part.
		/// </summary>
		public static Point atPoint(int x, int y)
		{
			return new Point(x, y);
		}

		public static Value.DPoint DPoint(double x, double y)
		{
			return new Value.DPoint(x, y);
		}
	}
}
