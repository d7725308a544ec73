/*
 * Represents a Siebel task step as an always-enabled, always-showing "Frame" whose text data is
 * its UIName. GetChildren adds applets to the children from the base class. It asks the target
 * through GetClassCount how many "SiebViewApplets" exist, fetches each one's repository name with
 * GetRepositoryNameByIndex, and creates wrapper children only for names no base child already has.
 * Those helpers reach the target through Submit on the wrapper's ODS and return -1 or null on a
 * missing wrapper or a null result.
 */
using System;
using System.Collections;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;


namespace Rational.Test.Ft.Domain.Siebel
{
	public class SiebTaskStepProxy : SiebelObjectProxy
	{
		protected readonly string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("siebel.taskstep.datavp_text");
		
		public SiebTaskStepProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject) 
			{
				Log("SiebTaskStepProxy created:" + this.GetObjectClassName());
			}

		/// <summary>
		/// Property names reported for task steps; shared static array returned as is by
		/// GetPropertyNames.
		/// </summary>
		private static object[] m_properties = new object[] {
			"ActiveApplet", "AppletCount","ClassName", "RepositoryName", "TaskStepTitle", "TaskViewTitle", "UIName"
		};

		public override string GetTestObjectClassName() 
		{
			return SIEBTASKSTEPOBJECT_CLASSNAME;
		}
		
		public override string GetRole() 
		{
			return "Frame";
		}

		public override bool IsEnabled() 
		{
			return true;
		}

		public override bool IsShowing() 
		{
			return true;
		}

		public override ProxyTestObject[] GetChildren() 
		{
			// The base children are scanned by repository name below so applets they already cover
			// are not added twice.
			ProxyTestObject[] baseChildren = base.GetChildren();
			// add SiebViewApplets
			ArrayList list = new ArrayList( baseChildren);
			// Holds the applet count; -1 from a missing wrapper or null result makes the loop run
			// zero times.
			int color = GetClassCount( "SiebViewApplets" );
			for (int i = 0; i < color; i++) 
			{
				// A null name from the target skips that index without adding anything.
				string repName = GetRepositoryNameByIndex ("SiebViewApplets",i);
				if(repName != null)
				{
					bool found = false;
					for (int j = 0; j < baseChildren.Length; j++) 
					{
						// Each base child must be a SiebelObjectProxy or this cast throws; the
						// scan does not stop at the first match.
						string repNameX = ((SiebelObjectProxy)baseChildren[j]).GetRepositoryName();
						if(repNameX != null && repNameX.Equals(repName))
						{
							found = true;
						}
					}
					if(!found)
					{
						
						// This hard cast is reached only after GetClassCount returned a positive
						// count, which requires theTestObject to be a SiebelWrapperObject.
						SiebelWrapperObject so = SiebelWrapperObject.AppendChild ((SiebelWrapperObject)theTestObject, "SiebViewApplets", repName);
						if(so != null)
						{
							ProxyTestObject pto = domain.GetProxy(so);
							list.Add(pto);
						}
					}
				}
			}			
				// Example: base children named A and B, target applets A, B, C gives the base
				// children followed by a proxy for C.
				return (ProxyTestObject[]) list.ToArray( typeof(ProxyTestObject) );	// cast ArrayList to []
		}
		
		#region Siebel 6.3 Properties/Methods

		/// <summary>
		/// Same Submit-based query as on the task proxy, but issued against this step's own ODS.
		/// </summary>
		public int GetClassCount( string ClassName)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebTaskStep::GetClassCount testObj is null. returning");
				return -1;
			}
			
			object result = this.Submit(so.ODS, "GetClassCount", ClassName );
			if (result == null)
			{
				return -1;
			}
			return (int)result;
		}
		
		public string GetRepositoryNameByIndex( string ClassName, int Index)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebTaskStep::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			
			object result = this.Submit(so.ODS, "GetRepositoryNameByIndex", ClassName, Index );
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}

		public string GetRepositoryName( string ClassName, string UIName)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebTaskStep::GetRepositoryName testObj is null. returning");
				return null;
			}
			
			object result = this.Submit(so.ODS, "GetRepositoryName", ClassName, UIName);
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}
		
		#endregion  // Siebel 6.3 Properties/Methods endregion

		/// <summary>
		/// Offers only the text data type, described by this class's own message key.
		/// </summary>
		public override Hashtable GetTestDataTypes()
		{
			return new HashtableEx {{TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION}};
		}

		public override ITestData GetTestData(string testDataType)
				{
					return new TestDataText(GetProperty("UIName").ToString());
				}

		protected override object[] GetPropertyNames() 
			{
				return m_properties;
			}
	}
}
