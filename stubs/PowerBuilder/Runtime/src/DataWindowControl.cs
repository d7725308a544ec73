// Stand-in for the PowerBuilder .NET runtime: the DataWindow control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Sybase.DataWindow
{
	/// <summary>
	/// A DataWindow of the FormGrid style: a header band of column titles (text objects named
	/// after their column with "_t") over one detail band a row, each band BandHeight high and
	/// each column ColumnWidth wide, in PowerBuilder units (Utility converts them to pixels). The
	/// rows come from a tab-separated file whose first line names the columns. The columns are
	/// shifted left by HorizontalScrollPosition and the rows start at FirstRowOnPage. A press
	/// makes the row under it current and raises Clicked, a double click DoubleClicked, with the
	/// row (0 outside the rows) and the name of the object under the pointer.
	/// </summary>
	public class DataWindowControl : Control
	{
		public const int ColumnWidth = 400;
		public const int BandHeight = 80;

		private List<string> columns = new List<string>();
		private List<string[]> rows = new List<string[]>();
		private int firstRow = 1;
		private int currentRow;
		private int horizontalScrollPosition;

		public event Action<int, string> Clicked;
		public event Action<int, string> DoubleClicked;

		public DataWindowControl()
		{
			DoubleBuffered = true;
			BackColor = Color.White;
		}

		public DataWindowStyle Style
		{
			get { return DataWindowStyle.FormGrid; }
		}

		public int RowCount
		{
			get { return rows.Count; }
		}

		public int CurrentRow
		{
			get { return currentRow; }
		}

		public int FirstRowOnPage
		{
			get { return firstRow; }
		}

		public int LastRowOnPage
		{
			get { return Math.Min(rows.Count, firstRow + RowsOnPage - 1); }
		}

		private int RowsOnPage
		{
			get { return Math.Max(1, (ClientSize.Height * Utility.UnitsPerPixel - BandHeight) / BandHeight); }
		}

		/// <summary>
		/// The object under the mouse pointer now.
		/// </summary>
		public ObjectAtPointer ObjectUnderMouse
		{
			get { return ObjectAt(PointToClient(MousePosition)); }
		}

		/// <summary>
		/// Reads the columns and rows of a tab-separated file; the first row becomes current.
		/// Returns the number of rows.
		/// </summary>
		public int ImportFile(string fileName)
		{
			string[] lines = File.ReadAllLines(fileName);
			columns = new List<string>(lines[0].Split('\t'));
			rows.Clear();
			for (int i = 1; i < lines.Length; i++)
				rows.Add(lines[i].Split('\t'));
			firstRow = 1;
			currentRow = rows.Count > 0 ? 1 : 0;
			Invalidate();
			return rows.Count;
		}

		/// <summary>
		/// The text of the edit control over the current item; this DataWindow opens none.
		/// </summary>
		public string GetText()
		{
			return "";
		}

		/// <summary>
		/// The column or header text object of that name, or null.
		/// </summary>
		public GraphicObject Get_dwObject(string name)
		{
			int column = columns.IndexOf(name);
			if (column >= 0)
				return new GraphicObjectEditableColumn(name, column * ColumnWidth);
			column = columns.IndexOf(name.EndsWith("_t") ? name.Substring(0, name.Length - 2) : "");
			return column >= 0 ? new GraphicObjectText(name, column * ColumnWidth) : null;
		}

		/// <summary>
		/// An attribute of the DataWindow ("DataWindow.detail.height", "DataWindow.header.height",
		/// "DataWindow.HorizontalScrollPosition") or of an object ("name.x", ".y", ".width",
		/// ".height"), as text; "!" for what it does not know.
		/// </summary>
		public string Describe(string syntax)
		{
			int dot = syntax.LastIndexOf('.');
			if (dot < 0)
				return "!";
			string name = syntax.Substring(0, dot);
			string attribute = syntax.Substring(dot + 1).ToLowerInvariant();
			if (name.Equals("DataWindow", StringComparison.OrdinalIgnoreCase) && attribute == "horizontalscrollposition")
				return horizontalScrollPosition.ToString();
			if ((name.Equals("DataWindow.detail", StringComparison.OrdinalIgnoreCase) || name.Equals("DataWindow.header", StringComparison.OrdinalIgnoreCase)) && attribute == "height")
				return BandHeight.ToString();
			GraphicObject gob = Get_dwObject(name);
			if (gob == null)
				return "!";
			switch (attribute)
			{
				case "x": return gob.X.Value.ToString();
				case "y": return gob.Y.Value.ToString();
				case "width": return ColumnWidth.ToString();
				case "height": return BandHeight.ToString();
			}
			return "!";
		}

		/// <summary>
		/// Sets "DataWindow.HorizontalScrollPosition = n", kept between 0 and the width the columns
		/// exceed the control by. Returns "" when done, else the error.
		/// </summary>
		public string Modify(string syntax)
		{
			string[] parts = syntax.Split('=');
			int position;
			if (parts.Length != 2 || !parts[0].Trim().Equals("DataWindow.HorizontalScrollPosition", StringComparison.OrdinalIgnoreCase) || !int.TryParse(parts[1].Trim(), out position))
				return "unknown attribute or value: " + syntax;
			int widest = Math.Max(0, columns.Count * ColumnWidth - ClientSize.Width * Utility.UnitsPerPixel);
			horizontalScrollPosition = Math.Max(0, Math.Min(position, widest));
			Invalidate();
			return "";
		}

		/// <summary>
		/// Makes the row current and scrolls it onto the page. Returns 1, or -1 for no such row.
		/// </summary>
		public int ScrollToRow(int row)
		{
			if (row < 1 || row > rows.Count)
				return -1;
			if (row < firstRow)
				firstRow = row;
			else if (row > LastRowOnPage)
				firstRow = row - RowsOnPage + 1;
			currentRow = row;
			Invalidate();
			return 1;
		}

		/// <summary>
		/// Writes the rows to a file: as text (type 2), tab-separated, after a line of the column
		/// names when asked. Other types are not written by this DataWindow.
		/// </summary>
		public int SaveAs(string fileName, Enum saveAsType, bool includeColumnHeaders)
		{
			if (Convert.ToInt32(saveAsType) != 2)
				throw new NotSupportedException("save as type " + saveAsType);
			List<string> lines = new List<string>();
			if (includeColumnHeaders)
				lines.Add(string.Join("\t", columns));
			foreach (string[] row in rows)
				lines.Add(string.Join("\t", row));
			File.WriteAllLines(fileName, lines);
			return 1;
		}

		private ObjectAtPointer ObjectAt(Point client)
		{
			int x = client.X * Utility.UnitsPerPixel + horizontalScrollPosition;
			int y = client.Y * Utility.UnitsPerPixel;
			int column = x / ColumnWidth;
			int row = firstRow + (y - BandHeight) / BandHeight;
			if (client.X < 0 || column >= columns.Count || y < 0)
				return new ObjectAtPointer(BandType.Background, 0, null);
			if (y < BandHeight)
				return new ObjectAtPointer(BandType.Header, 0, new GraphicObjectText(columns[column] + "_t", column * ColumnWidth));
			if (row > rows.Count)
				return new ObjectAtPointer(BandType.Background, 0, null);
			return new ObjectAtPointer(BandType.Detail, row, new GraphicObjectEditableColumn(columns[column], column * ColumnWidth));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			ObjectAtPointer at = ObjectAt(e.Location);
			if (at.RowNumber > 0)
				currentRow = at.RowNumber;
			Invalidate();
			if (Clicked != null)
				Clicked(at.RowNumber, at.Gob == null ? "" : at.Gob.Name);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			ObjectAtPointer at = ObjectAt(e.Location);
			if (DoubleClicked != null)
				DoubleClicked(at.RowNumber, at.Gob == null ? "" : at.Gob.Name);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int width = ColumnWidth / Utility.UnitsPerPixel;
			int height = BandHeight / Utility.UnitsPerPixel;
			int left = -horizontalScrollPosition / Utility.UnitsPerPixel;
			for (int c = 0; c < columns.Count; c++)
			{
				e.Graphics.DrawString(columns[c], Font, Brushes.Black, left + c * width, 2);
				for (int r = firstRow; r <= LastRowOnPage; r++)
				{
					Rectangle cell = new Rectangle(left + c * width, (r - firstRow + 1) * height, width, height);
					if (r == currentRow)
						e.Graphics.FillRectangle(Brushes.LightBlue, cell);
					e.Graphics.DrawRectangle(Pens.Gray, cell);
					e.Graphics.DrawString(rows[r - 1][c], Font, Brushes.Black, cell.X + 2, cell.Y + 2);
				}
			}
		}
	}
}
