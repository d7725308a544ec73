// Stand-in for Siebel Test Automation (CAS): the methods of a list applet's list.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Interop.cascomLib
{
	/// <summary>
	/// The CAS methods of a list (SiebList). Its columns are its children (controls of their
	/// class, holding the active row's values); its rows are shown a row set at a time
	/// (RowSetSize rows, 10 unless said), and row numbers count from the row set's first.
	/// </summary>
	internal static class ListMethods
	{
		internal static object Invoke(SiebelApplication app, SiebelObject list, string method, CasArguments a)
		{
			switch (method)
			{
				case "NextRowSet":
				case "PreviousRowSet":
				case "FirstRowSet":
				case "LastRowSet":
					a.Count(0);
					int size = Size(list);
					int first = method == "NextRowSet" ? list.FirstRow + size : method == "PreviousRowSet" ? list.FirstRow - size : method == "FirstRowSet" ? 0 : Math.Max(0, (list.Rows.Count - 1) / size * size);
					if (first < 0 || first >= Math.Max(1, list.Rows.Count))
					{
						throw new CasException(CasException.ExecutionFailure, "The " + list + " has no " + (first < 0 ? "previous" : "next") + " row set");
					}
					list.FirstRow = first;
					Activate(list, list.Rows.Count == 0 ? -1 : first);
					return null;
				case "NextRow":
				case "PreviousRow":
					a.Count(0);
					int row = list.CurrentRow + (method == "NextRow" ? 1 : -1);
					if (list.CurrentRow < 0 || row < 0 || row >= list.Rows.Count)
					{
						throw new CasException(CasException.ExecutionFailure, "The " + list + " has no " + (method == "NextRow" ? "next" : "previous") + " row");
					}
					Activate(list, row);
					return null;
				case "ClickHier":
					a.Count(0);
					string[] current = Current(list);
					if (!list.ExpandedRows.Remove(current))
					{
						list.ExpandedRows.Add(current);
					}
					return null;
				case "ActivateRow":
					a.Count(1);
					Activate(list, Row(list, a.Int(0)));
					return null;
				case "IsRowExpanded":
					a.Count(1);
					return list.ExpandedRows.Contains(list.Rows[Row(list, a.Int(0))]);
				case "DrillDownColumn":
					a.Count(2);
					SiebelObject column = Column(list, a.String(0));
					int drilled = Row(list, a.Int(1));
					SiebelObject view = app.FindView(column.Attribute("DrillDown", ""));
					if (view == null)
					{
						throw new CasException(CasException.ExecutionFailure, "The column \"" + column.RepositoryName + "\" has no drilldown");
					}
					Activate(list, drilled);
					app.GotoView(view, false);
					return null;
				case "AscendSort":
				case "DescendSort":
					a.Count(1);
					Sort(list, Column(list, a.String(0)), method == "AscendSort");
					return null;
				case "IsColumnExists":
					a.Count(1);
					string name = a.String(0);
					return list.Children.Exists(delegate (SiebelObject c) { return c.RepositoryName == name; });
				case "IsColumnDrillDown":
					a.Count(1);
					return Column(list, a.String(0)).Attribute("DrillDown", "").Length > 0;
				case "GetColumnRepositoryName":
					a.Count(1);
					string uiName = a.String(0);
					SiebelObject named = list.Children.Find(delegate (SiebelObject c) { return c.UIName == uiName; });
					if (named == null)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + list + " has no column \"" + uiName + "\"");
					}
					return named.RepositoryName;
				case "GetColumnUIName":
					a.Count(1);
					return Column(list, a.String(0)).UIName;
				case "GetColumnType":
					a.Count(1);
					return Column(list, a.String(0)).ClassName;
				case "GetColumnRepositoryNameByIndex":
					a.Count(1);
					int index = a.Int(0);
					if (index < 0 || index >= list.Children.Count)
					{
						throw new CasException(CasException.InvalidArgValue, "The " + list + " has no column " + index + "; it has " + list.Children.Count);
					}
					return list.Children[index].RepositoryName;
				case "GetColumnSort":
					a.Count(1);
					return list.SortColumn == Column(list, a.String(0)).RepositoryName ? list.SortOrder : "";
				case "SelectRow":
					a.Count(2);
					SelectRow(list, Row(list, a.Int(0)), a.String(1));
					return null;
				case "GetCellText":
					a.Count(2);
					int cell = list.Children.IndexOf(Column(list, a.String(0)));
					return list.Rows[Row(list, a.Int(1))][cell];
				case "GetTotalsValue":
					a.Count(1);
					return Total(list, list.Children.IndexOf(Column(list, a.String(0))));
				case "GetActiveControlName":
					a.Count(0);
					return list.ActiveControl;
				case "SetActiveControl":
					a.Count(1);
					list.ActiveControl = Column(list, a.String(0)).RepositoryName;
					return null;
				case "ToggleFrozenColumns":
					a.Count(1);
					string frozen = Column(list, a.String(0)).RepositoryName;
					if (!list.FrozenColumns.Remove(frozen))
					{
						list.FrozenColumns.Add(frozen);
					}
					return null;
				case "DoubleClick":
					a.Count(2);
					int clicked = Row(list, a.Int(0));
					list.ActiveControl = Column(list, a.String(1)).RepositoryName;
					Activate(list, clicked);
					return null;
				default:
					a.Count(0);
					return Data(list);
			}
		}

		/// <summary>
		/// RowsCount (rows in the row set), ColumnsCount, ActiveRow (-1 when the active row is
		/// not in the row set) and SelectedRows (the row numbers, separated by "|").
		/// </summary>
		internal static object Property(SiebelObject list, string name)
		{
			switch (name)
			{
				case "RowsCount":
					return Shown(list);
				case "ColumnsCount":
					return list.Children.Count;
				case "ActiveRow":
					int row = list.CurrentRow - list.FirstRow;
					return list.CurrentRow < 0 || row >= Shown(list) ? -1 : row;
				default:
					List<string> rows = new List<string>();
					foreach (int selected in list.SelectedRows)
					{
						if (selected >= list.FirstRow && selected < list.FirstRow + Shown(list))
						{
							rows.Add((selected - list.FirstRow).ToString(CultureInfo.InvariantCulture));
						}
					}
					return string.Join("|", rows.ToArray());
			}
		}

		/// <summary>
		/// The applet's record counter: "1 - 3 of 5", or "No Records".
		/// </summary>
		internal static string RecordCounter(SiebelObject list)
		{
			return list.Rows.Count == 0 ? "No Records" : (list.FirstRow + 1) + " - " + (list.FirstRow + Shown(list)) + " of " + list.Rows.Count;
		}

		internal static void NewRecord(SiebelObject list)
		{
			int row = Math.Max(0, list.CurrentRow);
			list.Rows.Insert(row, new string[list.Children.Count]);
			for (int i = 0; i < list.Children.Count; i++)
			{
				list.Rows[row][i] = "";
			}
			Activate(list, row);
		}

		internal static void DeleteRecord(SiebelObject list)
		{
			list.ExpandedRows.Remove(Current(list));
			list.Rows.RemoveAt(list.CurrentRow);
			Activate(list, Math.Min(list.CurrentRow, list.Rows.Count - 1));
		}

		/// <summary>
		/// Makes a row (an index into Rows, or -1) the active and only selected one, and shows its
		/// row set.
		/// </summary>
		private static void Activate(SiebelObject list, int row)
		{
			list.CurrentRow = row;
			list.SelectedRows.Clear();
			if (row >= 0)
			{
				list.SelectedRows.Add(row);
				int size = Size(list);
				if (row < list.FirstRow || row >= list.FirstRow + size)
				{
					list.FirstRow = row / size * size;
				}
			}
			else
			{
				list.FirstRow = 0;
			}
		}

		/// <summary>
		/// SelectRow: with no type as ActivateRow; "Ctrl" adds the row to the selection (or takes
		/// it out); "Shift" selects the rows from the active one to it. The row becomes active.
		/// </summary>
		private static void SelectRow(SiebelObject list, int row, string type)
		{
			switch (type)
			{
				case "":
					Activate(list, row);
					break;
				case "Ctrl":
					if (!list.SelectedRows.Remove(row))
					{
						list.SelectedRows.Add(row);
						list.SelectedRows.Sort();
					}
					list.CurrentRow = row;
					break;
				case "Shift":
					int from = Math.Max(0, list.CurrentRow);
					list.SelectedRows.Clear();
					for (int i = Math.Min(from, row); i <= Math.Max(from, row); i++)
					{
						list.SelectedRows.Add(i);
					}
					list.CurrentRow = row;
					break;
				default:
					throw new CasException(CasException.InvalidArgValue, "The selection type is Ctrl, Shift or empty, not \"" + type + "\"");
			}
		}

		/// <summary>
		/// Sorts the rows by a column's values (as numbers when all are), keeping the active row.
		/// </summary>
		private static void Sort(SiebelObject list, SiebelObject column, bool ascending)
		{
			int index = list.Children.IndexOf(column);
			string[] current = list.CurrentRow < 0 ? null : list.Rows[list.CurrentRow];
			bool numbers = list.Rows.TrueForAll(delegate (string[] r) { double d; return double.TryParse(r[index], NumberStyles.Float, CultureInfo.InvariantCulture, out d); });
			List<string[]> sorted = new List<string[]>(list.Rows);
			StableSort(sorted, delegate (string[] x, string[] y)
			{
				int order = numbers ? double.Parse(x[index], CultureInfo.InvariantCulture).CompareTo(double.Parse(y[index], CultureInfo.InvariantCulture)) : string.Compare(x[index], y[index], StringComparison.OrdinalIgnoreCase);
				return ascending ? order : -order;
			});
			list.Rows.Clear();
			list.Rows.AddRange(sorted);
			list.SortColumn = column.RepositoryName;
			list.SortOrder = ascending ? "Ascending" : "Descending";
			Activate(list, current == null ? -1 : list.Rows.IndexOf(current));
		}

		/// <summary>
		/// A stable sort (rows that compare equal keep their order).
		/// </summary>
		private static void StableSort(List<string[]> rows, Comparison<string[]> compare)
		{
			for (int i = 1; i < rows.Count; i++)
			{
				string[] row = rows[i];
				int j = i - 1;
				while (j >= 0 && compare(rows[j], row) > 0)
				{
					rows[j + 1] = rows[j];
					j--;
				}
				rows[j + 1] = row;
			}
		}

		/// <summary>
		/// The sum of a column's numbers over all rows ("" when none is a number).
		/// </summary>
		private static string Total(SiebelObject list, int index)
		{
			decimal total = 0;
			bool any = false;
			foreach (string[] row in list.Rows)
			{
				decimal value;
				if (decimal.TryParse(row[index], NumberStyles.Number, CultureInfo.InvariantCulture, out value))
				{
					total += value;
					any = true;
				}
			}
			return any ? total.ToString(CultureInfo.InvariantCulture) : "";
		}

		/// <summary>
		/// GetData: the columns' UI names, then the row set's rows.
		/// </summary>
		private static object[,] Data(SiebelObject list)
		{
			int shown = Shown(list);
			object[,] data = new object[shown + 1, list.Children.Count];
			for (int j = 0; j < list.Children.Count; j++)
			{
				data[0, j] = list.Children[j].UIName;
				for (int i = 0; i < shown; i++)
				{
					data[i + 1, j] = list.Rows[list.FirstRow + i][j];
				}
			}
			return data;
		}

		private static int Size(SiebelObject list)
		{
			int size;
			return int.TryParse(list.Attribute("RowSetSize", "10"), out size) && size > 0 ? size : 10;
		}

		private static int Shown(SiebelObject list)
		{
			return Math.Max(0, Math.Min(Size(list), list.Rows.Count - list.FirstRow));
		}

		/// <summary>
		/// The index into Rows of a row number of the row set; fails when it is not shown.
		/// </summary>
		private static int Row(SiebelObject list, int row)
		{
			if (row < 0 || row >= Shown(list))
			{
				throw new CasException(CasException.InvalidArgValue, "The " + list + " shows no row " + row + "; it shows " + Shown(list));
			}
			return list.FirstRow + row;
		}

		private static string[] Current(SiebelObject list)
		{
			if (list.CurrentRow < 0)
			{
				throw new CasException(CasException.ExecutionFailure, "The " + list + " has no active row");
			}
			return list.Rows[list.CurrentRow];
		}

		private static SiebelObject Column(SiebelObject list, string name)
		{
			SiebelObject column = list.Children.Find(delegate (SiebelObject c) { return c.RepositoryName == name; });
			if (column == null)
			{
				throw new CasException(CasException.InvalidArgValue, "The " + list + " has no column \"" + name + "\"");
			}
			return column;
		}
	}
}
