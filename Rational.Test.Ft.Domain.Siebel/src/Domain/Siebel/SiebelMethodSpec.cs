using System.Drawing;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Script steps the Siebel proxies record beside their own.
	/// </summary>
	public class SiebelMethodSpec
	{
		/// <summary>
		/// The step that moves the focus to the control, in the applet of that ODS: the applet's
		/// SetActiveControl with the control's repository name.
		/// </summary>
		public static MethodSpecification MoveFocusMethod(SiebelObjectProxy control, string appletODS, ScriptCommandFlags flags)
		{
			ProxyTestObject applet = control.GetTestDomain().GetProxy(SiebelWrapperObject.Get(appletODS, new Rectangle()));
			return MethodSpecification.ProxyMethod(applet, "SetActiveControl", new object[] { ((SiebelWrapperObject)control.GetObject()).RepositoryName }, flags);
		}
	}
}
