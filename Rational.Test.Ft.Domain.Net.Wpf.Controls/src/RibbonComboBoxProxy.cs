/*
 * Presents a WPF RibbonComboBox as a combo box. Toggle-button hit tests are delegated to
 * WpfRibbonUtil, and the selected item is the combo box's Text. The item count covers gallery
 * items when the combo box hosts galleries. Other test data, including "allitemstext", comes from
 * RibbonMenuButtonProxy.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Drawing;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    public class RibbonComboBoxProxy : RibbonMenuButtonProxy
    {

        RibbonComboBox comboBox;
        FtDebug debug = new FtDebug("RibbonComboBoxProxy");
        
        public RibbonComboBoxProxy(NetTestDomainImplementation domain, IChannel channel,
                                            object theTestObject) :
            base(domain, channel, theTestObject)
        {
            // The field stays null when the wrapped object is not a RibbonComboBox.
            if (theTestObject is RibbonComboBox)
                comboBox = theTestObject as RibbonComboBox;
        }

        public override String GetRole()
        {
            return "ComboBox";
        }

        protected override bool IsToggleButtonClicked(System.Drawing.Point pt)
        {
            return WpfRibbonUtil.IsToggleButtonClicked(comboBox, pt);
        }

        public override Hashtable GetTestDataTypes()
        {

            // Three test data types are declared, and "allitemstext" is served by the base
            // GetTestData.
            return new HashtableEx() {  { "allitemstext", TESTDATA_ALL_ITEMS_TEXT_DESCRIPTION },
                                        { "itemcount", TESTDATA_ITEM_COUNT_DESCRIPTION },
                                        { "selecteditem", TESTDATA_SELECTED_ITEM_TEXT_DESCRIPTION } };
        }

        public override ITestData GetTestData(string testDataType)
        {
            if (testDataType.Equals("selecteditem"))
            {
                return VpUtil.GetTestData(GetSelectedItemText());
            }
            else if (testDataType.Equals("itemcount"))
            {
                // The count is sent as decimal text, for example "7".
                return new TestDataText(GetItemsCount().ToString());
            }
            else
                return base.GetTestData(testDataType);
        }

        private string GetSelectedItemText()
        {
            string text = "";
            // Reads the combo box's Text as shown, which may be empty.
            text = comboBox.Text;
            if (FtDebug.DEBUG)
                debug.verbose("SELECTED TEXT " + text);
            return text;
        }

        protected override int GetItemsCount()
        {
            //This method is used inside GetTestData. This would be required incase we need to verify the count.
            int count = 0;

            // ComboBox could have a gallery
            if (comboBox.HasGallery)
            {
                // Sums the text entries of every gallery; for example, galleries with 3 and 4
                // items give 7. The base item collection is not added in this case.
                foreach (RibbonGallery rg in GetGallery(comboBox))
                {
                    count += GetAllGalleryItemsText(rg).Count; 
                }
                return count;
            }

            // ...or it could have a simple itemcollection
            return (base.GetItemsCount());
        }
    }
}
