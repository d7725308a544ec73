/*
 * Wraps an SAP GUI table control as a mapped "Table" proxy. GetProperty exposes columns and rows
 * as arrays of child proxies, the two selection modes, and dot-prefixed scrollbar values that fall
 * back to -1 when that scrollbar is absent; SetProperty accepts only the two scrollbar positions.
 * GetProxySAPEventInfo turns a recorded chain of SAP commands into one proxy method call such as
 * SelectRow or SetColumnWidth, whose subitem arguments are then resolved by the subitem methods
 * further down. Column titles are cached in columnTitles by GetColumnTitle and reused by the data
 * verification code.
 */
using System.Collections;

using Interop.SAPScripting;

using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.SAP
{
	public class SAPGuiTableControlProxy : SAPGuiVContainerProxy
	{
		/// <summary>
		/// Names handled in GetProperty's switch; the dot-prefixed scrollbar names are listed by
		/// GetProperties, the other four by GetNonValueProperties.
		/// </summary>
		protected const string PROPERTY_COLUMNS = "Columns";
		protected const string PROPERTY_ROWS = "Rows";
		protected const string PROPERTY_COLSELECTMODE = "ColSelectMode";
		protected const string PROPERTY_ROWSELECTMODE = "RowSelectMode";
		protected const string PROPERTY_VERT_POS = ".VertScrollBarPosition";
		protected const string PROPERTY_HORZ_POS = ".HorzScrollBarPosition";
		protected const string PROPERTY_VERT_MAX = ".VertScrollBarMax";
		protected const string PROPERTY_VERT_MIN = ".VertScrollBarMin";
		protected const string PROPERTY_HORZ_MAX = ".HorzScrollBarMax";
		protected const string PROPERTY_HORZ_MIN = ".HorzScrollBarMin";
		protected const string PROPERTY_VERT_PAGESIZE = ".VertScrollBarPagesize";
		protected const string PROPERTY_HORZ_PAGESIZE = ".HorzScrollBarPagesize";
		
		/// <summary>
		/// Title cache filled by GetColumnTitle; it stays null until the first title lookup, and
		/// setting it back to null makes the next lookup reread every title.
		/// </summary>
		public string[] columnTitles = null;
		
		/// <summary>
		/// Data type keys: "list" and "selected_rows" build a TestDataTable, while
		/// "selected_columns" builds a plain list of titles.
		/// </summary>
		protected const string TESTDATA_LIST = "list";
		protected const string TESTDATA_SELECTED_ROWS = "selected_rows";
		protected const string TESTDATA_SELECTED_COLUMNS = "selected_columns";

		// localized message strings
		protected readonly string TESTDATA_LIST_DESCRIPTION = Message.Fmt("sap.control.datavp_list");
		protected readonly string TESTDATA_SELECTED_ROWS_DESCRIPTION = Message.Fmt("sap.table.datavp_selectedrows");	
		protected readonly string TESTDATA_SELECTED_COLUMNS_DESCRIPTION = Message.Fmt("sap.table.datavp_selectedcolumns");	
		
		public SAPGuiTableControlProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			return "SAPGuiTableControlTestObject"; 
		}
		
		public override string GetRole()
		{
			return "Table";
		}
		
		public override bool ShouldBeMapped()
		{
			return true;
		}

		public override object GetProperty(string propertyName)
		{
			// Every branch leaves its raw value in prop, and the single ConvertProperty call at
			// the end converts it, base results included.
			object prop = null;

			switch (propertyName)
			{
				// Object with sub-objects
				case PROPERTY_COLUMNS:
				{
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiCollection columns = control.Columns;
					
					// Each column object is looked up in the domain's proxy map, so callers
					// receive proxy objects rather than the raw SAP column objects.
					ProxyTestObject[] colProxyObjs = new ProxyTestObject[columns.Length];
		            int i = 0;
		            while (i < columns.Length)
		            {
		            	colProxyObjs[i] = domain.GetProxyMap().GetProxy(domain, channel, columns.ElementAt(i));
		               i++;
		            }
		            prop = colProxyObjs;
		            break;
				}
				
				case PROPERTY_ROWS:
				{
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiCollection columns = control.Rows;
					
					// Built the same way as the columns case, but from control.Rows.
					ProxyTestObject[] rowProxyObjs = new ProxyTestObject[columns.Length];
		            int i = 0;
		            while (i < columns.Length)
		            {
		            	rowProxyObjs[i] = domain.GetProxyMap().GetProxy(domain, channel, columns.ElementAt(i));
		               i++;
		            }
		            prop = rowProxyObjs;
		            break;
				}
				
				case PROPERTY_COLSELECTMODE:
				{
					GuiTableControl control = (GuiTableControl)theTestObject;
					prop = control.ColSelectMode;
					break;
				}
				
				case PROPERTY_ROWSELECTMODE:
				{
					GuiTableControl control = (GuiTableControl)theTestObject;
					prop = control.RowSelectMode;
					break;
				}
				
				case PROPERTY_VERT_POS:
				{
					// -1 is the result whenever the table has no such scrollbar; all eight
					// scrollbar cases use this default, so the property still yields a value.
					prop = -1;
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.VerticalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					prop = scrollbar.Position;
					break;
				}

				case PROPERTY_HORZ_POS:
				{
					prop = -1;
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.HorizontalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					prop = scrollbar.Position;
					break;
				}
				
				case PROPERTY_VERT_MAX:
				{
					prop = -1;
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.VerticalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					prop = scrollbar.Maximum;
					break;
				}
				
				case PROPERTY_VERT_MIN:
				{
					prop = -1;
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.VerticalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					prop = scrollbar.Minimum;
					break;
				}
				
				case PROPERTY_HORZ_MAX:
				{
					prop = -1;
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.HorizontalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					prop = scrollbar.Maximum;
					break;
				}
				
				case PROPERTY_HORZ_MIN:
				{
					prop = -1;
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.HorizontalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					prop = scrollbar.Minimum;
					break;
				}
				
				case PROPERTY_VERT_PAGESIZE:
				{
					prop = -1;
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.VerticalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					prop = scrollbar.PageSize;
					break;
				}
				
				case PROPERTY_HORZ_PAGESIZE:
				{
					prop = -1;
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.HorizontalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					prop = scrollbar.PageSize;
					break;
				}

				default:
				{
					prop = base.GetProperty(propertyName);
					break;
				}
			}

			return ConvertProperty(prop);
		}
		
		public override Hashtable GetProperties()
		{
			// The scrollbar values join the base properties as ordinary entries; Hashtable.Add
			// throws if the base table already holds one of these keys.
			Hashtable props = base.GetProperties();
			
			// Vert and Horz Scrollbar subitems
			props.Add(PROPERTY_VERT_POS, GetPropertyInternal(PROPERTY_VERT_POS));  
			props.Add(PROPERTY_HORZ_POS, GetPropertyInternal(PROPERTY_HORZ_POS));
			props.Add(PROPERTY_VERT_MAX, GetPropertyInternal(PROPERTY_VERT_MAX));
			props.Add(PROPERTY_VERT_MIN, GetPropertyInternal(PROPERTY_VERT_MIN));
			props.Add(PROPERTY_HORZ_MAX, GetPropertyInternal(PROPERTY_HORZ_MAX));
			props.Add(PROPERTY_HORZ_MIN, GetPropertyInternal(PROPERTY_HORZ_MIN));
			props.Add(PROPERTY_VERT_PAGESIZE, GetPropertyInternal(PROPERTY_VERT_PAGESIZE));
			props.Add(PROPERTY_HORZ_PAGESIZE, GetPropertyInternal(PROPERTY_HORZ_PAGESIZE));
			

			return props;
		}

		public override Hashtable GetNonValueProperties()
		{
			// The column and row proxy arrays and both select modes are reported as non-value
			// properties rather than through GetProperties.
			Hashtable nvProps = base.GetNonValueProperties();

			nvProps.Add(PROPERTY_COLUMNS, GetPropertyInternal(PROPERTY_COLUMNS));
			nvProps.Add(PROPERTY_ROWS, GetPropertyInternal(PROPERTY_ROWS));
			nvProps.Add(PROPERTY_COLSELECTMODE, GetPropertyInternal(PROPERTY_COLSELECTMODE));
			nvProps.Add(PROPERTY_ROWSELECTMODE, GetPropertyInternal(PROPERTY_ROWSELECTMODE));


			return nvProps;
		}

		public override void SetProperty(string propertyName, object val)
		{
			switch (propertyName)
			{
				// Only the two positions are writable: val is parsed from its string form, so 12
				// and "12" both set 12, and a missing scrollbar makes the write do nothing without
				// error.
				case PROPERTY_VERT_POS:
				{					
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.VerticalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					scrollbar.Position = int.Parse(val.ToString());
					break;
				}

				case PROPERTY_HORZ_POS:
				{					
					GuiTableControl control = (GuiTableControl)theTestObject;
					GuiScrollbar scrollbar = control.HorizontalScrollbar;
					if (scrollbar == null)
					{
						break;
					}
					scrollbar.Position = int.Parse(val.ToString());
					break;
				}

				// Every other property defined here is read-only; a write throws
				// PropertyAccessException named as class name, dot, property.
				case PROPERTY_COLUMNS:
				case PROPERTY_ROWS:
                case PROPERTY_COLSELECTMODE:
                case PROPERTY_ROWSELECTMODE:
                case PROPERTY_VERT_MAX:
                case PROPERTY_VERT_MIN:
                case PROPERTY_HORZ_MAX:
                case PROPERTY_HORZ_MIN:
                case PROPERTY_VERT_PAGESIZE:
                case PROPERTY_HORZ_PAGESIZE:
                {
					throw new PropertyAccessException(string.Format("{0}.{1}", GetObjectClassName(), propertyName));
				}

				default:
				{
					base.SetProperty(propertyName, val);
					break;
				}
			}
		}

		public override SAPMethodInfo[] GetProxySAPEventInfo(GuiComponent component, object[] commandArray)
		{
			// Each entry of commandArray is an array whose element 1 is a command name and whose
			// elements from 2 on are its arguments; entries with fewer than two elements are
			// skipped. Names collect in commands and arguments in newargs, and method ends as the
			// last name unless a rule below rewrites it.
			string method = null;
			System.Collections.ArrayList commands = new System.Collections.ArrayList();

			try 
			{				
				System.Collections.ArrayList newargs = new System.Collections.ArrayList();
				int count = commandArray.Length;
				
				for (int i = 0; i < count; i++)
				{
					System.Array arr = commandArray.GetValue(i) as System.Array;
					if(arr != null && arr.Length >= 2)
					{
						method = arr.GetValue(1) as string;
						
						commands.Add(method);

						// On the second entry, a first command of getAbsoluteRow,
						// verticalScrollbar or horizontalScrollbar rewrites the pair. Example:
						// entries [_, "getAbsoluteRow", 5] and [_, "selected", true] leave newargs
						// [5] after the first; here row is 5, method becomes "SelectRow" and
						// newargs becomes [Row(5)], and the continue keeps true out of the
						// arguments.
						if(i == 1)
						{
							string firstCommand = commands[0].ToString();
						
							if(firstCommand.CompareTo("getAbsoluteRow") == 0)
							{
								int row = int.Parse(newargs[0].ToString());
								if((bool)(bool.Parse(arr.GetValue(2).ToString())))
								{
									method = "SelectRow";
								}
								else
								{
									method = "DeselectRow";
								}
								
								newargs.RemoveAt(0);
								newargs.Insert(0,new Row(row));
								continue;
							}				
							else if(firstCommand.CompareTo("verticalScrollbar") == 0)
							{	
								method = "SetVerticalScrollBar";		
								// Element 2 of the second entry is the scrollbar value, wrapped in
								// a Position because SetVerticalScrollBar accepts only a Position
								// subitem.
								int vertpos = int.Parse(arr.GetValue(2).ToString());
								newargs.Add(new Position(vertpos));
								continue;
							}
							else if(firstCommand.CompareTo("horizontalScrollbar") == 0)
							{
								method = "SetHorizontalScrollBar";		
								int horzpos = int.Parse(arr.GetValue(2).ToString());
								newargs.Add(new Position(horzpos));
								continue;
							}
						}
							
						else if (i == 2)
						{
							// On the third entry after a "columns" command, newargs[0] holds the
							// column index taken from the first entry, and the third command name
							// chooses between selecting and resizing.
							try
							{
								string firstCommand = commands[0].ToString();
								string thirdCommand = commands[2].ToString();


								if(firstCommand.CompareTo("columns") == 0)
								{
									int column = int.Parse(newargs[0].ToString());

									if(thirdCommand.CompareTo("selected") == 0)
									{
										if((bool)(bool.Parse(arr.GetValue(2).ToString())))
										{
											method = "SelectColumn";
										}
										else
										{
											method = "DeselectColumn";
										}
										// The index is swapped for a ColumnHeader holding the
										// column's title, since SelectColumn and DeselectColumn
										// find their column by title rather than by index.
										newargs.RemoveAt(0);
										
										GuiTableControl control = (GuiTableControl)theTestObject;
										GuiCollection columns = (GuiCollection)control.Columns;
										
										GuiTableColumn tableColumn = (GuiTableColumn)(columns.ElementAt(column) as GuiTableColumn);

										Subitem colItem = new Text(tableColumn.Title);
									    newargs.Insert(0,new ColumnHeader(colItem));
										continue;
									}
									else if(thirdCommand.CompareTo("width") == 0)
									{
										// There is no continue here, so the third entry's
										// remaining elements, such as the new width, are appended
										// after the header by the loop below.
										method = "SetColumnWidth";
										
										newargs.RemoveAt(0);
										
										GuiTableControl control = (GuiTableControl)theTestObject;
										GuiCollection columns = (GuiCollection)control.Columns;
										
										GuiTableColumn tableColumn = (GuiTableColumn)(columns.ElementAt(column) as GuiTableColumn);

										Subitem colItem = new Text(tableColumn.Title);
										
									    newargs.Insert(0,new ColumnHeader(colItem));

									}
				
								}
									
							}
							catch(System.Exception e) 
							{							
								Log("Exception in SAPGuiTableControlProxy " + e.Message);
								Log("StackTrace" + e.StackTrace);

								// A failure while resolving the column, such as an out-of-range
								// index or an unparsable value, yields an empty array, so nothing
								// is replayed and the base fallback is not tried.
								return new SAPMethodInfo[0];
							}
						}
						
						// Entries that no rule rewrote pass their elements from index 2 on through
						// unchanged as arguments.
						if (arr.Length >= 3)
						{
							// the rest
							for (int j = 2; j < arr.Length; j++)
							{
								newargs.Add(arr.GetValue(j));
							}
						}
					}
				}
				
				if(method != null)
				{
					// A final "press" command is replayed as ConfigureLayout.
					if(method.CompareTo("press") == 0 )
					{
						method = "ConfigureLayout";
					}
					SAPMethodInfo[] info = new SAPMethodInfo[1];
					info[0].component = component;
					info[0].args = newargs.ToArray();
					// The first letter is upper-cased with fixed en-US rules, so
					// "selectAllColumns" becomes "SelectAllColumns" whatever the machine culture;
					// an empty name makes Substring throw, which the outer catch logs before
					// falling back.
					info[0].method = method.Substring(0, 1).ToUpper(new System.Globalization.CultureInfo("en-US")) + method.Substring(1);
					return info;
				}
			}

			catch (System.Exception t) 
			{		
				Log(" Exception " + t.Message);
				Log("StackTrace" + t.StackTrace);
			}

			// Reached when no entry carried a command name or an exception escaped; the base class
			// then interprets the whole array.
			return base.GetProxySAPEventInfo(component, commandArray);
		}
		
		
		/*this will return the column number based on the previous component id on which a click has been done
		 * we know that the next element in the commmand array is a cell which will have similar id to this column now 
		 * we request cell properties for that component and then call this method
		 * */
		public int GetColumnNumberFromIdProperty(string id)
		{
			// -1 is returned for a null id, an id without a comma, or a piece that does not parse,
			// because the parse exception is swallowed.
			int colIndex = -1;
			
			if(id == null)
				return colIndex;
			
			// Example: "tbl[2,5]" splits into "tbl[2" and "5]"; the second-to-last piece split on
			// '[' ends in "2", so 2 is returned.
			string[] idarray = id.Split(new char[] {','});
			
			
			
			if(idarray.Length > 1)
			{
				//array containing column name and index   
				string [] colarray = idarray[idarray.Length-2].Split(new char[] {'['});
				
				if(colarray.Length != 0)
				{
					string name = colarray[colarray.Length-1];
					try
					{											
						colIndex = int.Parse(name);
					}
					catch(System.Exception)
					{
					}
					
				}				
			}
			
			return colIndex;
		}
		
		public string GetColumnTitle(int colIndex)
		{	
			// A negative index gives null without touching the table.
			if (colIndex<0){
				return null;
			}	
			if(columnTitles != null && colIndex<columnTitles.Length){
				return columnTitles[colIndex];
			}

			// Outside the cache, every title is reread from the live columns and the cache
			// replaced. Example: with 4 cached titles and index 6 on a table now of 7 columns, the
			// cache grows to 7 and the seventh title is returned; an index past the column count
			// returns null after each reread.
			GuiTableControl control = (GuiTableControl)theTestObject;
			GuiCollection columns = (GuiCollection)control.Columns;
			int count = columns.Count;
			columnTitles = new string[count];
			
			for (int i=0; i<count; i++){
				GuiTableColumn tableColumn = (GuiTableColumn)(columns.ElementAt(i));
				columnTitles[i] = tableColumn.Title;
			}
			
			if(colIndex >= 0 && colIndex < count)
			{
				return columnTitles[colIndex];
			}
			
			return null;
			
		}

		#region Data Validation
		public override Hashtable GetTestDataTypes()
		{	
			return new HashtableEx {
				{ TESTDATA_LIST, TESTDATA_LIST_DESCRIPTION },							
				{ TESTDATA_SELECTED_ROWS, TESTDATA_SELECTED_ROWS_DESCRIPTION },							
				{ TESTDATA_SELECTED_COLUMNS, TESTDATA_SELECTED_COLUMNS_DESCRIPTION },							
			};
		}

		/// <summary>
		/// "list": the visible rows' cell texts under the column titles; "selected_rows": those of
		/// the selected rows; "selected_columns": the titles of the selected columns.
		/// </summary>
		public override ITestData GetTestData(string testDataType)
		{
			// Selected columns are reported by title through GetColumnTitle, so cached titles are
			// what appear.
			GuiTableControl control = (GuiTableControl)theTestObject;
			if (testDataType == TESTDATA_SELECTED_COLUMNS)
			{
				ArrayList titles = new ArrayList();
				for (int i = 0; i < control.Columns.Length; i++)
				{
					if (((GuiTableColumn)control.Columns.ElementAt(i)).Selected)
						titles.Add(GetColumnTitle(i));
				}
				return new TestDataList(new TestDataElementList(titles.ToArray()));
			}
			if (testDataType != TESTDATA_LIST && testDataType != TESTDATA_SELECTED_ROWS)
				return base.GetTestData(testDataType);
			// Headers take the titles by position. Every entry of control.Rows is then visited,
			// and unselected rows are skipped for "selected_rows". Each row adds its cells' texts
			// in child order, so a row's length follows its own child count rather than the header
			// count.
			TestDataTable table = new TestDataTable("Table data", testDataType, Message.Fmt("sap.control.datavp_list"));
			for (int i = 0; i < control.Columns.Length; i++)
				table.SetColumnHeader(i, GetColumnTitle(i));
			for (int r = 0; r < control.Rows.Length; r++)
			{
				GuiTableRow row = (GuiTableRow)control.Rows.ElementAt(r);
				if (testDataType == TESTDATA_SELECTED_ROWS && !row.Selected)
					continue;
				object[] cells = new object[row.Length];
				for (int c = 0; c < row.Length; c++)
					cells[c] = ((GuiVComponent)row.ElementAt(c)).Text;
				table.Add(cells);
			}
			return table;
		}
		#endregion

		#region SubItem Methods

        /// <summary>
        /// Selects the Row Specified in the subitem.
        /// </summary>
        /// <param name="subitem">The Row subitem</param>
		public virtual void SelectRow(Subitem subitem)
		{
			if (subitem is Script.Row)
			{
				// The Row subitem's index goes unchanged to GetAbsoluteRow; any other subitem type
				// throws UnsupportedSubitemException.
				int rowIndex = ((Script.Row)subitem).GetIndex().GetIndex();
				GuiTableControl control = (GuiTableControl)theTestObject;
				GuiTableRow tableRow = (GuiTableRow)control.GetAbsoluteRow(rowIndex);
				tableRow.Selected = true;
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
		}

        /// <summary>
        /// Deselects the Row specified in the subitem.
        /// </summary>
        /// <param name="subitem">The Row subitem</param>
		public virtual void DeselectRow(Subitem subitem)
		{
			if (subitem is Script.Row)
			{
				// Mirrors SelectRow but clears the row's Selected flag.
				int rowIndex = ((Script.Row)subitem).GetIndex().GetIndex();
				GuiTableControl control = (GuiTableControl)theTestObject;
				GuiTableRow tableRow = (GuiTableRow)control.GetAbsoluteRow(rowIndex);
				tableRow.Selected = false;
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
		}
        
        /// <summary>
        /// Selects the Column specified in the subitem.
        /// </summary>
        /// <param name="subitem">The Column subitem</param>
		public virtual void SelectColumn(Subitem subitem)
		{
			if (subitem is Script.ColumnHeader)
			{
				// Only a Text header supplies a name; it is compared with each column title by
				// CompareTo, and every column with that title is selected, not just the first.
				string colName = null;
				Subitem column = ((Script.ColumnHeader)subitem).GetHeader();
				
				if(column is Script.Text)
				{
					colName = ((Script.Text)column).GetText();
				}
				
				GuiTableControl control = (GuiTableControl)theTestObject;
				GuiCollection columns = (GuiCollection)control.Columns;
				
				for (int i = 0; i < columns.Length; i++)
				{
					GuiTableColumn tableColumn = (GuiTableColumn)(columns.ElementAt(i) as GuiTableColumn);
					if(colName.CompareTo(tableColumn.Title) == 0)
					{
						tableColumn.Selected = true;
					}
				}				
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
		}

        /// <summary>
        /// Deselects the Column specified in the subitem.
        /// </summary>
        /// <param name="subitem">The Column subitem</param>
		public virtual void DeselectColumn(Subitem subitem)
		{
			if (subitem is Script.ColumnHeader)
			{
				// Mirrors SelectColumn but clears Selected on every column whose title matches.
				string colName = null;
				Subitem column = ((Script.ColumnHeader)subitem).GetHeader();
				
				if(column is Script.Text)
				{
					colName = ((Script.Text)column).GetText();
				}
				
				GuiTableControl control = (GuiTableControl)theTestObject;
				GuiCollection columns = (GuiCollection)control.Columns;
				
				for (int i = 0; i < columns.Length; i++)
				{
					GuiTableColumn tableColumn = (GuiTableColumn)(columns.ElementAt(i) as GuiTableColumn);
					if(colName.CompareTo(tableColumn.Title) == 0)
					{
						tableColumn.Selected = false;
					}
				}				
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
		}

        /// <summary>
        /// Sets the width of the Column specifed in the subitem to the specified width.
        /// </summary>
        /// <param name="subitem">The Column Subitem</param>
        /// <param name="width">the new width</param>
		public virtual void SetColumnWidth(Subitem subitem, int width)
		{
			if (subitem is Script.ColumnHeader)
			{
				// Every column whose title matches the Text header gets the new width.
				string colName = null;
				Subitem column = ((Script.ColumnHeader)subitem).GetHeader();
				
				if(column is Script.Text)
				{
					colName = ((Script.Text)column).GetText();
				}
				
				GuiTableControl control = (GuiTableControl)theTestObject;
				GuiCollection columns = (GuiCollection)control.Columns;
				
				for (int i = 0; i < columns.Length; i++)
				{
					GuiTableColumn tableColumn = (GuiTableColumn)(columns.ElementAt(i) as GuiTableColumn);
					if(colName.CompareTo(tableColumn.Title) == 0)
					{
						tableColumn.Width = width;
					}
				}							
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
		}

        /// <summary>
        /// sets the vertical scrollbar position to the specified value.
        /// </summary>
        /// <param name="subitem">the position subitem</param>
		public virtual void SetVerticalScrollBar(Subitem subitem)
		{
			if (subitem is Script.Position)
			{
				// The Position value is written straight to the vertical scrollbar, without the
				// null check GetProperty makes.
				int pos = ((Script.Position)subitem).GetPosition();
				GuiTableControl control = (GuiTableControl)theTestObject;
				GuiScrollbar scrollBar = (GuiScrollbar)control.VerticalScrollbar;
				scrollBar.Position = pos;
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
		}

        /// <summary>
        /// Sets the horizontal scrollbar position to the specified value.
        /// </summary>
        /// <param name="subitem">position subitem</param>
		public virtual void SetHorizontalScrollBar(Subitem subitem)
		{
			if (subitem is Script.Position)
			{
				// Same as SetVerticalScrollBar, applied to the horizontal scrollbar.
				int pos = ((Script.Position)subitem).GetPosition();
				GuiTableControl control = (GuiTableControl)theTestObject;
				GuiScrollbar scrollBar = (GuiScrollbar)control.HorizontalScrollbar;
				scrollBar.Position = pos;
			}
			else
			{
				throw new UnsupportedSubitemException(subitem);
			}
		}

		#endregion

        /// <summary>
        /// reorders the current Table
        /// </summary>
        /// <param name="permutation">the new order</param>
		public virtual void ReorderTable(string permutation)
		{
			GuiTableControl abc = (GuiTableControl)theTestObject;			
			// The permutation string is handed to the control's ReorderTable unchanged.
			abc.ReorderTable(permutation);
		}

        /// <summary>
        /// clicks on the Layout Configuration Tool
        /// </summary>
		public virtual void ConfigureLayout()
		{
			GuiTableControl abc = (GuiTableControl)theTestObject;
			abc.ConfigureLayout();
		}

        /// <summary>
        /// returns the Table Row with the specified index
        /// </summary>
        /// <param name="index">the index of the row to be returned</param>
        /// <returns>the Row ProxyTestObject</returns>
		public virtual ProxyTestObject GetAbsoluteRow(int index)
		{
			GuiTableControl abc = (GuiTableControl)theTestObject;
			// The row object is wrapped through the domain's proxy map, so callers get a proxy
			// rather than the raw SAP row.
			GuiTableRow child = (GuiTableRow)abc.GetAbsoluteRow(index);
			return domain.GetProxyMap().GetProxy(domain, channel, child);
		}

        /// <summary>
        /// Selects all columns
        /// </summary> 
		public virtual void SelectAllColumns()
		{
			GuiTableControl abc = (GuiTableControl)theTestObject;
			abc.SelectAllColumns();
		}

        /// <summary>
        /// deselects all columns
        /// </summary>
		public virtual void DeselectAllColumns()
		{
			// Runs only when SAPUtils.SAPGuiVersion() reports 640 or more; lower values raise
			// UnsupportedMethodException carrying the reported version.
			if(SAPUtils.SAPGuiVersion() >= 640)
			{
				GuiTableControl abc = (GuiTableControl)theTestObject;
				abc.DeselectAllColumns();
			}
			else
			{
				throw new UnsupportedMethodException("DeselectAllColumns()", "SAPGuiVersion : " + SAPUtils.SAPGuiVersion().ToString()); 
			}
		}
	}
}
