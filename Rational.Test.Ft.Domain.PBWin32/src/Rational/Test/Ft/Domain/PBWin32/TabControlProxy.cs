/*
 * Records and plays back clicks on the tabs of a PowerBuilder tab control and supplies tab-list
 * and selected-tab test data. Recording turns a hit point into a tab subitem: an Index for a blank
 * caption, a Text for a unique caption, or a Text plus occurrence number when captions repeat.
 * Playback maps that subitem back to a tab index, then to a screen point at the tab's centre. All
 * lookups reread the tab captions from the window handle cached in the constructor.
 */
using System;
using System.Collections;
using System.Drawing;

using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Script;

using Point = System.Drawing.Point;

namespace Rational.Test.Ft.Domain.PBWin32
{
	public class TabControlProxy : GenericProxy
	{
		/// <summary>
		/// Window handle of the tab control, set from the test object at construction.
		/// </summary>
		private IntPtr HWND = IntPtr.Zero;

		#region Datavp Types

		/// <summary>
		/// Keys for the two data verification points; their descriptions are localized messages.
		/// </summary>
		private const String TESTDATA_LIST = "tab list";
		protected String TESTDATA_LIST_DESCRIPTION		= Message.Fmt ("net.tabcontrol.datavp_list");
		private const String TESTDATA_SELECTED = "selected";
		protected String TESTDATA_SELECTED_DESCRIPTION	= Message.Fmt ("net.tabcontrol.datavp_selected");
		#endregion
	
		#region ItemName Selection
		/// <summary>
		/// Selectors for GetItemList: every caption, or only the selected tab's caption.
		/// </summary>
		private const int ALL_ITEMS    =   1;
		private const int SELECTED_ITEM = 2;
		#endregion
			
		public TabControlProxy ( PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestControl )
			: base ( domain, channel, theTestControl ) {
			HWND = theTestObject.HWND;
		}
		#region Datavp Functions

		public override  String GetDescriptiveName ( ) {
			return PBUtils.PBNGetObjectClassName(theTestObject.HWND);
		}

		public override String GetRole()
		{
			return "PageTabList" ;
		}

		/// <summary>
		/// A point off every tab makes the hit test return -1, and the base class then builds the
		/// arguments.
		/// </summary>
		protected override ArrayList GetActionArgs(Point point)
		{
			Subitem item = null;
			ArrayList actionArgs=new ArrayList();
		
			string tabText = null;
			int nTabIndex = PBUtils.TabControl_HitTest(HWND, point.X, point.Y);

			if( nTabIndex != -1)
			{
				tabText = PBUtils.TabControlGetItemText(HWND, nTabIndex);
				if(tabText == null || tabText == "")
					item = new Index(nTabIndex);
				else
				{
					// Tabs A, B, A with a hit on index 2 record Text("A", 1), the second tab
					// captioned A.
					if( IsSameTextExistInTabList(tabText, nTabIndex))
					{
						item = new Text(tabText, GetIndexOfSameText(tabText, nTabIndex));
					}
					else
					{
						item = new Text(tabText);
					}
				}
				actionArgs.Add(item);
			}
			if(item == null)
				actionArgs = base.GetActionArgs(point);
		
			return actionArgs;;
		}
		/// <summary>
		/// Counts matches of the caption from tab 0 through the hit tab, starting at -1, so the
		/// result is a zero-based occurrence number.
		/// </summary>
		private int GetIndexOfSameText(string tabText, int nTabIndex)
		{
			string[] itemNameS = null;
			int nCount = -1;
			int nTotalTabs = PBUtils.TabControl_GetItemCount(HWND);
			itemNameS = new string[nTotalTabs];
			itemNameS = GetItemList(ALL_ITEMS);
			for(int i =0; i <= nTabIndex; i++)
			{
				if(tabText.CompareTo(itemNameS[i]) == 0)
					nCount++;
			}
			return nCount;
		}
		public void Click(Subitem subitem)
		{
			Point p = new Point();
			p = this.GetScreenPointToClick(subitem);
			if(!p.IsEmpty)
				BaseChannelScreen.Click(MouseModifiers.Left(), p);
			else
				throw new SubitemNotFoundException( subitem );
		}

		public void DoubleClick(Subitem subitem)
		{
			Point p = new Point();
			p = this.GetScreenPointToClick(subitem);
			if(!p.IsEmpty)
				BaseChannelScreen.DoubleClick(MouseModifiers.Left(), p);
			else
				throw new SubitemNotFoundException( subitem );
		}

