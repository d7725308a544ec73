using System.Windows.Automation;

using Rational.Test.Ft.Util;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.UIA
{
    /// <summary>
    /// An interface that should be implemented by any proxy whose test object
    /// has an internal nested control.
    /// </summary>
    public interface INestedControl
    {
        /// <summary>
        /// Returns the proxy that should stand in for this control's inner nested control.
        /// </summary>
        ProxyTestObject UseNestedProxyForControl();
    }
}
