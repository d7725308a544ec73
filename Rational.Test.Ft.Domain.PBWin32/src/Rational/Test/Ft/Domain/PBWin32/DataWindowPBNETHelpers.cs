using System.Windows.Forms;

using Rational.Test.Ft.Sys.Graphical;
using Rational.Test.Ft.Script;



namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// Represents the PowerBuilder DataWindow property delegate for 'get' property
	/// </summary>
	public delegate object DWItemGetPropertyDelegate (DataWindowItem obj);
	/// <summary>
	/// Represents the PowerBuilder DataWindow property delegate for 'set' property
	/// </summary>
	public delegate void DWItemSetPropertyDelegate (DataWindowItem obj, object propertyValue);

}
