/*
 * Extends WPF subitem info with the matched tab's position. The position stays -1 until a
 * constructor or SetTabIndex supplies it, which TabControlProxy does when it resolves a tab.
 */
namespace Rational.Test.Ft.Domain.Net.Wpf
{
    public class WpfTabControlSubitemInfo : WpfSubitemInfo
    {
        private int tabIndex = -1;

        public WpfTabControlSubitemInfo() { }

        public WpfTabControlSubitemInfo(int tabIndex)
        {
            this.tabIndex = tabIndex;
        }

        public int GetTabIndex()
        {
            return tabIndex;
        }

        public void SetTabIndex(int tabIndex)
        {
            this.tabIndex = tabIndex;
        }
    }
}
