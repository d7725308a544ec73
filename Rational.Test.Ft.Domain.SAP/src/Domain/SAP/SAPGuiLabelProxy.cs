/*
 * Exposes a SAP label as a text test object. It reports the recognition properties listed for its
 * class, with their weights, and adds four extra entries to the base property set. Both
 * recognition methods first look up attributes by the object class name, then walk up the wrapped
 * object's base types until the attributes manager returns a table, and throw if none is found.
 * Text cannot be set; only the caret can be moved, by invoking the SAP object's setter by name.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Proxy class representing the GuiLabel
	/// </summary>
	public class SAPGuiLabelProxy : SAPGuiVComponentProxy
	{

		/// <summary>
		/// Extra property names that GetProperties adds; their values are read through
		/// GetPropertyInternal, not through a switch in this class.
		/// </summary>
		protected const string PROPERTY_MAXLENGTH = "MaxLength";
		protected const string PROPERTY_NUMERICAL = "Numerical";
		protected const string PROPERTY_CARETPOSITION = "CaretPosition";
		protected const string PROPERTY_HIGHLIGHTED = "Highlighted";

		/// <summary>
		/// Constructor that accepts test object reference
		/// </summary>
		/// <param name="theTestObject"></param>
		public SAPGuiLabelProxy( SAPTestDomainImplementation domain, IChannel channel, object theTestObject ) : base ( domain, channel , theTestObject)
		{
		}

		public override string GetTestObjectClassName()
		{
			// Scripts see a label as a SAPGuiTextTestObject, while GetRole reports it as Label.
			return "SAPGuiTextTestObject";
		}

        public override string GetRole()
        {
            return "Label";
        }
		/// <summary>
		/// Get the proxy properties that identify unique objects
		/// </summary>
		public override Hashtable GetRecognitionProperties()
		{
			string domainName = ((TestDomain)domain).GetName();
			Hashtable recattrs = Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(this.GetObjectClassName(), domainName);
			if (recattrs == null)
			{
				// The fallback starts at the wrapped object's base type and stops once a table is
				// found, or after the last base type, when BaseType becomes null.
				Type curType = theTestObject.GetType().BaseType;
				while (curType != null)
				{
					recattrs = Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(curType.FullName, domainName);
					if (recattrs != null)
						break;
					curType = curType.BaseType;
				}
				if (recattrs == null)
					throw new Object.Library.RecognitionAttributesManagerException( 
						"Recognition Attributes of class "+ this.GetObjectClassName() + 
						" are not found");
			}
			HashtableEx recprops = new HashtableEx();
			IEnumerator keysEnum = recattrs.Keys.GetEnumerator();
			while (keysEnum.MoveNext())
			{
				string propname = (string) keysEnum.Current;
				try
				{
					// Properties that throw PropertyNotFoundException are skipped, so the result
					// can hold fewer keys than the attribute table.
					recprops.Put(propname, GetProperty(propname));
				}
				catch(PropertyNotFoundException)
				{}
			}
			return recprops;

		}

		/// <summary>
		/// Gets the recognition property weights
		/// </summary>
		/// <param name="propertyName">The property name</param>
		/// <returns>the wieghts of the property</returns>
		public override int GetRecognitionPropertyWeight(String propertyName)
		{
			// A null or blank name gives weight 0 without any attribute lookup.
			if (propertyName == null || propertyName.Trim().Length == 0)
				return 0;

			String domainName = ((TestDomain)domain).GetName();
			Hashtable attrs = Rational.Test.Ft.Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(
																					this.GetObjectClassName(), domainName);
			if (attrs == null)
			{
				Type curType = theTestObject.GetType().BaseType;
				while (curType != null)
				{
					attrs = Rational.Test.Ft.Object.Library.RecognitionAttributesManager.GetRecognitionAttributes(curType.FullName, domainName);
					if (attrs != null)
						break;
					curType = curType.BaseType;
				}
				if (attrs == null)
					throw new Object.Library.RecognitionAttributesManagerException( 
						"Unable to find the recognition properties of class" + this.GetObjectClassName() + propertyName + " properties weight");
			}

			// Weights are stored as strings: an entry of "90" returns 90, while a missing or blank
			// entry falls through to the exception below.
			String weightStr = (String) attrs[propertyName];
			if (weightStr != null && weightStr.Trim().Length > 0)
				return int.Parse(weightStr);

			throw new Object.Library.RecognitionAttributesManagerException( 
							"Unable to find the recognition properties for class" + this.GetObjectClassName() + propertyName + 
							" properties weight");
		}

		/// <summary>
		/// Gets all the properties of a test object
		/// </summary>
		/// <returns>a hashtable containing the properties</returns>
		public override Hashtable GetProperties()
		{
			Hashtable retVal = base.GetProperties();
			// Hashtable.Add throws on a duplicate key, so the base set must not already contain
			// any of these four names.
			retVal.Add(PROPERTY_MAXLENGTH, GetPropertyInternal(PROPERTY_MAXLENGTH));
			retVal.Add(PROPERTY_NUMERICAL, GetPropertyInternal(PROPERTY_NUMERICAL));
			retVal.Add(PROPERTY_CARETPOSITION, GetPropertyInternal(PROPERTY_CARETPOSITION));
			retVal.Add(PROPERTY_HIGHLIGHTED, GetPropertyInternal(PROPERTY_HIGHLIGHTED)); 
			return retVal;
		}

        public override void SetText(string text)
        {
            // Label text cannot be set here; every SetText call throws.
            throw new UnsupportedMethodException(this.GetObjectClassName(), "SetText");
        }

		public void SetCaretPosition(int position)
		{
			// The new position is passed as the single argument to the SAP object's CaretPosition
			// setter, which is called by name.
			Invoke("set_CaretPosition", null, new object[] { position });
		}
	}
}