		public void NClick(int clickCount, MouseModifiers modifiers, Subitem subitem, Point point)
		{
			Point p = new Point();
			p = this.GetScreenPointToClick(subitem);
			if(!p.IsEmpty)
				BaseChannelScreen.NClick(clickCount, modifiers, p);
			else
				throw new SubitemNotFoundException( subitem );
		}
		/// <summary>
		/// Returns an empty Point when the subitem is neither Text nor Index or names no tab, which
		/// the click methods turn into SubitemNotFoundException.
		/// </summary>
		private Point GetScreenPointToClick(Subitem subitem)
		{
			int nIndex = -1;
			Point point = new Point();
			if( (subitem is Text)||(subitem is Index))
			{
				if(subitem is Index)
					nIndex = ((Index)subitem).GetIndex();
				else
				{
					// An occurrence number of zero takes the first matching caption, the same tab
					// GetItemIndex finds.
					if(((Text)subitem).GetIndex()>0)
					{
						nIndex= GetItemIndexWithSameText(((Text)subitem).GetText(), ((Text)subitem).GetIndex());
					}
					else
					{
						nIndex = GetItemIndex(((Text)subitem).GetText());
					}
				}

				
				// The centre that PBUtils gives is offset by the control's window rectangle to
				// form a screen point.
				if(nIndex != -1)
				{
					int nX =0, nY=0;
					PBUtils.TabControlGetItemCenter(HWND, nIndex, ref nX, ref nY);
					Rect rect = new Rect();
					Win32Layer.GetWindowRect(HWND, ref rect);
					point.X = rect.left + nX;
					point.Y = rect.top + nY;
				}
			}

			return point;
		}

		/// <summary>
		/// For tabs A, B, A and occurrence 1, the countdown goes 1 to 0 at tab 0 and to -1 at tab
		/// 2, ending the loop and returning 2; too few matches give the last match, and none gives
		/// -1.
		/// </summary>
		private int GetItemIndexWithSameText(string tabText, int nSameTextIndex)
		{
			int nItemIndex =-1;
			string[] itemNameS = null;

			int nTotalTabs = PBUtils.TabControl_GetItemCount(HWND);
			itemNameS = new string[nTotalTabs];
			itemNameS = GetItemList(ALL_ITEMS);

			for(int i = 0, nIndex = nSameTextIndex; (i< nTotalTabs) && (nIndex >= 0); i++)
			{
				if(tabText.CompareTo(itemNameS[i]) == 0)
				{
					nIndex--;
					nItemIndex = i;
				}
			}
			return nItemIndex;
		}
		/// <summary>
		/// Returns the first tab whose caption matches exactly, or -1.
		/// </summary>
		private int GetItemIndex(string tab)
		{
			int index = -1;
			string[] itemNameS = null;

			int nTotalTabs = PBUtils.TabControl_GetItemCount(HWND);
			itemNameS = new string[nTotalTabs];
			itemNameS = GetItemList(ALL_ITEMS);

			for(int i = 0; i < nTotalTabs; i++)
			{
				if(tab.CompareTo(itemNameS[i]) == 0)
				{
					index = i;
					break;
				}
			}
			return index;
		}
		/// <summary>
		/// Hashtable.Add throws when a key already exists, so the base table must not already hold
		/// these two keys.
		/// </summary>
		public override Hashtable GetTestDataTypes() 
		{
			Hashtable hash = base.GetTestDataTypes();

			hash.Add(TESTDATA_LIST,TESTDATA_LIST_DESCRIPTION);
			hash.Add(TESTDATA_SELECTED,TESTDATA_SELECTED_DESCRIPTION);

			return hash;
		}

		public override ITestData GetTestData(String testDataType) 
		{
			ITestData testData = null;
			switch ( testDataType )
			{
				case TESTDATA_LIST:
					{
						String[] items = null;
						items = GetItemList(ALL_ITEMS);
						testData = new TestDataList ( new TestDataElementList (items) );
							break;
					}
				case TESTDATA_SELECTED:
					{
						String[] items = null;
						items = GetItemList(SELECTED_ITEM);
						testData = new TestDataList ( new TestDataElementList (items) );
							break;
					}
				default:
					testData = base.GetTestData( testDataType );
						break;
			}
			return testData;
		}

		/// <summary>
		/// Returns null for zero tabs or an unknown selector; the selected form always returns a
		/// one-element array.
		/// </summary>
		private String[] GetItemList(int SelectionType)
		{
			string[] itemNameS = null;
			switch(SelectionType)
			{
				case ALL_ITEMS:
					int nTotalTabs = PBUtils.TabControl_GetItemCount(HWND);
					// With no tabs the method returns null rather than an empty array.
					if (nTotalTabs >0)
					{
						itemNameS = new string[nTotalTabs];
				
						for(int i = 0; i <nTotalTabs; i++)
						{
							itemNameS[i] = PBUtils.TabControlGetItemText(HWND, i);
						}
					}
					break;
				// The caption is read at whatever index TabControl_GetCurSel returns.
				case SELECTED_ITEM:
					itemNameS = new string[1];
					int nSelIndex = PBUtils.TabControl_GetCurSel(HWND);
					itemNameS[0] = PBUtils.TabControlGetItemText(HWND, nSelIndex);
					break;
				default:
					break;
			}
			return itemNameS;
		}
		/// <summary>
		/// True only when another tab, not the one at nCurrentTabIndex, has exactly the same
		/// caption.
		/// </summary>
		private bool IsSameTextExistInTabList(string tabText, int nCurrentTabIndex)
		{
			bool nCount = false;
			string[] itemNameS = null;

			int nTotalTabs = PBUtils.TabControl_GetItemCount(HWND);
			itemNameS = new string[nTotalTabs];
			itemNameS = GetItemList(ALL_ITEMS);
			for(int i = 0; i < nTotalTabs; i++)
			{
				if(tabText.CompareTo(itemNameS[i]) == 0 && i != nCurrentTabIndex)
				{
					nCount = true;
					break;
				}
			}
			return nCount;
		}
		#endregion
	}
}
