/*
 * Names the two axes passed to the pixel and unit conversions in UtilityWrapper.
 */
using System.Windows.Forms;
using Rational.Test.Ft.Util;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.PB {
	public enum Axis {
		X, Y
	}
}
