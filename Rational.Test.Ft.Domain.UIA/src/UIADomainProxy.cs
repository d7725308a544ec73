/*
 * Base proxy for the UIA domain that exposes no properties of its own. Every table getter returns
 * null, and looking up a property or its recognition weight throws PropertyNotFoundException with
 * that name. Setting a property throws PropertyAccessException, and ShouldBeMapped throws
 * ApplicationException, so each subclass must override what it supports.
 */
namespace Rational.Test.Ft.Domain.UIA {
    using System;
    using System.Collections;
    using Rational.Test.Ft;
    using System.Windows.Automation;
    using Rational.Test.Ft.Util;
    

    /// <summary>
    /// Title: DomainProxy
    /// Description: Domain Proxy base class for UIA domain proxies.
    /// </summary>
    [System.Reflection.Obfuscation(
      ApplyToMembers = true, 
      Exclude = false,
      Feature = ("rename all"))]
    public class UIADomainProxy : DomainProxy {

		/// <summary>
		/// Passes the wrapped SUT object to DomainProxy unchanged.
		/// </summary>
		public UIADomainProxy(object theObjectInTheSUT) : base(theObjectInTheSUT) {
        }

		/// <summary>
		/// Callers get null rather than an empty table and must test for it before enumerating.
		/// </summary>
		public override Hashtable GetProperties() {
			return null;
        }

        public override object GetProperty(string propertyName) {
            throw new PropertyNotFoundException(propertyName);
        }

        public override Hashtable GetRecognitionProperties() {
			return null;
		}

        public override int GetRecognitionPropertyWeight(string propertyName) {
			throw new PropertyNotFoundException(propertyName);
        }

        public override Hashtable GetStandardProperties() {
            return null;
        }

        public override Hashtable GetTestDataTypes() {
			return null;
        }

        public override void SetProperty(string propertyName, object value) {
            throw new PropertyAccessException(Message.Fmt("netdomainproxy.setproperty"));
        }

        public override bool ShouldBeMapped() {
			//child classes need to override this to handle their own mapping
			throw new System.ApplicationException("UIADomainProxy.shouldBeMapped was called!");
		}

	}

}
