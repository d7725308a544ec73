/*
 * Exposes the current selection of a WPF Selector as verification-point test data.
 * GetTestDataTypes adds three selection types to the base class's types, and GetTestData
 * dispatches on the requested type name. Each selection type is built from a helper that reads
 * SelectedIndex and wraps the result as a list; any other type name goes to the base class. The
 * helpers return null when SelectedIndex is -1, and otherwise a one-element array.
 */
using System;
using System.Collections;
using System.Security;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Net.Wpf {

	[ThreadingModel(ThreadingModel.STA)]
	public class SelectorProxy : ItemsControlProxy {

		/// <summary>
		/// The wrapped test object cast once in the constructor; construction throws
		/// InvalidCastException when the object is not a Selector.
		/// </summary>
		private Selector mySelectorObject;

		public SelectorProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {
			mySelectorObject = (Selector)theTestObject;
		}

		/// <summary>
		/// Returns null when nothing is selected (SelectedIndex -1); otherwise returns the base
		/// class's container for that index.
		/// </summary>
		protected virtual DependencyObject GetSelectedItemContainer() {
			DependencyObject itemContainer = null;

			if (mySelectorObject.SelectedIndex > -1) {

				itemContainer = GetItemContainerAtIndex(mySelectorObject.SelectedIndex);
			}

			return itemContainer;
		}

		public override Hashtable GetTestDataTypes() {
			Hashtable tdTypes = base.GetTestDataTypes();

			// Hashtable.Add throws if the key is already present, so the base class must not
			// register these names itself.
			tdTypes.Add(TESTDATA_SELECTED_ITEM, TESTDATA_SELECTED_ITEM_DESCRIPTION);
			tdTypes.Add(TESTDATA_SELECTED_ITEM_TEXT, TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION);
            tdTypes.Add(TESTDATA_SELECTED_INDEX, TESTDATA_SELECTED_INDEX_DESCRIPTION);

            return tdTypes;
		}

		public override ITestData GetTestData(string testDataType) {
			ITestData testData = null;

			debug.Debug("getting testdata: " + testDataType);

			switch (testDataType) {
				// The flag passed to GetSelectedItemsData picks full item data (false) or text
				// only (true) from GetItemData.
				case TESTDATA_SELECTED_ITEM: testData = new TestDataList(new TestDataElementList(GetSelectedItemsData(false))); break;
                case TESTDATA_SELECTED_ITEM_TEXT: testData = new TestDataList(new TestDataElementList(GetSelectedItemsData(true))); break;
                case TESTDATA_SELECTED_INDEX: testData = new TestDataList(new TestDataElementList(GetSelectedIndices())); break;
                default: testData = base.GetTestData(testDataType); break;
            }
            return testData;
        }

		/// <summary>
		/// Reads the container at SelectedIndex and takes its data from GetItemData. If the
		/// container is not a FrameworkElement, the entry stays String.Empty, so the result is {""}
		/// rather than null.
		/// </summary>
		protected virtual String[] GetSelectedItemsData(bool textOnly) {
			String[] selectedItemsData = null;

			if (mySelectorObject.SelectedIndex > -1) {
				selectedItemsData = new String[1];
				String itemData = String.Empty;

				Visual itemContainer = GetItemContainerAtIndex(mySelectorObject.SelectedIndex);
				if (itemContainer is FrameworkElement) {
					itemData = GetItemData((FrameworkElement)itemContainer, textOnly);
				}

				selectedItemsData[0] = itemData;
			}

			return selectedItemsData;
		}

        protected virtual object[] GetSelectedIndices()
        {
            object[] selectedIndex = null;

            if (mySelectorObject.SelectedIndex > -1)
            {
                selectedIndex = new object[1];
                // The index is boxed so it fits the element list. For example, SelectedIndex 2
                // gives {2}.
                selectedIndex[0] = mySelectorObject.SelectedIndex;
            }

            return selectedIndex;
        }

	}
}
