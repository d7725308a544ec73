/*
 * Reads and sets the value of a range control through its UI Automation RangeValuePattern. The
 * pattern is fetched again on each call, and the getters throw UnsupportedActionException when it
 * is missing. Two verification data types are offered only if the pattern exists: a property set
 * of the five range values and the current value as text. Other data types are passed to the base
 * class.
 */
using System.Collections;
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;


namespace Rational.Test.Ft.Domain.UIA
{
	public class RangeBaseProxy : ControlWithSubobjectsProxy
	{
		/// <summary>
		/// Keys for the two verification data types; GetTestData switches on these exact strings.
		/// </summary>
		protected const string TESTDATA_PROPERTIES = "RangeValues";
		protected const string TESTDATA_CURRENT = "Current Value"; 

		/// <summary>
		/// Descriptions are resolved through Message.Fmt once for each proxy instance, when it is
		/// built.
		/// </summary>
		protected readonly string TESTDATA_PROPERTIES_DESCRIPTION = Message.Fmt("wpf.rangebase.datavp_properties");
		protected readonly string TESTDATA_CURRENT_DESCRIPTION = Message.Fmt("flex.numericstepper.datavp_text");


		public RangeBaseProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject)
		{
		}

		/// <summary>
		/// The two range types are added only when the pattern is available now, so a control
		/// without it offers just the base types.
		/// </summary>
		public override Hashtable GetTestDataTypes() 
		{
			Hashtable table = base.GetTestDataTypes();
			
			object pattern;
			if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern))
			{
				table.Add(TESTDATA_PROPERTIES, TESTDATA_PROPERTIES_DESCRIPTION);
				table.Add(TESTDATA_CURRENT, TESTDATA_CURRENT_DESCRIPTION);
			}
		    else
			{
				if (FtDebug.DEBUG)
					debug.debug("RangeValuePattern is not supported by control " + this.myTestObject.Current.ControlType.ProgrammaticName);
			}
			
			return table;
		}
		
		public override ITestData GetTestData( string testDataType )
		{

			// This default object is only filled in by the properties case. The other cases
			// replace it with a new one.
			ITestData data = new TestData();
			
			switch (testDataType)
			{
				case TESTDATA_PROPERTIES:
				{
					// The five values are read one by one, so a missing pattern stops at Maximum
					// with UnsupportedActionException before the data is set.
					MaskedPropertySet propSet = new MaskedPropertySet();
					propSet.AddProperty("Maximum", GetMaximum(), false);
					propSet.AddProperty("Minimum", GetMinimum(), false);
					propSet.AddProperty("LargeChange", GetLargeChange(), false);
					propSet.AddProperty("SmallChange", GetSmallChange(), false);
					propSet.AddProperty("Value", GetValue(), false);
					data.SetData(propSet);
					break;
				}
				case TESTDATA_CURRENT:		
				{
					// Uses double.ToString under the current culture, so 42.5 may show as "42,5"
					// under a comma-decimal culture.
					data = new TestDataText( this.GetValue().ToString() );
					break;
				}
				default:
				{
					data = base.GetTestData(testDataType);
					break;
				}
			}
			
			return data;
		}
		
		public virtual bool IsReadOnly()
		{
			object pattern;
			if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern))
			{
				return ((RangeValuePattern)pattern).Current.IsReadOnly;
			}
			else
			{
				throw new UnsupportedActionException("Cannot get maximum range for : " + myTestObject.Current.ControlType.ProgrammaticName);
			}
		}
		
		/// <summary>
		/// The value is read fresh from the pattern, with no caching, so it reflects the control at
		/// the moment of the call.
		/// </summary>
		public virtual double GetValue()
		{
			object pattern;
			if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern))
			{
				return ((RangeValuePattern)pattern).Current.Value;
			}
			else
			{
				throw new UnsupportedActionException("Cannot get Value for : " + myTestObject.Current.ControlType.ProgrammaticName);
			}
			
		}
		
		/// <summary>
		/// The enabled check comes first, so a disabled control fails with
		/// UnableToPerformActionException before the pattern is examined.
		/// </summary>
		public virtual void SetValue(double value)
		{
			if (!IsEnabled())
			{
				throw new UnableToPerformActionException(Message.Fmt("win.combobox.disabled"));
			}

			object pattern;
			if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern))
			{
				((RangeValuePattern)pattern).SetValue(value);
			}
			else
			{
				throw new UnsupportedActionException("Cannot set Value for : " + myTestObject.Current.ControlType.ProgrammaticName);
			}
			
		}
		
		/// <summary>
		/// Like the other getters, this one fetches the pattern again and throws rather than return
		/// a default when it is missing.
		/// </summary>
		public virtual double GetSmallChange()
		{
			object pattern;
			if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern))
			{
				return ((RangeValuePattern)pattern).Current.SmallChange;
			}
			else
			{
				throw new UnsupportedActionException("Cannot get SmallChange for : " + myTestObject.Current.ControlType.ProgrammaticName);
			}
		}

		public virtual double GetLargeChange()
		{
			object pattern;
			if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern))
			{
				return ((RangeValuePattern)pattern).Current.LargeChange;
			}
			else
			{
				throw new UnsupportedActionException("Cannot get LargeChange for : " + myTestObject.Current.ControlType.ProgrammaticName);
			}
		}
               
		public virtual double GetMaximum()
		{
			object pattern;
			if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern))
			{
				return ((RangeValuePattern)pattern).Current.Maximum;
			}
			else
			{
				throw new UnsupportedActionException("Cannot get Maximum range for : " + myTestObject.Current.ControlType.ProgrammaticName);
			}
		}

		public virtual double GetMinimum()
		{
			object pattern;
			if (myTestObject.TryGetCurrentPattern(RangeValuePattern.Pattern, out pattern))
			{
				return ((RangeValuePattern)pattern).Current.Minimum;
			}
			else
			{
				throw new UnsupportedActionException("Cannot get Minimum range for : " + myTestObject.Current.ControlType.ProgrammaticName);
			}

		}
	}
}
