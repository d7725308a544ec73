using System;
using System.Collections;
namespace Rational.Test.Ft.Domain.Siebel{
	/// <summary>
	/// View proxy whose children are the declared child proxies plus one proxy per SiebViewApplets
	/// repository name not already among them.
	/// </summary>
	public class SiebViewProxy : SiebelObjectProxy
	{
		public SiebViewProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain,channel,theObject)
		{
		 	Log("SiebViewProxy created:" + GetObjectClassName());
		}

		override public string GetTestObjectClassName()
		{
			return SIEBVIEWOBJECT_CLASSNAME;
		}

		public override bool IsEnabled()
		{
			return true;	
		}

		public override bool IsShowing()
		{
			return true;	
		}

		/// <summary>
		/// A count of -1 (no wrapper or null reply) skips the loop, so only the base children are
		/// returned.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] proxyChildren = base.GetChildren();
			// Users might create SiebView Web proxy which usually has no SiebViewApplets children
			// or SiebView Control proxy with SiebViewApplets children object. We add SiebViewApplets 
			// object given by AppletCount (if any) to list.
			ArrayList coll = new ArrayList(proxyChildren);
			int appletsCount = GetClassCount("SiebViewApplets");
			for (int idx = 0; idx < appletsCount; idx++)
			{
				string appletName = GetRepositoryNameByIndex("SiebViewApplets",idx);
				if (appletName != null)
				{
					// User might have added the proxy objects already to children list. This is
					// very likely case for SiebView Control. So during automation user would have already
					// created the proxy (that mapped to correct underlying webobject).
					bool bIsPresent = false;
					// Compares by repository name only; a child that is not a SiebelObjectProxy
					// makes the cast yield null and this line throws.
					for(int proxyIdx = 0 ; proxyIdx < proxyChildren.Length ; proxyIdx++)
					{
						string proxyRepName = (proxyChildren[proxyIdx] as SiebelObjectProxy).GetRepositoryName();
						if ( proxyRepName != null &&  proxyRepName.Equals(appletName) )
						{	// if this child is already present just leave it
							bIsPresent = true;
						}
					}
					if (bIsPresent == false )
					{
						// Only names missing from the base children get a wrapper and proxy, so a
						// SiebView Control that already mapped an applet keeps that mapping.
						SiebelWrapperObject	webobjAppletExact = SiebelWrapperObject.AppendChild(theTestObject as SiebelWrapperObject,"SiebViewApplets",appletName);
						if (webobjAppletExact != null)
						{
							ProxyTestObject proxyApplet = domain.GetProxy((object) webobjAppletExact);
							coll.Add(proxyApplet);
						}
					}
				}
			}
			return (ProxyTestObject[]) coll.ToArray(typeof(ProxyTestObject));
		}

		// USed to get the count of subobjects
		public int GetClassCount(string ClassName)
		{
			SiebelWrapperObject webobj = theTestObject as SiebelWrapperObject;
			if (webobj == null)
			{
				Log("SiebView::GetClassCount testObj is null. returning");
				return -1;
			}

			// A non-null reply that is not a boxed int throws InvalidCastException here.
			object retval = Submit( webobj.ODS, "GetClassCount",new object[]{ClassName});
			if (retval == null)
				return -1;
			return (int)retval;
		}

		// Used to get the Repository name of the sub objects
		public string GetRepositoryNameByIndex(string ClassName, int Index)
		{
			SiebelWrapperObject webobj = theTestObject as SiebelWrapperObject;
			if (webobj == null)
			{
				Log("SiebView::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}

			object retval = Submit( webobj.ODS, "GetRepositoryNameByIndex", new object[]{ClassName,Index});
			if (retval == null)
				return null;
			return (string)retval;
		}

		// get the name of the sub object given the class name and UI name
		public string GetRepositoryName(string ClassName , string UIName)
		{
			SiebelWrapperObject webobj = theTestObject as SiebelWrapperObject;
			if (webobj == null)
			{
				Log("SiebView::GetRepositoryName testObj is null. returning");
				return null;
			}

			object retval = Submit( webobj.ODS, "GetRepositoryName", new object[]{ClassName,UIName});
			if (retval == null)
				return null;
			return (string)retval;			
		}

		// Gives the number of applets in this view. (The count also includes the hidden applets)
		public int AppletCount()
		{
			// Any version comparing at or below siebel77Version throws before the wrapper check,
			// so an older client never reaches the service call.
			int compareRes = compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version);
			if(compareRes <= 0)
			{
				string message = string.Format("AppletCount() API is supported only from Siebel 7.8 onwards for SiebView Control" , new object[0]);
				throw new SiebelInvalidMethodException(message);
			}
			SiebelWrapperObject webobj = theTestObject as SiebelWrapperObject;
			if (webobj == null)
			{
				Log("SiebView::GetRepositoryName testObj is null. returning");
				return -1;
			}

			// AppletCount takes no arguments, hence null instead of an argument array.
			object retval = base.Submit( webobj.ODS, "AppletCount", null);
			if (retval == null)
				return -1;
			return (int)retval;
		}
		
		// Returns the repository name of the active applet
		// <returns>repository name of the applet</returns>
		public string ActiveApplet()
		{
			int compareRes = compareVersion(SiebelWrapperObject.GetVersion(), siebel77Version);
			if(compareRes <= 0)
			{
				string message = string.Format("ActiveApplet() API is supported only from Siebel 7.8 onwards for SiebView Control" , new object[0]);
				throw new SiebelInvalidMethodException(message);
			}
			SiebelWrapperObject webobj = theTestObject as SiebelWrapperObject;
			if (webobj == null)
			{
				Log("SiebView::GetRepositoryName testObj is null. returning");
				return null;
			}

			object retval = base.Submit( webobj.ODS, "ActiveApplet", null);
			if (retval == null)
				return null;
			return (string)retval;
		}

		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}

		/// <summary>
		/// Shared by every instance and returned without copying, so a caller that edits the array
		/// changes the property list for all views.
		/// </summary>
		static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName" };
	}
}
