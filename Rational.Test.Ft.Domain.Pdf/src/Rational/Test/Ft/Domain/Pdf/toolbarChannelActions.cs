/*
 * Runs toolbar queries for ToolbarProxy on the base channel. Each public entry point either sends
 * a ChannelRunnable through the shared base channel or, off that channel, throws a
 * ChannelSwitchException carrying the same action. Both actions bring the toolbar to the front and
 * walk its buttons by the native button count, considering only the buttons IsButtonOfInterest
 * accepts. GetTestDataAction builds a state table, while GetOccurrenceAction counts how many
 * earlier accepted buttons share a given tooltip text.
 */
using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Pdf {

	/// <summary>
	/// Contains channel actions for logic specific to ToolbarProxy
	/// </summary>
	public class ToolbarChannelActions {

		/// <summary>
		/// Captured once at class initialisation and shared by both entry points.
		/// </summary>
		private static BaseChannel baseChannel = TestContext.GetBaseChannel();
		private static Screen screen = new Screen();

		public static ITestData GetTestData(String testDataType, ToolbarProxy proxy) {
			if (baseChannel.IsCurrentChannel()) {
				return (ITestData) baseChannel.Send(new GetTestDataAction(testDataType, proxy));
			} else {
				throw new ChannelSwitchException(new GetTestDataAction(testDataType, proxy));
			}
		}

		public static int GetOccurrence(int itemIndex, ToolTipText toolTipText, ToolbarProxy proxy) {
			if (baseChannel.IsCurrentChannel()) {
				return (int) baseChannel.Send(new GetOccurrenceAction(itemIndex, toolTipText, proxy));
			} else {
				throw new ChannelSwitchException(new GetOccurrenceAction(itemIndex, toolTipText, proxy));
			}
		}

		private class GetTestDataAction : ChannelRunnable {
			String testDataType;
			ToolbarProxy proxy;
			/// <summary>
			/// The enum names supply the column header strings through ToString.
			/// </summary>
			enum header { Text, ToolTipText, Enabled, Pushed, Visible }

			internal GetTestDataAction(String testDataType, ToolbarProxy proxy) {
				this.testDataType = testDataType;
				this.proxy = proxy;
			}

			public override object Send() {
				IntPtr hwnd = ((IWinControl) proxy.GetObject()).HWND;
				proxy.BringWindowToFront();

				ITestData td = null;
				bool hasText = false;
				int[] keyColumns;  // columns to test for rows
				int[] tmp = {0}; keyColumns = tmp;

				// Only "state" is handled; any other type leaves td null, so Send returns null.
				switch (testDataType) {
					case "state":
						TestDataTable tb;

						tb = new TestDataTable("ToolBarButton State", "State", testDataType);
						tb.SetColumnHeader(0, header.Text.ToString());
						tb.SetColumnHeader(1, header.Enabled.ToString());
						tb.SetColumnHeader(2, header.Pushed.ToString());
						tb.SetColumnHeader(3, header.Visible.ToString());

						int trueIndex = -1;
						int count = Win32Layer.SendMessage(hwnd, Win32Layer.TB_BUTTONCOUNT, 0, 0);

						for (int i = 0; i < count; i++) {
							if (proxy.IsButtonOfInterest(i)) {
								object[] row = new object[4];
								String temp = ToolBarLayer.GetButtonText(hwnd, i);
								// Empty text leaves row[0] null rather than holding an empty
								// string.
								if (temp.Length > 0) {
									row[0] = temp;
									hasText = true;
								}
								row[1] =
									(ToolBarLayer.IsState(hwnd, i, ToolBarLayer.TBSTATE_ENABLED));
								row[2] =
									(ToolBarLayer.IsState(hwnd, i, ToolBarLayer.TBSTATE_CHECKED));
								row[3] =
									!(ToolBarLayer.IsState(hwnd, i, ToolBarLayer.TBSTATE_HIDDEN));
								tb.Add(row);
							}
						}

						// Text (column 0) becomes the key column only when at least one accepted
						// button had text; otherwise the table has no key columns.
						if (hasText) {
							tb.SetKeyColumns(keyColumns);
						}
						for (int i = 0; i <= trueIndex; i++) {
							tb.AddComparisonRegion(TestDataTableRegion.Row(new Row(i)));
						}

						tb.SetCompareBothByLeftRegions(true);

						td = tb;
						break;
				}

				return td;
			}
		}

		private class GetOccurrenceAction : ChannelRunnable {
			ToolTipText toolTipText;
			ToolbarProxy proxy;
			int itemIndex = -1;

			internal GetOccurrenceAction(int itemIndex, ToolTipText toolTipText, ToolbarProxy proxy) {
				this.itemIndex = itemIndex;
				this.toolTipText = toolTipText;
				this.proxy = proxy;
			}

			public override object Send() {
				IntPtr hwnd = ((IWinControl) proxy.GetObject()).HWND;
				proxy.BringWindowToFront();

				int occurrence = 0;
				int serviceableButtonIndex = -1;
				// Equals is called on this value, so the tooltip text must not be null.
				String toolTipString = toolTipText.GetToolTipText();
				int count = Win32Layer.SendMessage(hwnd, Win32Layer.TB_BUTTONCOUNT, 0, 0);

				for (int i = 0; i < count; i++) {

					/*
					 * First, get only the visible buttons with text OR tooltiptext.
					 * For each one of interest (i.e. that matches the criteria), increment
					 * serviceableButtonIndex.  Once serviceableButtonIndex == searchIndex (i.e. index
					 * of item of interest), exit loop.
					 */
					if (proxy.IsButtonOfInterest(i)) {
						// The counter advances only for accepted buttons, and the loop stops at
						// the itemIndex-th one, so only earlier buttons are compared. With
						// itemIndex 2 and accepted native indexes 0, 3 and 5, buttons 0 and 3
						// become counts 0 and 1 and are compared; at 5 the count reaches 2 and the
						// loop exits. An itemIndex of 0 always gives 0.
						if (++serviceableButtonIndex >= itemIndex) {
							break;
						}
						string ttText = String.Empty;
						// The tooltip is fetched by the filtered counter, not the native index i,
						// and a null tooltip counts as empty text.
						object ttObject = proxy.GetTooltipText(hwnd, serviceableButtonIndex);
						if (ttObject != null) {
							ttText = ((ToolTipText) ttObject).GetToolTipText();
						}
						if (toolTipString.Equals(ttText)) {
							occurrence++;
						}
					}
				}

				return occurrence;
			}
		}
	}
}
