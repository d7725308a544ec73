using System.Windows.Forms;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net
{
    /// <summary>
    /// SubitemInfo for the header in the top left corner of the DataGridView control
    /// </summary>
    public class TopLeftHeaderSubitemInfo : DataGridSubitemInfo
    {
        /// <summary>
        /// Constructor for TopLeftHeaderSubitemInfo
        /// </summary>
        public TopLeftHeaderSubitemInfo()
        {
        }
    }
}
