/*
 * Wraps the native DataWindow and tab control entry points in rtxivsys.dll, and turns DataWindow
 * object positions into screen rectangles. Most wrappers first call InitializePBNative, which runs
 * PBN_Initialize once and records that in a static flag. Queries send a request string and read
 * the answer back from a fixed-size StringBuilder. The geometry methods split the
 * newline-separated answer, convert each value with UnitsToPixels using the display's logical DPI,
 * and then offset by the window's screen position. An exception inside their try blocks leaves an
 * empty rectangle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys.Graphical;
using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// ClientToScreen rewrites the passed point in place, from client to screen coordinates.
	/// </summary>
	internal class NativeMethods
	{
        [DllImport("kernel32.dll")]
        public static extern void OutputDebugString(string lpOutputString);
        
        [DllImport("user32.dll")]
        public static extern bool ClientToScreen(IntPtr hWnd,ref Point lpPoint);
		
	}
	
	public class PBUtils
	{				
		#region Declarations
	    private static IntPtr HWND=IntPtr.Zero;
	    /// <summary>
	    /// Serves as both the capacity of the tab item text buffer and the length passed with it.
	    /// </summary>
	    public const int MAX_TEXT=256;
		/// <summary>
		/// Static, so one flag is shared by every caller in the process.
		/// </summary>
		private static bool bPBProxyInitialized = false;
		private static FtDebug debug = new FtDebug("PBUtils");
		
		//DataWindowSaveAs
		[DllImport("rtxivsys.dll", EntryPoint="PBN_DataWindowSaveAs", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern uint PBN_DataWindowSaveAs(IntPtr hWnd,int iSaveAsType,StringBuilder strFileName, bool bIncludeHeadings);
		//DataWindowChildSaveAs
		[DllImport("rtxivsys.dll", EntryPoint="PBN_DataWindowChildSaveAs", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern uint PBN_ChildDataWindowSaveAs(IntPtr parentHwnd,StringBuilder childDataWindowName, int iSaveAsType,StringBuilder strFileName, bool bIncludeHeadings);
		//DataWindowGetChild
		[DllImport("rtxivsys.dll", EntryPoint="PBN_DataWindowGetChild", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern uint PBN_DataWindowGetChild(IntPtr hWnd,StringBuilder strFileName);
		//PBN_DataWindowDescribe
		[DllImport("rtxivsys.dll", EntryPoint="PBN_DataWindowDescribe", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern uint PBN_DataWindowDescribe(IntPtr hWnd,StringBuilder strin,StringBuilder strout,uint ulMaxLength);
		//PBN_Initialize(void);
		[DllImport("rtxivsys.dll", EntryPoint="PBN_Initialize", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern uint PBN_Initialize();
		/// <summary>
		/// Each native function fills a caller-supplied StringBuilder, whose capacity must be at
		/// least the length argument passed with it.
		/// </summary>
		[DllImport("rtxivsys.dll", EntryPoint="PBN_ObjectClassName", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern uint PBN_ObjectClassName(IntPtr hWnd,StringBuilder strNameBuffer,uint iNameBufferLength);
		[DllImport("rtxivsys.dll", EntryPoint="PBN_DataWindowGetObjectAtPointer", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern uint PBN_DataWindowGetObjectAtPointer(IntPtr hWnd,StringBuilder str,uint iMaxLength);
		[DllImport("rtxivsys.dll", EntryPoint="TabControlGetItemText", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern uint TabControl_GetItemText(IntPtr hWnd,int nItemIndex,StringBuilder strFileName,int iNameBufferLength);
		[DllImport("rtxivsys.dll", EntryPoint="TabControlGetCurSel", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern int TabControl_GetCurSel(IntPtr hWnd);
		[DllImport("rtxivsys.dll", EntryPoint="TabControlHitTest", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern int TabControl_HitTest(IntPtr hWnd,int x,int y);
		[DllImport("rtxivsys.dll", EntryPoint="TabControlGetItemCount", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern int TabControl_GetItemCount(IntPtr hWnd);
		[DllImport("rtxivsys.dll", EntryPoint="TabControlGetItemCenter", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern int TabControlGetItemCenter(IntPtr hWnd,int nIndex,ref int x,ref int y);
		[DllImport("rtxivsys.dll", EntryPoint="TreeViewGetItemState", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern int TreeViewGetItemState(IntPtr hWnd,IntPtr hItem);
		[DllImport("user32.dll", EntryPoint="SetCursorPos", CharSet=CharSet.Ansi, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		public static extern int SetCursorPos(int x,int y);
		[DllImport("user32",EntryPoint="ScreenToClient")]
		public static extern int ScreenToClient(IntPtr hwnd,ref Point lpPoint);
		
		// We need this for device capabilities
		[DllImport("Gdi32", EntryPoint="CreateDC")]
		private static extern IntPtr CreateDC(string driver, string device, string output, IntPtr initData);

		[DllImport("Gdi32", EntryPoint="GetDeviceCaps")]
		private static extern int GetDeviceCaps(IntPtr hdc, int index);

		[DllImport("Gdi32", EntryPoint="DeleteDC")]
		private static extern void DeleteDC(IntPtr dc);
		
		/// <summary>
		/// Only the two-argument UnitsToPixels reads this. Nothing in this class reassigns it, so
		/// that overload always converts from PB units.
		/// </summary>
		private static Units PBUnitsforThisDW = Units.PBUnits;
		#endregion
		
		#region Initialization
		public static bool IsPBProxyInitialized()
		{
			return bPBProxyInitialized;
		}
		/// <summary>
		/// PBN_Initialize runs only on the first call, and the flag is set whatever it returned.
		/// Later calls return 0 without touching the native side.
		/// </summary>
		public static uint InitializePBNative()
		{
			uint nResult=0;
			if (!IsPBProxyInitialized())
			{
				nResult=PBN_Initialize();
				bPBProxyInitialized = true;
			}
			return nResult; 
		}
		#endregion Initialization
		public static string PBNGetObjectClassName(IntPtr hWnd)
        {
            InitializePBNative();
            int iNameBufferLength=1024;
            StringBuilder str = new StringBuilder(iNameBufferLength);
            // The native status code is dropped, and only the buffer text reaches the caller.
            PBN_ObjectClassName(hWnd,str,(uint)iNameBufferLength);
            return str.ToString();
        }
	
		// PB Interface To Native
		public static long PBNDataWindowGetChild(IntPtr hWnd, string inPut)
		{
			long child=0;
			InitializePBNative();
            int iMaxLength=1024;
			StringBuilder strString = new StringBuilder(iMaxLength);
			strString.Append(inPut);
			// The child name travels in a buffer with capacity 1024. The native uint result is
			// widened to long unchanged.
			child = PBN_DataWindowGetChild(hWnd,strString);
			return child;
		}
		public static int PBNGetDataWindowCurrentRow(IntPtr hWnd)
		{
			InitializePBNative();
			string szRow = null;
            // Has the DataWindow evaluate CurrentRow() and parses the text. Convert.ToInt32 throws
            // FormatException on an empty or non-numeric answer.
            szRow=PBNDataWindowDescribe(hWnd,"evaluate('CurrentRow()',1)");
			return Convert.ToInt32(szRow);
		}
        public static uint PBNDataWindowSaveAs(IntPtr hWnd,int iSaveAsType, StringBuilder strFileName)
		{
			InitializePBNative();
            // Both save wrappers always pass true for bIncludeHeadings.
            return PBN_DataWindowSaveAs(hWnd,iSaveAsType,strFileName, true);
		}
        public static uint PBNChildDataWindowSaveAs(IntPtr hWnd,StringBuilder childWindowName, int iSaveAsType, StringBuilder strFileName)
		{
			InitializePBNative();
			return PBN_ChildDataWindowSaveAs(hWnd,childWindowName,iSaveAsType,strFileName, true);
		}
		private static string PBNDataWindowDescribe(IntPtr hWnd, string szDescribe)
		{
			InitializePBNative();
			string szResult;
			uint uResult = 0;
            // OK, this is why we only ever do one at a time. At the 
            // moment, we assume the size of the return string.
            // Now, there's no way to know the size of this buffer
            // in advance for all cases - can be very large.
            // Hence, we've made it big enough here.
			StringBuilder strIn = new StringBuilder(1000);
			StringBuilder strOut = new StringBuilder(5000);
			strIn.Append(szDescribe);
            // The length passed matches the strOut capacity. uResult is not examined, so callers
            // see only the text.
            uResult = PBN_DataWindowDescribe(hWnd,strIn,strOut,5000);
			szResult=strOut.ToString();
			return szResult;
		}
		public static string TabControlGetItemText(IntPtr hWnd,int nItemIndex)
		{
			StringBuilder str = new StringBuilder(MAX_TEXT);
			TabControl_GetItemText(hWnd,nItemIndex,str,MAX_TEXT);
			return str.ToString();
		}
		/// <summary>
		/// Makes the same request as PBNDataWindowDescribe but with a 15000-character output
		/// buffer, and it does not call InitializePBNative itself. Every geometry and index method
		/// in this class queries through it.
		/// </summary>
		public static string Describe(IntPtr hWnd, string szDescribe)
		{
			string szResult;
			uint uResult = 0;
            // OK, this is why we only ever do one at a time. At the 
            // moment, we assume the size of the return string.
            // Now, there's no way to know the size of this buffer
            // in advance for all cases - can be very large.
            // Hence, we've made it big enough here.
			StringBuilder strIn = new StringBuilder(1000);
			StringBuilder strOut = new StringBuilder(15000);
			strIn.Append(szDescribe);
			uResult = PBN_DataWindowDescribe(hWnd,strIn,strOut,15000);
			szResult=strOut.ToString();
			return szResult;
		}
		public static string PBNDataWindowGetObjectAtPointer(IntPtr hWnd)
		{
			InitializePBNative();
            int iMaxLength=1024;
			StringBuilder str = new StringBuilder(iMaxLength);
			PBN_DataWindowGetObjectAtPointer(hWnd,str,(uint)iMaxLength);
			return str.ToString();
		}

        /// <summary>
        /// Turns edges into origin plus size: left 10, top 20, right 110, bottom 70 gives
        /// Rectangle(10, 20, 100, 50).
        /// </summary>
        private static System.Drawing.Rectangle ConvertFTRectToSystemRect(Rational.Test.Ft.Sys.Graphical.Rect ftrect)
        {
            return new System.Drawing.Rectangle(ftrect.left,ftrect.top,ftrect.right-ftrect.left,ftrect.bottom-ftrect.top);
        }

        public static System.Drawing.Rectangle GetDataWindowRect(System.IntPtr hWnd)
        {
            Rect rect = new Rect();
            Win32Layer.GetWindowRect(hWnd,ref rect);
            return ConvertFTRectToSystemRect(rect);
        }
        /// <summary>
        /// Uses the class-wide PBUnitsforThisDW, not a unit code read from the DataWindow.
        /// </summary>
        public static int UnitsToPixels(int nPBUnitsValue, PBUnitAxis axis)
        {
            int nResult = UnitsToPixels(nPBUnitsValue, axis, (int)PBUnitsforThisDW);
            return nResult;
        }
		/// <summary>
		/// Creates and deletes a display DC on every call to read logical pixels per inch for the
		/// axis. An axis other than X or Y leaves that resolution at 0. The int cast truncates
		/// toward zero, so at 96 DPI in PB units, 100 on X gives 9600 × 0.0022779 = 21.87, which
		/// becomes 21, and 100 on Y gives 25. Pixel values pass through unchanged.
		/// </summary>
		public static int UnitsToPixels(int nPBUnitsValue, PBUnitAxis axis, int DatawindowUnits)
		{
			// Get the logical dimensions of the screen
			//We dont require hwnd as we need screen capabilities.
			int nResolutionInPBUnits=0;
			int nResolutionInPixels=0;
			IntPtr hdc=IntPtr.Zero;

			hdc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
			if(axis==PBUnitAxis.X)
				nResolutionInPixels=GetDeviceCaps(hdc, (int)GDILayer.DeviceInfoType.LOGPIXELSX);
			else if(axis==PBUnitAxis.Y)
			{
				nResolutionInPixels=GetDeviceCaps(hdc, (int)GDILayer.DeviceInfoType.LOGPIXELSY);
			}
			if (hdc != IntPtr.Zero)
				DeleteDC(hdc);			
			switch(DatawindowUnits)
			{
				case (int)Units.PBUnits:
					// Convert PBUnits to pixels
					if(axis==PBUnitAxis.X)
					{
						nResolutionInPBUnits =(int)((nPBUnitsValue * nResolutionInPixels) * 0.0022779);
					}
					else if(axis==PBUnitAxis.Y)
					{
						nResolutionInPBUnits =(int)((nPBUnitsValue * nResolutionInPixels) * 0.0026042);
					}
					break;
				case (int)Units.Pixels:
					if(axis==PBUnitAxis.X)
					{
						nResolutionInPBUnits = nPBUnitsValue;
					}
					else if(axis==PBUnitAxis.Y)
					{
						nResolutionInPBUnits = nPBUnitsValue;
					}
					break;
				// An inch is 1000 thousandths of an inch and 2540 thousandths of a centimetre: 1000
				// and 2540 are 96 pixels at 96 DPI. Any unknown unit code gives 0.
				case (int)Units.MilliInch:
					nResolutionInPBUnits = (int)((nPBUnitsValue * nResolutionInPixels) / 1000.0);
					break;
				case (int)Units.MIlliCentimeter:
					nResolutionInPBUnits = (int)((nPBUnitsValue * nResolutionInPixels) / 2540.0);
					break;
			}
			
			return nResolutionInPBUnits;
		}

		/// <summary>
		/// Counts, in DataWindow.Objects order, the objects before dwObjectName whose Type and
		/// Edit.Style both equal the target's, which gives a zero-based index among such objects.
		/// For the tab list a, b, c, where a and c match and b has another Type, c gets 1 and a
		/// gets 0. If the name is absent, the result is the count of all matching objects. Each
		/// object costs two Describe calls.
		/// </summary>
		public static int GetIndexFortheCurrentObject(IntPtr hWnd, string dwObjectName)
		{
			//Get all objects
			string szDescribe = PBUtils.Describe(hWnd,"DataWindow.Objects");
			string[] alldwobjects = szDescribe.Split('\t');
			
			//Get our target dwObjectType and Edit.style such that our edit style is subset of this property.
			string dwObjType = PBUtils.Describe(hWnd, dwObjectName+".Type");
			string dwEditStyle = PBUtils.Describe(hWnd, dwObjectName+".Edit.Style");
			
			int index = 0;
			for(int i=0;i<alldwobjects.Length;i++)
			{
				string dwType = PBUtils.Describe(hWnd, alldwobjects[i]+".Type");
				string dwEdit = PBUtils.Describe(hWnd, alldwobjects[i]+".Edit.Style");
				
				if(dwType.Equals(dwObjType))
				{
					if(dwEdit.Equals(dwEditStyle))
					{
						if(alldwobjects[i].Equals(dwObjectName))
						{
							break;
						}
						index++;
					}
				}
			}
			return index;
		}
		/// <summary>
		/// DrawReversibleFrame works in screen coordinates and reverses the pixels, so drawing the
		/// same rectangle and color again removes it.
		/// </summary>
		public static void DrawRect(Rectangle rect, Color color)
		{
			ControlPaint.DrawReversibleFrame(rect, color, FrameStyle.Thick);
		}
		/// <summary>
		/// Requests X, Y, width and height in one space-separated query and expects four
		/// newline-separated answers. It converts them with the fixed PB-units overload and shifts
		/// the origin by the window rectangle. An exception, such as fewer than four lines or a
		/// non-numeric value, is logged and an empty Rectangle is returned.
		/// </summary>
		public static Rectangle GetScreenRectangleofDataWindowObject(IntPtr hWnd,string dwObjName)
		{
			Rectangle targetRect = new Rectangle();
			
			try{
				string DWObjectName=dwObjName;
				string szDescribe = DWObjectName+".X "+DWObjectName+".Y "+DWObjectName+".width "+DWObjectName+".height ";
				string res = PBUtils.Describe(hWnd,szDescribe);
		
				string[] pos = res.Split('\n');
				int x = UnitsToPixels((Convert.ToInt32(pos[0])),PBUnitAxis.X);
				int y = UnitsToPixels((Convert.ToInt32(pos[1])),PBUnitAxis.Y);
				int width = UnitsToPixels((Convert.ToInt32(pos[2])),PBUnitAxis.X);
				int height = UnitsToPixels((Convert.ToInt32(pos[3])),PBUnitAxis.Y);
				
				//Get device context of DWObj and new points
				Rectangle dwRect = GetDataWindowRect(hWnd);
				targetRect = new Rectangle(x,y,width,height);
				targetRect.X = dwRect.X+targetRect.X;
				targetRect.Y = dwRect.Y+targetRect.Y;
				if(FtDebug.DEBUG)
					debug.Debug("target rect =>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> "+targetRect);
				return targetRect;
			}
			catch(Exception ex)
			{
				if(FtDebug.DEBUG)
					debug.Debug("mz PB Exception = "+ex.Message);
			}
			if(FtDebug.DEBUG)
				debug.Debug("Target rectangle = "+targetRect.Left+","+targetRect.Top+","+targetRect.Width+","+targetRect.Height);
			return targetRect;
		}
		/// <summary>
		/// Unlike GetScreenRectangleofDataWindowObject, this method uses the DataWindow's own unit
		/// code, adds the header band height, and maps the point through ClientToScreen. An
		/// exception inside the try leaves the empty rectangle, because targetRect is assigned only
		/// as the final step.
		/// </summary>
		public static Rectangle GetScreenRectangle (IntPtr hWnd, string  targetObjectName)
		{
			string szUnits = PBUtils.Describe(hWnd,"DataWindow.Units");
			// This parse sits outside the try, so a non-numeric unit answer throws to the caller.
			int iUnits = Convert.ToInt32(szUnits);
			Rectangle targetRect = new Rectangle();
			
			try{
				
				string DWObjectName=targetObjectName;
				string szDescribe = DWObjectName+".X "+DWObjectName+".Y "+DWObjectName+".width "+DWObjectName+".height ";
				string res = PBUtils.Describe(hWnd,szDescribe);
		
				string[] pos = res.Split('\n');
				int header_height =0;
				
				try
				{  
				   //Trying to get the header height and add it to y as the y co-ordinate does not 
				   //include header. If pb does not support this, even if it throws a exception 
				   //we can just forget about it and call UnitsToPixels .Header would be 0 in that case.
				   string dwBands=PBUtils.Describe(hWnd,"DataWindow.Bands");
				   DataWindowControl dwControl = new DataWindowControl();
				   header_height=dwControl.getHeaderHeight(hWnd, dwBands);
				}
				catch(Exception innex)
				{
					if(FtDebug.DEBUG)
						debug.Debug("Could not get the header height:"+innex.Message);
					header_height = 0;
				}
				int startX=Convert.ToInt32(pos[0]);
				// The header height is added in DataWindow units, before any conversion.
				int startY=(Convert.ToInt32(pos[1]))+header_height;
				int nWidth = Convert.ToInt32(pos[2]);
				int nHeight= Convert.ToInt32(pos[3]);
				
				int endX=startX+nWidth;
				int endY=startY+nHeight;
				
				// The edges are converted instead of the sizes, so the size is measured between
				// converted edges. With PB units at 96 DPI, X 100 and width 200 give startX 21 and
				// endX 65 (28800 × 0.0022779 = 65.6), so nWidth is 65 − 21 + 2 = 46.
				startX=PBUtils.UnitsToPixels(startX,PBUnitAxis.X,iUnits);
				startY=PBUtils.UnitsToPixels(startY,PBUnitAxis.Y,iUnits);
				endX=PBUtils.UnitsToPixels(endX,PBUnitAxis.X,iUnits);
				endY=PBUtils.UnitsToPixels(endY,PBUnitAxis.Y,iUnits);
			
				
				nWidth=endX - startX + 2;
				nHeight=endY - startY + 2;
				
				//Get device context of DWObj and new points
				Point ptTmpWindow=new Point(startX,startY);
				// Treats startX and startY as coordinates in the client area of hWnd and replaces
				// them with screen coordinates.
				NativeMethods.ClientToScreen(hWnd,ref ptTmpWindow);
				
				targetRect = new Rectangle(ptTmpWindow.X,ptTmpWindow.Y,nWidth,nHeight);
				if(FtDebug.DEBUG)
					debug.Debug("target rect = "+targetRect);
			}
			catch(Exception ex)
			{
				if(FtDebug.DEBUG)
					debug.Debug("mz PB "+string.Format("hWnd = {0:X}",hWnd.ToInt32())+"Exception =  "+ex.Message);
			}
			if(FtDebug.DEBUG)
				debug.Debug("Target rectangle = "+targetRect.Left+","+targetRect.Top+","+targetRect.Width+","+targetRect.Height);
			debug.Debug("<<<<<<<<<<<<<<<<<<<<<<GetScreenRectangle");
			return targetRect;
		}
	}
}
