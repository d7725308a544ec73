using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Value;
using System.Windows.Interop;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy for attaching to the System.Windows.Interop.Hwnd object.
	/// </summary>
	[ThreadingModel( ThreadingModel.STA )]
	public class HwndHostProxy : FrameworkElementProxy
	{
		/// <summary>
		/// HwndHostProxy constructor
		/// </summary>
		public HwndHostProxy( NetTestDomainImplementation domain, IChannel channel, object theTestObject )
			: base( domain, channel, theTestObject )
		{
		}

		/// <summary>
		/// This proxy object should be mapped
		/// </summary>
		/// <returns>True</returns>
		public override bool ShouldBeMapped()
		{
			// Always mapped, so the hosted native window can be recorded against this element.
			return true;
		}

		/// <summary>
		/// Create a proxy for each cross domain object and return them as an array.
		/// </summary>
		/// <returns></returns>
		public override ProxyTestObject[] GetChildren()
		{
			// desc is built but never used; the children come only from the cross-domain proxies
			// for the hosted window handle.
			Rational.Test.Ft.Domain.DescribedObjectReference desc = new Rational.Test.Ft.Domain.DescribedObjectReference("CrossDomainContainer");
			HwndHost myObj = (HwndHost)this.theTestObject;

			//create cross domain proxies
			ProxyTestObject[] proxies = domain.GetCrossDomainProxies(myObj.Handle);
			return proxies;
		}

		/// <summary>
		/// Returns the first cross domain proxy object found at the specified point.
		/// </summary>
		/// <param name="pt">point in the object where the proxy object should exist.</param>
		/// <returns>Cross domain Proxy or null if no object is found at the specified point</returns>
		public override object GetChildAtPoint(DPoint pt)
		{
			Rational.Test.Ft.Domain.DescribedObjectReference desc = new Rational.Test.Ft.Domain.DescribedObjectReference("CrossDomainContainer");
			HwndHost myObj = (HwndHost)this.theTestObject;

			//create cross domain proxies
			ProxyTestObject[] proxies = domain.GetCrossDomainProxies(myObj.Handle);
			if (proxies.Length > 0)
			{
				return proxies[0];
			}
			return null;
		}
	}
}
