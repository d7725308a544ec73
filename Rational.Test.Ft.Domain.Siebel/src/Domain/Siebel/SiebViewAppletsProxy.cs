/*
 * Drives the collection of applets in a Siebel view through the object wrapper: each call submits
 * a named command with an applet name or index to the wrapper's ODS handle and casts the reply.
 * Select and GetUIName first confirm the name with IsExists and throw SiebelItemNotFoundException
 * if it is not found. GetRepositoryNameByIndex checks the index against the Count property.
 * Recording produces a Select on the ActiveApplet value as a datapool reference.
 */
using System;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Proxy for the Siebel view applets collection.
	/// </summary>
	public class SiebViewAppletsProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Names reported through GetPropertyNames; Count is also read by GetRepositoryNameByIndex.
		/// </summary>
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName", "Count", "ActiveApplet"};

		public SiebViewAppletsProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject)
		{
			Log("SiebViewAppletsProxy created:" + GetObjectClassName());
		}

		public override string GetTestObjectClassName()
		{
			return SIEBVIEWAPPLETSOBJECT_CLASSNAME;
		}

		public override string GetRole()
		{
			return "Applet";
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
		/// Falls back to "" when ActiveApplet is absent or not a string.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			// return the Select of Active Applet if present..
			string activeApplet = GetProperty("ActiveApplet") as string;
			if(activeApplet == null)
				activeApplet = "";

			// Upon playback, we want to call this object function Select() on the 
			// corresponding test object and pass in the datapool 
			// value specified as datapool-ref

			return MethodSpecification.ProxyMethod(this, "Select", new object[] {MethodSpecification.DatapoolRef(activeApplet)});
			
		}

		public void Select(string AppletName)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebViewApplets::Select testObj is null. returning");
				return;
			}

			if(!IsExists(AppletName))
				throw new SiebelItemNotFoundException(string.Format("SiebViewApplet.Select(\"{0}\"), Applet item \"{0}\" is not valid", AppletName));


			this.Submit(objWrapper.ODS, "Select", new object[]{AppletName});
		}

		/// <summary>
		/// Returns false when the wrapper is missing or the reply is null; any other reply is
		/// unboxed as bool.
		/// </summary>
		public bool IsExists(string AppletName)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebViewApplets::IsExists testObj is null. returning");
				return false;
			}
			

			object result = this.Submit(objWrapper.ODS, "IsExists", new object[]{AppletName});

			if(result == null)
				return false;
		
			return (bool) result;
		}

		/// <summary>
		/// Unlike GetUIName, no existence check is made here; a null reply gives null.
		/// </summary>
		public string GetRepositoryName(string AppletUIName)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebViewApplets::GetRepositoryName testObj is null. returning");
				return null;
			}

			object result = this.Submit(objWrapper.ODS, "GetRepositoryName", new object[]{AppletUIName});

			if(result == null)
				return null;
		
			return (string) result;
		}

		public string GetUIName(string AppletRepName)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebViewApplets::GetUIName testObj is null. returning");
				return null;
			}

			if(!IsExists(AppletRepName))
				throw new SiebelItemNotFoundException(string.Format("SiebViewApplet.GetUIName(\"{0}\"), Applet item \"{0}\" is not valid", AppletRepName));
			
			object result = this.Submit(objWrapper.ODS, "GetUIName", new object[]{AppletRepName});

			if(result == null)
				return null;
		
			return (string) result;
		}

		/// <summary>
		/// AppletIndex is zero-based. Count goes through Convert.ToInt32, so a null property reads
		/// as 0 and every index is rejected. For example, Count 3 accepts 0 to 2, and the message
		/// for index 3 names the range [0..2].
		/// </summary>
		public string GetRepositoryNameByIndex(int AppletIndex)
		{
			SiebelWrapperObject objWrapper = theTestObject as SiebelWrapperObject;
			
			if(objWrapper == null)
			{
				Log("SiebViewApplets::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}


			int count = Convert.ToInt32(GetProperty("Count"));
			if(AppletIndex < 0 || AppletIndex >= count)
				throw new SiebelItemNotFoundException(string.Format("SiebViewApplet.GetRepositoryNameByIndex({0}), Index {0} is not valid; Valid range is [0..{1}];", AppletIndex, count-1));

			object result = this.Submit(objWrapper.ODS, "GetRepositoryNameByIndex", new object[]{AppletIndex});

			if(result == null)
				return null;
		
			return (string) result;
		}



		protected override object[] GetPropertyNames()
		{
			return m_properties;
		}
	}
}
