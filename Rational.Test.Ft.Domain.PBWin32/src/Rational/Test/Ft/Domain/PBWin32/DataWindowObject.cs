/*
 * Describes the DataWindow object under the mouse pointer for a given window handle, and caches
 * what PowerBuilder reports about it. RefreshAll drives the flow. It asks PBUtils for the object
 * name and current row at the pointer. It then uses that name to Describe the object's type and,
 * for columns, its edit style, maps the lowercase strings onto the ControlType and ColumnEditStyle
 * enums, and finally reads the class name. The type, style, row and class-name properties hold
 * only defaults until RefreshAll runs, and the name is fetched once and reused until Name is reset
 * to null.
 */
using System;

using System.Windows.Forms;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.PBWin32
{
    /// ***********************************************************************************************************
    /// 	Title            DataWindowObject class
    /// 	Package          Rational.Test.Ft.Domain.PBWin32
    /// 	Description      An object of this class provides information about DataWindow object as
    ///                  identified by the OBJECTATPOINTER.
    ///
    /// ***********************************************************************************************************
    public class DataWindowObject
    {
        /// <summary>
        /// Kinds of DataWindow controls. NONE is the fallback when a type string matches none of
        /// the mapped names. Numbering starts at 1, so the zero default of an unrefreshed field
        /// matches no member.
        /// </summary>
        public enum ControlType {
            DATAWINDOW = 1,          
            BITMAP     = 2,          
            BUTTON     = 3,          
            COLUMN     = 4,          
            COMPUTE    = 5,          
            GRAPH      = 6,          
            GROUPBOX   = 7,          
            LINE       = 8,          
            OLE        = 9,          
            ELLIPSE    = 10,         
            RECTANGLE  = 11,         
            REPORT     = 12,         
            ROUNDRECTANGLE= 13,      
            TABLEBLOB  = 14,         
            TEXT       = 15,
            NONE       = 16
        };

        /// <summary>
        /// Column edit styles. NONE marks non-column controls and unrecognised style strings, and
        /// here too a zero default matches no member.
        /// </summary>
        public enum ColumnEditStyle {
            EDIT   = 1,
            DROPDOWNDATAWINDOW = 2,
            DROPDOWNLISTBOX = 3,
            CHECKBOX = 4,
            RADIOBUTTONS = 5,
            EDITMASK = 6,
            INKEDIT = 7,
            NONE = 8
        };

        /// <summary>
        /// Shared by all instances. Every call is guarded by FtDebug.DEBUG, so message strings are
        /// only built when debugging is on.
        /// </summary>
        private static FtDebug debug = new FtDebug("DWObject");

        /// <summary>
        /// Handle every PBUtils query below is made against; RefreshAll or the Handle setter can
        /// replace it.
        /// </summary>
        private nint hWnd;
        private string name;
        private string objectType;			//Control or "Column" or others like "Text", available in PB Describe
        										//For debug only
        private string editStyleName;		//Edit Style of Column 	... for debug
        private string text;                //This controls' Text Value
        private String objectName;          //Logical name of the DataWindowObject
        private String className;           //PB Class Name
        private string columnData;          //Data Value of the column (if the control is a column)
        private string role;                //Cached for optimization
        private int classIndex;             //Cached for optimization
        /// <summary>
        /// Row reported alongside the name at the pointer. Only ExtractObjectAtPointAndCurrentRow
        /// writes it, so it stays 0 until an extraction succeeds.
        /// </summary>
        private int currentRow;

        //The above are the attributes available through PBN APIs



        private ControlType type;
        /// <summary>
        /// Set by SetEditStyleForColumnControl, and NONE unless type is COLUMN.
        /// </summary>
        private ColumnEditStyle style;

        /// <summary>
        /// Stores only the handle; name, type, style, row and class name stay unset until
        /// RefreshAll runs.
        /// </summary>
        public DataWindowObject(nint hWnd)
        {
            this.hWnd = hWnd;
        }



        /// <summary>
        /// Reads name and row once, since a non-null name returns early and the pointer is not
        /// re-queried on later refreshes, even after a handle change. The reply has the form name,
        /// tab, row: for example "emp_id" followed by a tab and "5" gives name "emp_id" and
        /// currentRow 5. An empty or null reply leaves name null and currentRow unchanged.
        /// </summary>
        private void ExtractObjectAtPointAndCurrentRow()
        {
            if (name != null)
            {
                return;
            }
            string str = PBUtils.PBNDataWindowGetObjectAtPointer(hWnd);
            if (str == null || str.Equals(""))
            {
                if ( FtDebug.DEBUG )
                    debug.Debug("Error in fetching ObjectAtPoint");
                name = null;
                return;
            }
            // Exactly two tab-separated fields are accepted. A missing row or an extra tab falls
            // to the else branch and clears name.
            string[] tokens = str.Split('\t');
            if (tokens.Length == 2)
            {
                name = tokens[0];
                // Convert.ToInt32 throws FormatException if the second field is not an integer,
                // and name has already been assigned by then.
                currentRow = Convert.ToInt32(tokens[1]);
            }
            else
            {
                if ( FtDebug.DEBUG )
                    debug.Debug("Unexpected number of tokens : " + tokens.Length );
                name = null;
            }
        }

        /// <summary>
        /// Changes no state and matches exact lowercase names only, so "Column" or an unlisted name
        /// such as "report" yields NONE. A null typeName throws.
        /// </summary>
        public ControlType GetControlType(string typeName)
        {
               if (typeName.Equals("column")) 
                  return ControlType.COLUMN;
               else  if (typeName.Equals("text"))
                  return ControlType.TEXT;
               else  if (typeName.Equals("button"))
                  return ControlType.BUTTON; 
               else  if (typeName.Equals("rectangle"))
                  return ControlType.RECTANGLE;  
               else  if (typeName.Equals("bitmap"))
                  return ControlType.BITMAP;  
               else  if (typeName.Equals("ellipse"))
                  return ControlType.ELLIPSE;  
               else  if (typeName.Equals("rectangle"))
                  return ControlType.RECTANGLE;  
               else  if (typeName.Equals("graph"))
                  return ControlType.GRAPH;  
               else  if (typeName.Equals("groupbox"))
                  return ControlType.GROUPBOX;  
               else  if (typeName.Equals("line"))
                  return ControlType.LINE;  
               else  if (typeName.Equals("compute"))
                  return ControlType.COMPUTE; 
               else  if (typeName.Equals("ole"))
                  return ControlType.OLE;  
               else  if (typeName.Equals("roundrectangle"))
                  return ControlType.ROUNDRECTANGLE;  
                else
                   return ControlType.NONE;
        }

        private void SetControlType()
        {
            // Lowercases first so a Describe result such as "Column" still matches. objectType
            // must be non-null here because ToLower is called on it.
            string stype = objectType.ToLower();
            if (stype.Equals("column")) 
               type = ControlType.COLUMN;
            else  if (stype.Equals("text"))
               type = ControlType.TEXT;
            else  if (stype.Equals("button"))
               type = ControlType.BUTTON; 
            else  if (stype.Equals("rectangle"))
               type = ControlType.RECTANGLE;  
            else  if (stype.Equals("bitmap"))
               type = ControlType.BITMAP;  
            else  if (stype.Equals("ellipse"))
               type = ControlType.ELLIPSE;  
            else  if (stype.Equals("rectangle"))
               type = ControlType.RECTANGLE;  
            else  if (stype.Equals("graph"))
               type = ControlType.GRAPH;  
            else  if (stype.Equals("groupbox"))
               type = ControlType.GROUPBOX;  
            else  if (stype.Equals("line"))
               type = ControlType.LINE;  
            else  if (stype.Equals("compute"))
               type = ControlType.COMPUTE; 
            else  if (stype.Equals("ole"))
               type = ControlType.OLE;  
            else  if (stype.Equals("roundrectangle"))
               type = ControlType.ROUNDRECTANGLE;  
            else
               type = ControlType.NONE;

            if ( FtDebug.DEBUG )
                debug.Debug("ControlType = " + stype + " : " + type);
        }

        /// <summary>
        /// Lookup only: "dddw" maps to DROPDOWNDATAWINDOW and "ddlb" to DROPDOWNLISTBOX. Matching
        /// is case-sensitive, and a null styleName throws.
        /// </summary>
        public ColumnEditStyle GetColumnEditStyle(string styleName)
        {
              if (styleName.Equals("edit")) 
                  return ColumnEditStyle.EDIT;
              else  if (styleName.Equals("editmask"))
                  return ColumnEditStyle.EDITMASK;
              else  if (styleName.Equals("dddw"))
                  return ColumnEditStyle.DROPDOWNDATAWINDOW; 
              else  if (styleName.Equals("ddlb"))
                  return ColumnEditStyle.DROPDOWNLISTBOX;  
              else  if (styleName.Equals("checkbox"))
                 return ColumnEditStyle.CHECKBOX;  
              else  if (styleName.Equals("radiobuttons"))
                 return ColumnEditStyle.RADIOBUTTONS;  
              else  if (styleName.Equals("inkedit"))
                  return ColumnEditStyle.INKEDIT;  
              else
                  return ColumnEditStyle.NONE;
        }

        /// <summary>
        /// Must run after SetControlType, because it branches on type.
        /// </summary>
        private void SetEditStyleForColumnControl()
        {
              // Queried and lowercased for every control, so editStyleName is kept even for
              // non-columns. Needs name set, giving a path such as "emp_id.Edit.Style".
              editStyleName = PBUtils.Describe(hWnd, name + ".Edit.Style").ToLower();
              if ( FtDebug.DEBUG )
                 debug.Debug("SetEditStyleForColumnControl : Name= " + name + " editStyleName =  " + editStyleName);
            
              // Only COLUMN controls get a mapped style. For example, COLUMN with "ddlb" gives
              // DROPDOWNLISTBOX, while a TEXT control gets NONE whatever Describe returned.
              if (type != ControlType.NONE && type == ControlType.COLUMN)
              {
                  if (editStyleName.Equals("edit")) 
                      style = ColumnEditStyle.EDIT;
                   else  if (editStyleName.Equals("editmask"))
                      style = ColumnEditStyle.EDITMASK;
                  else  if (editStyleName.Equals("inkedit"))
                      style = ColumnEditStyle.INKEDIT;
                  else  if (editStyleName.Equals("dddw"))
                      style = ColumnEditStyle.DROPDOWNDATAWINDOW; 
                  else  if (editStyleName.Equals("ddlb"))
                      style = ColumnEditStyle.DROPDOWNLISTBOX;  
                  else  if (editStyleName.Equals("checkbox"))
                     style = ColumnEditStyle.CHECKBOX;  
                  else  if (editStyleName.Equals("radiobuttons"))
                     style = ColumnEditStyle.RADIOBUTTONS;  
                  else
                     style = ColumnEditStyle.NONE;

                  if ( FtDebug.DEBUG )
                     debug.Debug("It's a Column.. EditStyle = " + editStyleName + " : " + style);
              }
              else
              {
                  if ( FtDebug.DEBUG )
                      debug.Debug("Not A Column type = " + type);
                  style = ColumnEditStyle.NONE;
              }
        }

        /// <summary>
        /// Order matters. The name must be known before Describe is asked for its Type, and type
        /// must be set before the edit style is chosen. Assigning hWnd first points all the queries
        /// at the new handle.
        /// </summary>
        public void RefreshAll(nint hWnd)
        {
            if ( FtDebug.DEBUG )                debug.Debug("RefreshAll");
            this.hWnd = hWnd;
            ExtractObjectAtPointAndCurrentRow();

            // If no name was found, name is null and the Describe path becomes just ".Type".
            objectType = PBUtils.Describe(hWnd, name + ".Type");
            SetControlType();
            SetEditStyleForColumnControl();
            // Read from the handle alone, independent of the object at the pointer.
            className =  PBUtils.PBNGetObjectClassName(hWnd);
        }

        /// <summary>
        /// Logs the handle in hex, the raw type string, the name and the mapped edit style. It does
        /// nothing unless FtDebug.DEBUG is set.
        /// </summary>
        public void TraceAll()
        {
            if ( FtDebug.DEBUG )
                debug.Debug(String.Format("DWObjAtPoint = 0x{0:X}/{1}/{2}/{3}", ((IntPtr)hWnd).ToInt32(),
                    objectType, name, EditStyle, className));
        }

        /// <summary>
        /// This class never assigns ClassIndex or Role; callers store and read them through these
        /// properties.
        /// </summary>
        public int ClassIndex
        {
            get { return classIndex; }
            set { classIndex = value; }
        }

        public string Role
        {
            get { return role; }
            set { role = value; }
        }

        /// <summary>
        /// Setting Name to null lets the next RefreshAll query the pointer again. Any other value
        /// makes the refresh Describe that object instead.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// The setter overrides the mapped type, and IsColumnControl reads the new value, but style
        /// is not recalculated.
        /// </summary>
        public ControlType Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Raw Describe result before lowercasing; null before RefreshAll.
        /// </summary>
        public string ControlTypeName
        {
            get { return objectType; }
        }

        public string EditStyleName
        {
            get { return editStyleName; }
            set { editStyleName = value; }
        }

        /// <summary>
        /// Backs each IsEditStyle check below.
        /// </summary>
        public ColumnEditStyle EditStyle
        {
            get { return style; }
            set { style = value; }
        }

        /// <summary>
        /// Replacing the handle does not clear the cached name, type or style.
        /// </summary>
        public nint Handle
        {
            get { return hWnd; }
            set { hWnd = value; }
        }
 

        /// <summary>
        /// True only after a refresh mapped the type to COLUMN, or after Type was set to COLUMN.
        /// </summary>
        public bool IsColumnControl
        {
            get
            {
                if (type == ControlType.COLUMN)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Each of these checks tests a single ColumnEditStyle value. Non-columns hold NONE after a
        /// refresh, so every check returns false for them.
        /// </summary>
        public bool IsEditStyleEdit
        {
            get
            {
                if (style == ColumnEditStyle.EDIT)
                    return true;
                return false;
            }
        }
        public bool IsEditStyleDropDown
        {
            get
            {
                if (style == ColumnEditStyle.DROPDOWNDATAWINDOW)
                    return true;
                return false;
            }
        }
        public bool IsEditStyleListBox
        {
            get
            {
                if (style == ColumnEditStyle.DROPDOWNLISTBOX)
                    return true;
                return false;
            }
        }
        public bool IsEditStyleCheckBox
        {
            get
            {
                if (style == ColumnEditStyle.CHECKBOX)
                    return true;
                return false;
            }
        }
        public bool IsEditStyleRadioButton
        {
            get
            {
                if (style == ColumnEditStyle.RADIOBUTTONS)
                    return true;
                return false;
            }
        }


        /// <summary>
        /// Read-only. Because name stays cached, it keeps the row from the first successful
        /// extraction.
        /// </summary>
        public int CurrentRow
        {
            get { return currentRow; }
        }

        /// <summary>
        /// Never filled by this class; only this setter writes it.
        /// </summary>
        public string ColumnData
        {
            get { return columnData; }
            set { columnData = value; }
        }

    }
}
