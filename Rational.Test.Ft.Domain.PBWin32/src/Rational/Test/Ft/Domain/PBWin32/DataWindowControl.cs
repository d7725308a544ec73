/*
 * Wraps a single PowerBuilder DataWindow window handle and answers geometry and hit-test queries
 * about it. It does this through the native Describe, scroll and pointer exports plus Win32 and
 * GDI calls. The handle constructor stores the handle, then caches the unit setting, the window
 * rectangle, the client area and the header height, and builds a DataWindowData helper for row
 * lookups. Later calls read those cached values. Cell and column rectangles are built by reading
 * positions in DataWindow units, converting them to pixels, and offsetting them by the window's
 * screen position. GetObjectAtPointer combines the band and object under the pointer into a Cell
 * or Header subitem.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Text;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.PBWin32 {
	
	/// <summary>
	/// This class encapsulates DataWindow protocol specific functions
	/// </summary>
	
	public class DataWindowControl{
        /// <summary>
        /// Used as the buffer capacity, and the length passed to native code, when asking which
        /// band is under the pointer.
        /// </summary>
        private const int CLASSNAMEMAX = 256;
        
        //DW Interface with PB Dynamic Libraries
        #region DLLImports

        [ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall) ]
		public static extern uint PBN_DataWindowDescribe(IntPtr hWnd,StringBuilder strin, StringBuilder	strout, uint ulMaxLength);

		[ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall) ]
		public static extern bool PBN_Initialize();

		[ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall) ]
		public static extern uint PBN_IsDatawindowAtPoint(int x, int y);

		[ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall) ]
		public static extern uint PBN_DataWindowGetObjectAtPointer(IntPtr hWnd,StringBuilder str,uint iMaxLength);

		[ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall)]
		public static extern uint PBN_DataWindowGetBandAtPointer(IntPtr hWnd,StringBuilder str,uint iMaxLength);

		[ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall) ]
		public static extern IntPtr FNX_DataWindowGetChild(IntPtr hWnd,StringBuilder str);

		[ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall) ]
		public static extern uint PBN_DataWindowGetCurrentColumn(IntPtr hWnd);

		[ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall) ]
		public static extern uint PBN_TestAPI();

		[ DllImport("rtxivsys.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall) ]
		public static extern ulong PBN_ScrollAction(IntPtr hWnd, int ScrollAction, int nScrollVal);

		[ DllImport("rtxpb.dll", CharSet=CharSet.Ansi, ExactSpelling=false, CallingConvention = CallingConvention.StdCall)]
		public static extern uint InitializeWrapper(IntPtr hWnd);
		#endregion
		
		[DllImport("Gdi32")]
		static extern IntPtr CreateDC(
			string driver /* = NULL */,          //driver name
			string device /* = NULL */,          //device name
			string output /* = NULL */,          // No connection
			IntPtr initData /* = NULL */        // ignore
			);
		
		[DllImport("Gdi32")]
		static extern void DeleteDC(IntPtr dc);
		
		[DllImport("Gdi32")]
		static extern int GetDeviceCaps(IntPtr hdc, int index);
		
		#region Window Message : DLL External Definitions
		
		[DllImport("user32")]
		public static extern int ScreenToClient (IntPtr hwnd, ref Point lpPoint);
		
		[DllImport("user32")]
		public static extern int GetWindowRect (IntPtr hwnd, ref Rectangle lpRect);
		
		[DllImport("user32")]
		public static extern int GetClientRect (IntPtr hwnd, ref Rectangle lpRect);
		
		[DllImport("user32")]
		public static extern int ClientToScreen(IntPtr hwnd, ref Point lpPoint);
		
		[DllImport("user32")]
		public static extern int GetClassName(IntPtr hwnd,StringBuilder strOut, int nMaxCount);
		
		[DllImport("user32")]
		public static extern IntPtr GetWindow(IntPtr hwnd, uint nCmd);
		
		#endregion

		//properties
		IntPtr HWND = IntPtr.Zero;
		/// <summary>
		/// Read from "DataWindow.Units" during initialisation. Every pixel conversion in this class
		/// branches on this value.
		/// </summary>
		Units PBUnitsforThisDW = Units.PBUnits;
		DataWindowStyle Style= DataWindowStyle.None;
		/// <summary>
		/// Screen rectangle of the whole window, cached once at initialisation. Column, header and
		/// band rectangles are offset from its top-left corner, so they go stale if the window
		/// moves.
		/// </summary>
		Rectangle dwRectangle = new Rectangle();
		Rectangle dwClientArea = new Rectangle();
		int dwHeaderHeight = 0;

		private static FtDebug debug = new FtDebug("DataWindowControl");

		/// <summary>
		/// Stays null unless the constructor receives a non-zero handle. Row-name lookups
		/// dereference it.
		/// </summary>
		private DataWindowData dwd = null;

		/// <summary>
		/// Leaves HWND at zero and dwd at null, so native queries run against a null handle until a
		/// handle is supplied.
		/// </summary>
		public DataWindowControl(){
		}
		
		public DataWindowControl(IntPtr hWnd)
		{
			InitDataWindowControlProxy(hWnd);
		}
		
		/// <summary>
		/// The order matters. HWND must be set before any Describe call, and dwRectangle must be
		/// filled before GetDataWindowClientArea, which copies its top-left corner. A zero handle
		/// skips everything and leaves the defaults.
		/// </summary>
		private bool InitDataWindowControlProxy(IntPtr hWnd)
		{
			bool retValue=false;
			if(hWnd!= IntPtr.Zero)
			{
				HWND = hWnd;
				FindDWUnits();
				dwRectangle= GetDataWindowRect();
				dwClientArea = GetDataWindowClientArea();
				dwHeaderHeight = GetMeasureInPixel("DataWindow.Header.Height",PBUnitAxis.Y);
				dwClientArea.X = dwRectangle.Left;
				dwClientArea.Y = dwRectangle.Top;
				
				dwd = new DataWindowData( hWnd );
			}
			else
			{
			}
			return retValue;
		}

		// properties
		public int dwUnits
		{
			get
			{
				return (int)PBUnitsforThisDW;
			}
		}

		public DataWindowStyle dwStyle
		{
			get
			{
				return Style;
			}
		}
		
		public Rectangle dwRect
		{
			get
			{
				return dwRectangle;
			}
		}
		
		/// <summary>
		/// Convert.ToInt32 throws on a non-numeric reply. Because this runs from the constructor,
		/// such a reply makes construction fail.
		/// </summary>
		private void FindDWUnits() 
		{
			string val = Describe("DataWindow.Units");
			PBUnitsforThisDW = (Units)Convert.ToInt32(val);
			if (FtDebug.DEBUG) debug.Verbose("PBUnitsForThisDW:{0}",PBUnitsforThisDW );
		}

		//query DC and convert 'pb value' to 'real value'
		private int UnitsToPixels(int nPBUnitsValue, PBUnitAxis axis)
		{
			// Grids measured in pixels return the value unchanged; every other unit setting is
			// scaled.
			if (PBUnitsforThisDW == Units.Pixels)
			{
				if (FtDebug.DEBUG) debug.Debug("Not converting {0} UnitsToPixel",nPBUnitsValue);
				return nPBUnitsValue;
			}
			int xPixelsPerInch = 0;
			IntPtr hdc = IntPtr.Zero;
			hdc = CreateDC("DISPLAY",null,null,IntPtr.Zero);
			
			if (axis == PBUnitAxis.X)
				xPixelsPerInch = GetDeviceCaps(hdc, (int)Sys.Graphical.GDILayer.DeviceInfoType.LOGPIXELSX);
			else if(axis == PBUnitAxis.Y)
			{
				xPixelsPerInch = GetDeviceCaps(hdc, (int)Sys.Graphical.GDILayer.DeviceInfoType.LOGPIXELSY);
			}

			if (hdc!=IntPtr.Zero)
				DeleteDC(hdc);

			int nReturnPixel = 0;
		    switch(PBUnitsforThisDW)
			{
				case Units.PBUnits : 
					if (axis == PBUnitAxis.X)
						nReturnPixel = (int)(0.0022779 * (nPBUnitsValue * xPixelsPerInch));
					else if (axis == PBUnitAxis.Y)
						nReturnPixel = (int)(0.0026042 * (nPBUnitsValue * xPixelsPerInch));
					break;
				
				case Units.Pixels : 
					//no converson of nPBUnitsValue
					break;

				case Units.MilliInch:
					nReturnPixel = (int)((nPBUnitsValue * xPixelsPerInch) / 1000.0);
					break;
				case Units.MIlliCentimeter:
					nReturnPixel = (int)((nPBUnitsValue * xPixelsPerInch) / 2540.0);
					break;
			}
			return nReturnPixel;
		}

		
		private void trace(string msg)
		{

			debug.Debug("DataWindowControl:: "+msg);
		}

		#region DataWindow functions

		/// <summary>
		/// Turns the left/top/right/bottom form into x/y/width/height. For example, (10, 20, 110,
		/// 70) becomes a 100 by 50 rectangle at (10, 20).
		/// </summary>
		private Rectangle ConvertFTRectToSystemRect(Rational.Test.Ft.Sys.Graphical.Rect ftrect)
		{
			return new Rectangle(ftrect.left, ftrect.top, ftrect.right-ftrect.left,ftrect.bottom-ftrect.top);
		}

		
		private void DrawRect(Rectangle rect)
		{
		}
		
		private void DrawRect(Rectangle rect, Color color)
		{
		}

		/// <summary>
		/// Caps the native reply at 1024 characters and logs the query and its answer. The native
		/// return code is discarded.
		/// </summary>
		private string DwDescribe(string szDescribe)
		{
			string returnValue;

			uint ulMaxLength=1024;
			StringBuilder describeIn =new StringBuilder(512);
			StringBuilder describeOut =new StringBuilder(1024);
			uint val=0;

			describeIn.Append(szDescribe);
			val=PBN_DataWindowDescribe(HWND,describeIn,describeOut,ulMaxLength);
			returnValue = describeOut.ToString();
			trace("DWPROP : \""+szDescribe+"\" = "+returnValue);
			return returnValue;
		}
		
		private void Sleep(int nMIlliSeconds)
		{
			System.Threading.Thread.Sleep(nMIlliSeconds);
		}

		/// <summary>
		/// Sends a Describe expression to the native layer and returns the raw reply text, allowing
		/// up to 5000 characters. The return code is ignored, so callers only see the reply string.
		/// </summary>
		public string Describe(string szDescribe)
		{
			string returnValue;
			uint returnCode=0;
			StringBuilder describeIn =new StringBuilder(1000);
			StringBuilder describeOut =new StringBuilder(5000);
			describeIn.Append(szDescribe);
			returnCode = PBN_DataWindowDescribe(HWND,describeIn,describeOut,5000);
			returnValue = describeOut.ToString();
			return returnValue;
		}

		/// <summary>
		/// Throws FormatException or OverflowException if the reply is not a plain integer.
		/// ScrollIntoViewVertical relies on this, so a non-numeric reply aborts the scroll.
		/// </summary>
		public int DescribeToInt(string szDescribe)
		{
			return Convert.ToInt32(Describe(szDescribe));
		}

		/// <summary>
		/// Returns the first run of digits that parses as an int, and 0 if there is none. Splitting
		/// "ab12" gives "", "", "12"; the empty tokens fail to parse and are skipped, giving 12.
		/// Any sign is lost: "-5" gives 5. A run too large for Int32 overflows and the next run is
		/// tried.
		/// </summary>
		private static int getIntValue(string describe)
		{
			int intValue = 0;
			if (FtDebug.DEBUG) debug.Debug(string.Format("getIntValue Input = {0}",describe));
			string[] tokenized = Regex.Split(describe, @"[^\d]");
			if(tokenized != null && tokenized.Length > 0)
			{
				foreach (string token in tokenized)
				{
					try
					{
						if (FtDebug.DEBUG) debug.Debug(string.Format("Token to Parse = {0}",token));
						intValue = Int32.Parse(token);
					}
					catch (Exception)
					{
						continue;
					}
					break;
				}
			}
			if (FtDebug.DEBUG) debug.Debug(string.Format("getIntValue Output = {0}",intValue));
			return intValue;
		}

		public virtual Subitem GetSubitemAtPoint(Point pt)
		{
			Subitem item = null;
			return item;
		}

		/// <summary>
		/// Tries a strict integer parse of the Describe reply first. If Describe or the parse
		/// throws, it falls back to getIntValue, so a reply with extra characters still yields its
		/// first digits. An empty or digit-free reply is converted as 0.
		/// </summary>
		public int GetMeasureInPixel(string szDwDescribeInput, PBUnitAxis axis)
		{
			string val = string.Empty;
			try
			{
				val = Describe(szDwDescribeInput);
				//if the above function call is successfull use this return statment
			return PBUtils.UnitsToPixels(Convert.ToInt32(val),axis,(int)PBUnitsforThisDW);
			}
			catch (System.Exception)
			{
				if (FtDebug.DEBUG) debug.Debug(string.Format("GetMeasureInPixel: szDwDescribeInput{0},val={1}",szDwDescribeInput,val));
				int parsedVal =getIntValue(val);
				return PBUtils.UnitsToPixels(parsedVal,axis,(int)PBUnitsforThisDW);				
			}
		}

		/// <summary>
		/// Screen coordinates of the whole window, including any non-client area.
		/// </summary>
		public Rectangle GetDataWindowRect()
		{
			Rational.Test.Ft.Sys.Graphical.Rect rect = new Rational.Test.Ft.Sys.Graphical.Rect();
			Rational.Test.Ft.Sys.Graphical.Win32Layer.GetWindowRect(HWND, ref rect);
			return ConvertFTRectToSystemRect(rect);
		}

		/// <summary>
		/// The client rect has its origin at 0,0, so its right and bottom hold the width and
		/// height. Moving it to the cached window corner gives a rectangle with the client size at
		/// the window's screen position. For example, window corner (200, 100) and client size
		/// 300x150 give (200, 100, 300, 150).
		/// </summary>
		public Rectangle GetDataWindowClientArea()
		{
			Rectangle retRect = new Rectangle();
			Rational.Test.Ft.Sys.Graphical.Rect ftrect = new Rational.Test.Ft.Sys.Graphical.Rect();
			Rational.Test.Ft.Sys.Graphical.Win32Layer.GetClientRect(HWND, ref ftrect);
			ftrect.left=dwRectangle.X;
			ftrect.top=dwRectangle.Y;
			ftrect.right=ftrect.left+ftrect.right;
			ftrect.bottom=ftrect.top+ftrect.bottom;
			retRect = ConvertFTRectToSystemRect(ftrect);
			return retRect;
		}
		
		/// <summary>
		/// The Y, X and width come from the cached window rectangle. Only the height is read from
		/// the band, so every band starts at the window's top edge.
		/// </summary>
		public Rectangle GetBandRect(BandType band)
		{
			string describe=null;
			Rectangle retval = new Rectangle();
			switch(band) {
				case BandType.Detail    : describe ="DataWindow.Detail"; break;
				case BandType.Header    : describe ="DataWindow.Header"; break;
			}

			retval.X = dwRectangle.Left;
			retval.Y = dwRectangle.Top ;
			retval.Width = dwRectangle.Width;
			retval.Height =GetMeasureInPixel(describe+".Height",PBUnitAxis.Y);

			Describe("DataWindow.X");

			return retval;
		}
		
		/// <summary>
		/// Centre of the cell rectangle using integer division. For example, a rectangle at (100,
		/// 181) sized 80x20 gives the point (140, 191). When GetCellRect fails it returns an empty
		/// rectangle, so the point is (0, 0).
		/// </summary>
		public Point GetPointToClickAtCell(int nRow,string szColName)
		{
			Rectangle rect= new Rectangle();
			Point point = new Point();
			rect = GetCellRect(nRow,szColName);
			
			point.X= rect.Left + (rect.Right-rect.Left)/2;
			point.Y= rect.Top + (rect.Bottom-rect.Top)/2;
			return point;
		}
	
		/// <summary>
		/// Returns FirstRowOnPage after scrolling. The page-down branch runs only when the target
		/// row is past LastRowOnPage. In that case the target is also past the first row read here,
		/// so the page-up loop is skipped.
		/// </summary>
		public int ScrollIntoViewVertical(int nRow)
		{
			int firstRow = 0;
			int lastRow = 0;
			int maximumVerticalScrollPosition = 0;
			firstRow= DescribeToInt("DataWindow.FirstRowOnPage");
			lastRow= DescribeToInt("DataWindow.LastRowOnPage");
			maximumVerticalScrollPosition= DescribeToInt("DataWindow.VerticalScrollMaximum");
			
			if (nRow>lastRow)
			{
				// Paging down stops once the target row is visible, LastRowOnPage exceeds
				// VerticalScrollMaximum, or LastRowOnPage no longer changes. That maximum is read
				// once, before any scrolling.
				do{
					int previousLastRow = lastRow;
					DataWindowScrollVertical(ScrollAction.SCROLLACTION_PAGEDOWN);
					lastRow = DescribeToInt("DataWindow.LastRowOnPage");	
					if (lastRow == previousLastRow)
						break;
				} while ((nRow>lastRow) && (lastRow <= maximumVerticalScrollPosition));
			}
			
			if(nRow<firstRow)
			{
				// The loop ends once the first visible row is at or before the target row, or
				// FirstRowOnPage drops below 1.
				do{
					DataWindowScrollVertical(ScrollAction.SCROLLACTION_PAGEUP);
					firstRow = DescribeToInt("DataWindow.FirstRowOnPage");	
				} while ((nRow<firstRow)&&(firstRow >= 1));
			}
			
			return DescribeToInt("DataWindow.FirstRowOnPage");
		}

		/// <summary>
		/// The datawindow will be scrolled up or down one page
		/// </summary>
		public int DataWindowScrollVertical(ScrollAction scroll)
		{
			// Other ScrollAction values send nothing, and the result is 0 in every case.
			switch(scroll)
			{
				// Page-down passes 1405 to the native scroll call and page-up passes 1404, each
				// with a count of 1.
				case ScrollAction.SCROLLACTION_PAGEDOWN:
					PBN_ScrollAction(HWND,1405,1);
					break;
				case ScrollAction.SCROLLACTION_PAGEUP:
					PBN_ScrollAction(HWND,1404,1);
					break;
			}
			return 0;
		}

		/// <summary>
		/// Returns the column's own design position offset from the window's top-left corner. The
		/// horizontal scroll position and the row number are not applied; nRow appears only in the
		/// error log. On failure the fields already filled are kept and the rest stay 0.
		/// </summary>
		public Rectangle GetColumnRect(int nRow,string szColName)
		{
			Rectangle retval = new Rectangle();
			try
			{
				retval.X =GetMeasureInPixel(szColName+".X",PBUnitAxis.X);
				retval.Y =GetMeasureInPixel(szColName+".Y",PBUnitAxis.Y);
				retval.Width =GetMeasureInPixel(szColName+".Width",PBUnitAxis.X);
				retval.Height =GetMeasureInPixel(szColName+".Height",PBUnitAxis.Y);
				
				retval.X=dwRectangle.Left+retval.X;
				retval.Y=dwRectangle.Top+retval.Y;

			}
			catch(Exception e)
			{
				debug.Error("GetColumnRect : row = "+nRow+", colName = "+szColName);
				debug.Error(e.Message);
				if (FtDebug.DEBUG) debug.Error(e.StackTrace);
			}

			return retval;
		}


		public int GetDataWindowRowIndex(string colName, string rowName) 
		{
			return dwd.getDataWindowRowIndex(colName, rowName );
			
		}

		/// <summary>
		/// Evaluates RowCount() against row 1 and throws if the reply is not numeric.
		/// </summary>
		public int GetDataWindowRowCount()
		{
			int rowCount = Convert.ToInt32(PBUtils.Describe( HWND,"evaluate('RowCount()',1)"));
			return rowCount;
		}

		/// <summary>
		/// A Describe reply of "!" marks the name as invalid. Any other reply, including an empty
		/// one, is taken as a valid column.
		/// </summary>
		public bool IsValidColumn( string colName )
		{
			bool isValidColumn = true;
			string name = PBUtils.Describe(HWND, colName + ".Name"  );
			if (name.Equals("!"))
			{
				if (FtDebug.DEBUG) debug.debug("Found an invalid Column colName " + colName );
				isValidColumn = false;
			}

			return isValidColumn;
		}

		/// <summary>
		/// Raw values are read in DataWindow units, and the horizontal scroll offset is removed
		/// before conversion. Only then is each value turned into pixels.
		/// </summary>
		public Rectangle GetCellRect(int nRow, string szColName)
		{

			if (FtDebug.DEBUG) debug.debug("GetCellRect row:{0}, colName: {1}", nRow, szColName );
			Rectangle retval = new Rectangle();
			try
			{
				int colX = Convert.ToInt32(PBUtils.Describe(HWND,szColName+".X"));
				int colY = Convert.ToInt32(PBUtils.Describe(HWND,szColName+".Y"));
				string bands = PBUtils.Describe(HWND,"DataWindow.Bands");
				int headerHeight =getHeaderHeight(HWND,bands);

				int colWidth = Convert.ToInt32(PBUtils.Describe(HWND,szColName+".width"));
				int colHeight = Convert.ToInt32(PBUtils.Describe(HWND,szColName+".height"));
				int detailHeight = Convert.ToInt32(PBUtils.Describe(HWND,"DataWindow.detail.height"));
				int firstRow = Convert.ToInt32(PBUtils.Describe(HWND,"DataWindow.firstrowonpage"));
				int lastRow =  Convert.ToInt32(PBUtils.Describe(HWND,"DataWindow.lastrowonpage"));
				
				int scrollPos =  Convert.ToInt32(PBUtils.Describe(HWND,"DataWindow.HorizontalScrollPosition"));
				if (FtDebug.DEBUG) debug.debug("ColX: {0}, hScroll {1}", colX, scrollPos);
				colX = colX - scrollPos;
				int rowHeight = Convert.ToInt32(PBUtils.Describe(HWND,"evaluate('RowHeight()',1)"));

				if (FtDebug.DEBUG) debug.Verbose("BeforeConv: colX:{0},colY:{1},colWidth:{2},colHeight{3},headerHeight{4},detailHeight:{5},rowHeight{6}",colX,colY,colWidth,colHeight,headerHeight,detailHeight,rowHeight);
				colX = UnitsToPixels(colX,PBUnitAxis.X);
				colY = UnitsToPixels(colY,PBUnitAxis.Y);
				colWidth = UnitsToPixels(colWidth,PBUnitAxis.X);
				colHeight = UnitsToPixels(colHeight,PBUnitAxis.Y);
				headerHeight = UnitsToPixels(headerHeight,PBUnitAxis.Y);
				detailHeight = UnitsToPixels(detailHeight,PBUnitAxis.Y);
				rowHeight = UnitsToPixels(rowHeight,PBUnitAxis.Y);
				if (FtDebug.DEBUG) debug.Verbose("After Conv: colX:{0},colY:{1},colWidth:{2},colHeight{3},headerHeight{4},detailHeight:{5},rowHeight{6}",colX,colY,colWidth,colHeight,headerHeight,detailHeight,rowHeight);
				// The column's own Y is replaced here, so the top is always one pixel below the
				// combined header bands.
				colY = headerHeight+1;
				if (lastRow != firstRow)
				{
					colHeight= (lastRow-firstRow + 1)*rowHeight;
				}
				
				// Up to here the point is relative to the client area. ClientToScreen moves it
				// into screen coordinates.
				Point clientPoint = new Point(colX,colY);
				ClientToScreen(HWND,ref clientPoint);
				Size rectSize = new Size(colWidth, colHeight);
				retval = new Rectangle(clientPoint,rectSize);
				// Each row below the first visible row moves the top down by one row height. For
				// example, with the client top at screen y 100, a 40-pixel header, firstRow 5,
				// nRow 7 and rowHeight 20, Y is 100 + 41 + 40 = 181. The height is then set to the
				// detail band height.
				retval.Y  = retval.Top + (nRow-firstRow) * rowHeight;
				retval.Height = detailHeight;
				if (FtDebug.DEBUG)
				{
					debug.debug("firstRow = {0} lastRow = {1} rowNumber = {2} detailHeight ={3}  rowHeight = {4}",firstRow, lastRow, nRow, detailHeight,rowHeight);
					debug.debug("rect X = {0} rect Y = {1} rect Height = {2} rect Width ={3} ",retval.X, retval.Y, retval.Height, retval.Width );
				}
			}

			catch(Exception e)
			{
				debug.Error("GetCellRect : row = "+nRow+", colName = "+szColName);
				debug.Error(e.Message);
				if (FtDebug.DEBUG) debug.Error(e.StackTrace);
			}
			               
			return retval;                   
		}

		/// <summary>
		/// The result is in raw DataWindow units, so callers must convert it. Every tab-separated
		/// band name starting with "header" adds its height. A blank band list gives 0. The HWND
		/// parameter hides the field of the same name.
		/// </summary>
		public int getHeaderHeight(IntPtr HWND,string bands)
		{
			int height =0;
			int headerHeight=0;
			if(!bands.Trim().Equals(""))
			{
				string[] bandNames = bands.Split('\t');
				for(int i=0;i<bandNames.Length;i++)
				{
					if(bandNames[i].StartsWith("header"))
					{
						headerHeight+= Convert.ToInt32(
							PBUtils.Describe(HWND,"DataWindow." +bandNames[i]+ ".height")
							);
					}
				}
			}
			return headerHeight;
		}
		

		/// <summary>
		/// The row is resolved through the DataWindowData helper by matching rowName in the given
		/// column, and that index is passed to the numeric overload. If the lookup throws, -1 is
		/// logged as the row and an empty rectangle is returned.
		/// </summary>
		public Rectangle GetCellRect(string rowName, string szColName)
		{
			if (FtDebug.DEBUG) debug.Debug("GetCellRect called for rowName:{0}, colName:{1}",rowName,szColName );
			Rectangle retval = new Rectangle();
			int rowNumber = -1;
			try
			{
				rowNumber = dwd.getDataWindowRowIndex(szColName, rowName);
				retval = GetCellRect(rowNumber, szColName);
			}
			catch(Exception e)
			{
				debug.Error("GetCellRect : row = "+rowNumber+", colName = "+szColName);
				debug.Error(e.Message);
				if (FtDebug.DEBUG) debug.Error(e.StackTrace);
			}
			return retval;                   
		}

		/// <summary>
		/// Built the same way as GetColumnRect: the object's own X/Y/width/height in pixels, offset
		/// from the window's top-left corner, with no scroll adjustment.
		/// </summary>
		public Rectangle GetHeaderRect(string  headerName)
		{
			Rectangle retval = new Rectangle();
			try
			{
				retval.X =GetMeasureInPixel(headerName+".X",PBUnitAxis.X);
				retval.Y =GetMeasureInPixel(headerName+".Y",PBUnitAxis.Y);
				retval.Width =GetMeasureInPixel(headerName+".Width",PBUnitAxis.X);
				retval.Height =GetMeasureInPixel(headerName+".Height",PBUnitAxis.Y);
				
				retval.X=dwRectangle.Left+retval.X;
				retval.Y=dwRectangle.Top+retval.Y;

			}
			catch(Exception e)
			{

				debug.Error("GetCellRect : headerName = "+headerName);
				debug.Error(e.Message);
				if (FtDebug.DEBUG) debug.Error(e.StackTrace);
			}

			return retval;
		}
		
		/// <summary>
		/// Only the first tab-separated field of the native reply is examined. Names that do not
		/// match exactly are split on '.' and checked for a "trailer" or "tree" prefix. An empty
		/// reply, or any other name, gives BandType.None.
		/// </summary>
		public BandType GetBandAtPointer()
		{
			BandType band= BandType.None;

			StringBuilder bandClicked= new StringBuilder(CLASSNAMEMAX);
			PBN_DataWindowGetBandAtPointer(HWND,bandClicked,CLASSNAMEMAX).ToString();

			string bClicked = bandClicked.ToString();
			if(!bClicked.Trim().Equals(""))
			{
				string[] values = bClicked.Split('\t');
				if(values[0].Equals("detail"))
					band=BandType.Detail;
				else if(values[0].Equals("background"))
					band=BandType.Background;
				else if(values[0].Equals("header"))
					band=BandType.Header;
				else if(values[0].Equals("footer"))
					band=BandType.Footer;
				else if(values[0].Equals("summary"))
					band=BandType.Summary;
				else if(values[0].Equals("foreground"))
					band=BandType.Foreground;
				else
				{
					string[] names = values[0].Split(new char[]{'.'});
					if ( names[0].Equals("trailer"))
						band=BandType.Trailer;
					else if(names[0].Equals("tree"))
						band = BandType.TreeLevel;
				}
				
			}
			return band;
		}
		
		private bool IsClickedInBlankBandArea(string szObjectAtPointer)
		{
			return szObjectAtPointer.Equals("");
		}

		/// <summary>
		/// The band is queried before the object, and both replies describe the current pointer
		/// position. The point argument is not consulted. In the object reply, field 0 is the
		/// column name and field 1 is the row number.
		/// </summary>
		public Subitem GetObjectAtPointer(Point point)
		{
			BandType band = GetBandAtPointer();
			Subitem retSubitem = null;
			uint returnCode = 0;
			int size = 5000;
			StringBuilder strbldrAtPointer = new StringBuilder(size);

			returnCode=PBN_DataWindowGetObjectAtPointer(HWND,strbldrAtPointer,(uint)size);
			string[] values = strbldrAtPointer.ToString().Split('\t');
			switch(band)
			{
				case BandType.Detail:

					if(!IsClickedInBlankBandArea(strbldrAtPointer.ToString()))
					{
						// If the cell's text is empty, the row is identified by number. Otherwise
						// the cell text is used as the row name.
						string[] rowData = dwd.getDataWindowRow(Convert.ToInt32(values[1]));

						string rowname = dwd.GetCellData( values[0], Convert.ToInt32(values[1]));
						if( rowname == null || rowname.Equals(""))
						{
							retSubitem = new Cell(new Row(Convert.ToInt32(values[1])), new Column(new Name(values[0])));
						}
						else
						{
							retSubitem = new Cell(new Row(new Name(rowname)), new Column(new Name(values[0])));
						}
					}
					break;
				
				case BandType.Header:
					if(!IsClickedInBlankBandArea(strbldrAtPointer.ToString()))
						retSubitem = new Header(new Name(values[0]));
					break;

				// A background hit constructs a scroll-bar wrapper but returns null, the same as a
				// blank detail or header area.
				case BandType.Background:
					NCScrollBar scrollbr = new NCScrollBar(HWND,true);
					break;
				default:
					trace("Bandtype Unknown");
					break;
			}

			return retSubitem;
		}
		
		#endregion

	} // Rational.Test.Ft.Domain.PBWin32.DataWindowControl
}
