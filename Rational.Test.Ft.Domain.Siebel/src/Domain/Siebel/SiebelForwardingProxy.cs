// SIEBEL
using Rational.Test.Ft.Domain.Siebel.Internal;
using System.Drawing;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test;
using Rational.Test.Ft.Sys;
using mshtml;
using Microsoft.Win32;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;


namespace Rational.Test.Ft.Domain.Siebel
{
  /// <summary>
  /// Window proxy that redirects hit tests to the Siebel object last seen by the Siebel domain.
  /// </summary>
  public class SiebelForwardingProxy : BaseProxy
  {
    private static FtDebug debug = new FtDebug("SiebelDomain");
    public SiebelForwardingProxy(Rational.Test.Ft.Domain.Pdf.PdfTestDomainImplementation domain, IChannel channel, IWinControl theTestObject) : base(domain, channel, theTestObject)
    {
      debug.Verbose("SiebelForwardingProxy created:" + GetObjectClassName());
    }

    /// <summary>
    /// Gets the child object at the specified point
    /// </summary>
    /// <param name="pt"></param>
    /// <returns></returns>
    public override object GetChildAtPoint(Point pt)
    {
        SiebelWrapperObject wrapperObj=null;
        SiebelTestDomainImplementation siebelDomain = Rational.Test.Ft.Sys.TestContext.GetRunningTestContext().FindDomainImplementation("Siebel") as SiebelTestDomainImplementation;
        // we're going to try to find a matching SiebelWrapperObject in our
        // object table.  If we can't we'll return a ControlWrapper itself.
        if (siebelDomain != null)
        {
          // The last HTML id is tried first, without a class name; the last ODS is the fallback.
          string htmlid=siebelDomain.LastHtmlID;
          if (htmlid!=null && htmlid.Length>0)
            wrapperObj = SiebelWrapperObject.GetFromId(htmlid, null, GetScreenRectangle()); 
          if (wrapperObj == null)
          {
            string ODS=siebelDomain.LastODS;
            if (ODS!=null && ODS.Length>0)
              wrapperObj = SiebelWrapperObject.Get (ODS, GetScreenRectangle());
          }
          // With no Siebel domain or no match, the base window hit test is used.
          if (wrapperObj != null)
            return siebelDomain.GetProxy(wrapperObj);
        }// we know about siebel wrapper object.. 
        // So now pass it to the baseclass for now..
        return base.GetChildAtPoint(pt);
    }

 }
}
