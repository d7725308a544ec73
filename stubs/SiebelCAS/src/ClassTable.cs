// Stand-in for Siebel Test Automation (CAS): the Siebel classes and what each offers.
using System;
using System.Collections.Generic;

namespace Interop.cascomLib
{
	/// <summary>
	/// The CAS methods and properties of each Siebel class the stand-in knows (a class it does not
	/// know has those of every class), and which methods are actions a user can perform (the
	/// others only read).
	/// </summary>
	internal static class ClassTable
	{
		private const string Common = "GetChildren GetProperty GetProperties GetTextData";
		private const string Container = "GetClassCount GetRepositoryNameByIndex GetRepositoryName";
		private const string CommonProperties = "ClassName RepositoryName UIName";

		private static readonly string[,] table = new string[,]
		{
			{ "SiebApplication", Container + " ProcessKeyboardAccelerator Sync GetLastErrorCode GetLastErrorMessage SetTimeOut GetLastOpTime GetBusyTime GetLastOpId GetSessionId", "" },
			{ "SiebScreen", Container, "ActiveView" },
			{ "SiebView", Container + " AppletCount ActiveApplet", "ActiveApplet AppletCount" },
			{ "SiebApplet", Container + " GetActiveControlName IsControlExists SetActiveControl ActivateTab ActivateTabIndex ProcessKeyboardAccelerator", "IsPopupApplet RecordCounter ActiveTab" },
			{ "SiebButton", "Click", "IsEnabled" },
			{ "SiebText", "SetText OpenPopup ProcessKey Text", "IsEnabled IsRequired IsEncrypted Text PopupType IsOpen" },
			{ "SiebTextArea", "SetText ProcessKey Text", "IsEnabled IsRequired Text" },
			{ "SiebRichText", "SetText Text", "IsEnabled IsRequired Text" },
			{ "SiebCheckbox", "SetOn SetOff SetIndeterminate ProcessKey", "IsChecked IsEnabled IsRequired" },
			{ "SiebPicklist", "Select SetText GetItemByIndex IsExists ProcessKey GetData", "IsEnabled IsRequired IsOpen ActiveItem Count Text" },
			{ "SiebCalendar", "SetText SetTime SetDay SetMonth SetYear SelectTimeZone NextMonth PrevMonth OpenPopup CancelPopup ClosePopup ProcessKey Text", "IsEnabled IsRequired Text Day Month Year Time TimeZone TimeZoneCount IsOpen CalendarType" },
			{ "SiebCalculator", "SetText OpenPopup ClickKey ClickKeys ProcessKey Text", "IsEnabled IsRequired IsOpen Text" },
			{ "SiebCurrency", Container + " SetText OpenPopup ClosePopup ProcessKey Text", "IsEnabled IsRequired Text CurrencyCode ExchangeDate Amount IsOpen" },
			{ "SiebList", "NextRowSet LastRowSet NextRow PreviousRowSet FirstRowSet PreviousRow ClickHier ActivateRow IsRowExpanded DrillDownColumn AscendSort DescendSort IsColumnExists IsColumnDrillDown GetColumnRepositoryName GetColumnUIName GetColumnType GetColumnRepositoryNameByIndex GetColumnSort SelectRow GetCellText GetTotalsValue GetActiveControlName SetActiveControl ToggleFrozenColumns DoubleClick GetData", "RowsCount ColumnsCount ActiveRow SelectedRows" },
			{ "SiebTree", "GetChildCount GetTreeItemName NextPage PreviousPage Expand Collapse Select IsExpanded IsSelected IsExists", "ActiveTreeItem" },
			{ "SiebMenu", "Select IsExists IsEnabled GetRepositoryName GetUIName GetRepositoryNameByIndex GetData", "Count" },
			{ "SiebPageTabs", "Goto GotoScreen GotoView GetRepositoryName GetRepositoryNameByIndex GetUIName IsExists GetData", "Count ScreenCount ViewCount ActiveScreen ActiveView" },
			{ "SiebScreenViews", "Goto GetRepositoryName GetRepositoryNameByIndex GetUIName IsExists GetData", "ActiveView L2Count L3Count L4Count" },
			{ "SiebThreadbar", "Goto GetThreadItemByIndex IsExists ThreadItems", "Count ActiveThreadItem ThreadItems" },
			{ "SiebToolbar", "Click IsControlExists IsControlEnabled GetRepositoryNameByIndex GetRepositoryName GetUIName GetData", "Count" },
			{ "SiebCommunicationsToolbar", "SetText Click GetButtonTooltip GetButtonState ShowButtonTooltip SelectWorkItem GetData", "IsVisible IsEnabled Text CurrentWorkItem WorkItemDuration MediaType Message" },
			{ "SiebPDQ", "Select GetPDQByIndex IsExists GetData", "Count ActivePDQ" },
			{ "SiebViewApplets", "Select IsExists GetRepositoryName GetUIName GetRepositoryNameByIndex GetData", "Count ActiveApplet" },
			{ "SiebTaskUIPane", Container + " Start Close GotoInbox GetTaskByIndex GetStepByIndex GetData", "StepCount TaskCount ActiveTask" },
			{ "SiebTask", Container, "" },
			{ "SiebTaskStep", Container, "ActiveApplet AppletCount TaskStepTitle TaskViewTitle" },
			{ "SiebTaskLink", "Click", "" },
			{ "SiebTaskAssistant", "Start Step StepView Close Done Next", "StepCount TaskCount ActiveStepNum ActiveTaskId ActiveTask" },
			{ "SiebAlphaTabs", "Click ActivateIndex GotoIndex", "IsEnabled ActiveItem" },
			{ "SiebInkData", "", "IsEnabled" },
		};

		private static readonly List<string> actions = new List<string>(Split(
			"SetText Click SetOn SetOff SetIndeterminate Select OpenPopup ClosePopup CancelPopup SetDay SetMonth SetYear SetTime SelectTimeZone NextMonth PrevMonth ClickKey ClickKeys ProcessKey ProcessKeyboardAccelerator " +
			"ActivateRow SelectRow AscendSort DescendSort DrillDownColumn NextRow PreviousRow NextRowSet PreviousRowSet FirstRowSet LastRowSet ClickHier DoubleClick ToggleFrozenColumns SetActiveControl " +
			"Goto GotoScreen GotoView Expand Collapse NextPage PreviousPage SelectWorkItem ShowButtonTooltip Start Step StepView Close Done Next GotoInbox ActivateTab ActivateTabIndex ActivateIndex GotoIndex"));

		/// <summary>
		/// The classes, in the order of the table.
		/// </summary>
		internal static IEnumerable<string> Classes
		{
			get
			{
				for (int i = 0; i <= table.GetUpperBound(0); i++)
				{
					yield return table[i, 0];
				}
			}
		}

		internal static string[] Methods(string className)
		{
			int row = Row(className);
			return Split(Common + " " + (row < 0 ? "" : table[row, 1]));
		}

		internal static string[] Properties(string className)
		{
			int row = Row(className);
			return Split(CommonProperties + " " + (row < 0 ? "" : table[row, 2]));
		}

		internal static bool HasMethod(string className, string method)
		{
			return Array.IndexOf(Methods(className), method) >= 0;
		}

		internal static bool IsAction(string method)
		{
			return actions.Contains(method);
		}

		private static int Row(string className)
		{
			for (int i = 0; i <= table.GetUpperBound(0); i++)
			{
				if (table[i, 0] == className)
				{
					return i;
				}
			}
			return -1;
		}

		private static string[] Split(string names)
		{
			return names.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
