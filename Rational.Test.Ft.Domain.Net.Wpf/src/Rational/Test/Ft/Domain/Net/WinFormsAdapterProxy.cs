/*
 * Represents a WinForms ContainerControl hosted inside WPF as a test object that is left out of
 * the object map and, when asked for its parent, looks for an object to report in its place.
 * Parent lookup tries three sources in order: a private _host field read by reflection, the result
 * of WpfHelper's lookup given the adapter's window handle, and finally the base proxy's own
 * parent.
 */
using System;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Rational.Test.Ft;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Windows;
using Rational.Test.Ft.Domain.Net.Wpf;

namespace Rational.Test.Ft.Domain.Net
{
	[ThreadingModel(ThreadingModel.STA)]
	public class WinFormsAdapterProxy : ControlProxy
	{
		private ContainerControl myTestObject = null;
		public WinFormsAdapterProxy(NetTestDomainImplementation domain, IChannel channel,
				object theTestObject) : base(domain, channel, theTestObject)
		{
			myTestObject = (ContainerControl) theTestObject;
		}
		public override bool ShouldBeMapped()
		{
			return false;
		}
		
		public override ProxyTestObject GetParent ()
		{
			if (FtDebug.DEBUG) debug.Debug("WinFormsAdapterProxy, GetParent.");
			object windowControl = null;
			try
			{
				// Reads the non-public instance field _host; if the type has no such field or the
				// read fails, the exception is only logged and the null result sends control on to
				// the next source.
				windowControl=myTestObject.GetType().InvokeMember("_host",BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField,null,myTestObject,new object[]{});
			}
			catch (Exception e)
			{
				if (FtDebug.DEBUG) debug.warning("WinFormsAdapterProxy, GetParent, exception getting _host from adapter."+e.Message+" : "+e.StackTrace);
			}
			if (windowControl==null)
			{
				if (FtDebug.DEBUG) debug.Debug("WinFormsAdapterProxy, GetParent, using wpf helper to get the control.");
				windowControl=WpfHelper.WpfControlAtThisWindowPoint(myTestObject.Handle);
			}
			if (windowControl!=null)
			{
				if (FtDebug.DEBUG) debug.Debug("WinFormsAdapterProxy, GetParent, found parent.");
				return domain.GetProxy(windowControl,channel);
			}
			 return base.GetParent();
		}

		public override ProxyTestObject[] GetChildren()
		{
			if (FtDebug.DEBUG) debug.Debug("WinFormsAdapterProxy, GetChildren:called for"+myTestObject.GetType().FullName);
			return base.GetChildren();
		}  
	}
}
