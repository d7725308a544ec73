namespace Rational.Test.Ft.Domain
{
	/// <summary>
	/// How a proxy's calls may be run, as its [ThreadingModel] attribute says. The proxies of the
	/// parts name it in several spellings; all of them are here.
	/// </summary>
	public enum ThreadingModel
	{
		STA,
		STAThread,
		SINGLE_THREADED,
		Main,
		Free,
		MultiThreaded,
		NETTHREADED,
		JOM,
		DEDICATED,
		AVOID_RECORD_PLAYBACK
	}
}
