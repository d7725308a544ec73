/*
 * Lets the test domain treat a Siebel task object as a "Frame" that is always enabled and always
 * showing, and whose verification data is its UIName text. Its property names come from one static
 * list. The three query helpers send named requests through Submit to the wrapped object's ODS.
 * They return -1 or null when the test object is not a SiebelWrapperObject or the request gives
 * back null.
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
	public class SiebTaskProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Description paired with TESTDATA_TEXT in GetTestDataTypes, looked up once per instance
		/// through Message.Fmt.
		/// </summary>
		protected readonly string TESTDATA_TEXT_DESCRIPTION = Message.Fmt("siebel.task.datavp_text");
		
		public SiebTaskProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject) 
			{
				Log("SiebTaskProxy created:" + this.GetObjectClassName());
			}
		
		public override string GetTestObjectClassName() 
		{
			return SIEBTASKOBJECT_CLASSNAME;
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

		#region Siebel 6.3 Properties/Methods

		public override Hashtable GetTestDataTypes()
		{
			Log("GetTestDataTypes -");
			// Only the text data type is offered, so GetTestData never checks which type it was
			// asked for.
			return new HashtableEx {{TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION}};
		}
		
		public override ITestData GetTestData(string testDataType)
			{
				// Whatever type is requested, the result is built from the UIName property
				// converted with ToString.
				return new TestDataText(GetProperty("UIName").ToString());
			}

		public int GetClassCount( string ClassName)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			// The as-cast gives null for any other kind of test object; -1 then stands for "no
			// count" to callers.
			if( so == null)
			{
				Log("SiebTask::GetClassCount testObj is null. returning");
				return -1;
			}
			
			object result = this.Submit(so.ODS, "GetClassCount", ClassName );
			if (result == null)
			{
				return -1;
			}
			// Unboxing cast: the target must return a boxed int here, or an InvalidCastException
			// is thrown.
			return (int)result;
		}
		
		public string GetRepositoryNameByIndex( string ClassName, int Index)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebTask::GetRepositoryNameByIndex testObj is null. returning");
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
				Log("SiebTask::GetRepositoryName testObj is null. returning");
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
		/// Static array shared by every instance and handed out directly by GetPropertyNames, so
		/// callers see the same array object.
		/// </summary>
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName"};
		
		protected override object[] GetPropertyNames() 
			{
				return m_properties;
			}
	}
}
