/*
 * Domain-level proxy for the Siebel domain that exposes no test data, recognition properties or
 * properties. Collection getters return a new, empty HashtableEx on each call. Single-property
 * lookups throw PropertyNotFoundException, and SetProperty always throws PropertyAccessException.
 */
using System;
using System.Collections;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.Siebel
{
  public class SiebelDomainProxy : DomainProxy
  {
    public SiebelDomainProxy( object theObjectInTheSUT ) : base(theObjectInTheSUT)
    {
    }
    public override Hashtable GetTestDataTypes()
    {
      return new HashtableEx();
    }

    public override ITestData GetTestData (String testDataType)
    {
      return null;
    }

    public override ITestData UpdateTestData(String testDataType, ITestData testData)
    {
      // The given test data is returned unchanged, with no update applied.
      return testData;
    }
    
    public override Hashtable GetRecognitionProperties() 
    {
      return new HashtableEx();
    }

    public override int GetRecognitionPropertyWeight(String propertyName)
    {
      throw new PropertyNotFoundException(propertyName);
    }

    public override Hashtable GetProperties()
    {
      return new HashtableEx();
    }
    
    public override Hashtable GetStandardProperties() 
    {
      return new HashtableEx();
    }

    public override object GetProperty(String propertyName)
    {
      throw new PropertyNotFoundException(propertyName);
    }

    public override void SetProperty(String propertyName, object Value)
    {
      throw new PropertyAccessException(Rational.Test.Ft.Util.Message.Fmt("Siebeldomainproxy.setproperty"));
    }

    public override bool ShouldBeMapped()
    {
      // Throws instead of answering, so callers must never ask this proxy whether it should be
      // mapped.
      throw new ApplicationException("Siebeldomainproxy.shouldBeMapped was called?");
    }

    public override bool HasImageVPSupport ()
    {
      // Image verification points are not offered for this domain.
      return false;
    }
  }
}
