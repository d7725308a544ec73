using System;
using System.Collections;
using Rational.Test.Ft.Object.Map;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Object.Interfaces.SAP;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.SAP
{
	/**
	* This is the DomainProxy class for the SAP Gui domains. 
	**/
	public class SAPDomainProxy : DomainProxy
	{
		//---------------------------------------------
		// Object Data Members
		//---------------------------------------------

		private SAPTestDomainImplementation theSAPDomain;

		//---------------------------------------------
		// Constructors
		//---------------------------------------------
		public SAPDomainProxy(SAPTestDomainImplementation theDomain) : base(theDomain)
		{
			// The typed domain reference is kept so that the SAP-specific calls below can delegate
			// without casting.
			theSAPDomain = theDomain;
		}

		//---------------------------------------------
		// Public Methods
		//---------------------------------------------
		public override Hashtable GetTestDataTypes()
		{
			// A null return means this domain offers no test data types. Callers must handle null
			// and not expect an empty table.
			return null;
		}

		public override ITestData GetTestData(String testDataType)
		{
			return null;
		}
		
		public override ITestData UpdateTestData(String testDataType, ITestData testData)
		{
			// The test data is returned unchanged, with no update applied.
			return testData;
		}

		/**
		 * Get the set of recognition properties.
		 * @return null; this domain has no recognition properties.
		 */
		public override Hashtable GetRecognitionProperties() 
		{
			return null;
		}

		public override int GetRecognitionPropertyWeight(String propertyName) 
		{
			// Every property name is reported as not found, because the domain has no recognition
			// properties.
			throw new PropertyNotFoundException(propertyName);
		}

		public override Hashtable GetProperties() 
		{
			return null;
		}

		public override Hashtable GetStandardProperties() 
		{
			return null;
		}

		public override object GetProperty(String propertyName) 
		{
			throw new PropertyNotFoundException(propertyName);
		}

		public override void SetProperty(String propertyName, object Value) 
		{
			// Every property is read-only at the domain level, whatever the name or value.
			throw new PropertyAccessException(Rational.Test.Ft.Util.Message.Fmt("windomainproxy.setproperty"));
		}

		/**
		 * Determine if any object should be mapped.  
		 * Not expected to be called for this domain.
		 */
		public override bool ShouldBeMapped() 
		{
			// Throws on any call, so this must not be reached for SAP objects.
			throw new ApplicationException("NetDomainProxy.shouldBeMapped was called?");
		}

		/**
		 * Get proxy method events
		 * @returns a MethodSpecification object
		 */
		public MethodSpecification GetProxyEvents()
		{
			// Delegates to the SAP domain. Recording and stop handling below follow the same
			// pattern and add no steps of their own.
			return theSAPDomain.GetProxyEvents();
		}

		/**
		 * Called by the script engine prior to recording a new script.  This
		 * allows any initial setup necessary for this domain to record the new 
		 * script.
		 */
		public override void PrepareDomainsForRecording()
		{
			theSAPDomain.PrepareDomainsForRecording();
		}

		/**
		 * Prepare this domain to stop playback.  This will be called shortly before
		 * PreDestroy and before ready_to_stop.
		 * @PreCondition true
		 * @PostCondition true
		 */
		public override void PrepareToStop()
		{
			theSAPDomain.PrepareToStop();
		}

		/**
		 * The domain is ready to stop, so close all open windows.
		 * @PreCondition true
		 * @PostCondition report windows have been closed.
		 */
		public override void ReadyToStop()
		{
			theSAPDomain.ReadyToStop();
		}
	}
}
