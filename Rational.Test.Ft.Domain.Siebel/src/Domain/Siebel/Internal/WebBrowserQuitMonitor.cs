using Interop.Shdocvw;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Siebel.Internal
{
	/// <summary>
	/// Monitors WebBrowser quit event on an instance of 'IWebBrowser2' COM object.
	/// </summary>
	internal class WebBrowserQuitMonitor 
	{
		static FtDebug debug = new FtDebug("SiebelDomain");
		private DWebBrowserEvents2_Event m_browser;
        private SiebelCASListener m_casListener;

    }
}
