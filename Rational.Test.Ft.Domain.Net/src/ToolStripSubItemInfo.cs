using System.ComponentModel;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net
{
    /// <summary>
    /// SubItemInfo for the ToolStripItem that is a subitem of a larger
    /// menu.
    /// </summary>
    public class ToolStripSubItemInfo: SubitemInfo
    {
        /// <summary>
        /// Stays null until SetNetControl is called, so GetNetControl returns null before that.
        /// </summary>
        private Component component;
        /// <summary>
        /// Defaults to false, so an instance counts as a described-object child until
        /// SubItemHandled is set.
        /// </summary>
        private bool subitemType;

        /// <summary>
        /// Constructor for ToolStripSubItemInfo
        /// </summary>
        public ToolStripSubItemInfo()
        {
        }

        /// <summary>
        /// Returns the component that this subitemInfo represents
        /// </summary>
        /// <returns></returns>
        public Component GetNetControl()
        {
            return this.component;
        }

        /// <summary>
        /// Handled/sent as a subitem .i.e. not sent as a 
        /// described object child under its owning control/"parent"
        /// </summary>
        public bool SubItemHandled
        {
            get
            {
                return this.subitemType;
            }
            set
            {
                this.subitemType = value;
            }
        }

        /// <summary>
        /// Sets the component that this subitemInfo represents
        /// </summary>
        /// <param name="component">A ToolStripItem instance</param>
        public void SetNetControl(Component component)
        {
            // Any Component is stored as is, with no type check or null check.
            this.component = component;
        }
    }
}
