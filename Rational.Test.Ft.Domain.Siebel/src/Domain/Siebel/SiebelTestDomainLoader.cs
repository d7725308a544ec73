using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;

/// <summary>
/// Test Domain Loader Class for Siebel domain.  Follows singleton pattern.
/// This class is used during runtime alone, as the design time loader use IL node to load.
/// </summary>

namespace  Rational.Test.Ft.Domain.Siebel
{
  public class SiebelTestDomainLoader
  {
    public const string SIEBEL_DOMAIN_NAME = "Siebel";

    //SDC vars
    static TestContext testCtx;
	static int m_refCount=0;
	static FtDebug debug = new FtDebug ("SiebelDomain");

	/// <summary>
	/// Only the first Load adds the domain and arms the timeout flag. Every call raises the
	/// reference count, so each Load must be paired with an Unload.
	/// </summary>
	public static void Load()
	{
		if (testCtx == null)  
		{ 
			testCtx = TestContext.GetRunningTestContext();
		}

		if (testCtx.FindDomainImplementation(SIEBEL_DOMAIN_NAME) == null) 
		{
			debug.Verbose("Load, REAL Loading siebel domain : RefCount: {0}", m_refCount);
			testCtx.AddDomainImplementation(new SiebelTestDomainImplementation());
			SiebelTestDomainImplementation.SetSiebApplicationTimeOut(true);
		}
		m_refCount++;
		debug.Verbose("Load, Loading siebel domain : RefCount: {0}", m_refCount);
	}

    public static void Unload()
    {
		// The last Unload clears the timeout flag and deletes the test context. Extra Unload calls
		// push the count below zero, and the context is dropped only while it is still set.
		m_refCount--;
		if (m_refCount<1 && testCtx!=null)
		{
			debug.Verbose("Unload(), REAL Unloading siebel domain : RefCount:{0}", m_refCount);
			SiebelTestDomainImplementation.SetSiebApplicationTimeOut(false);
			TestContext.Delete(); 
			testCtx=null;
		}
		debug.Verbose("Unload(), Unloading siebel domain : RefCount:{0}", m_refCount);
    }
  }

}
