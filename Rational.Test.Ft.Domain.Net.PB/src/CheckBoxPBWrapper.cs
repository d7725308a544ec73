/*
 * Reads and writes the ThreeState, Checked and CheckState properties of a control held as a plain
 * object. Reads go through a helper lookup that may return null and fall back to false or
 * Unchecked. Writes find the property by name on the object's runtime type and set it through
 * reflection.
 */
using System.Windows.Forms;

namespace Rational.Test.Ft.Domain.Net.PB{
	public class CheckBoxPBWrapper
	{
		private object theTestObject;

		public CheckBoxPBWrapper(object testObject)
		{
			theTestObject=testObject;
		}

		public bool ThreeState
		{
			get
			{
				object retVal = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "ThreeState");
				// A null lookup result is read as false, so a control with no value behaves as a
				// two-state, unchecked box.
				return (retVal==null ? false:((bool)retVal));
			}
			set
			{
				theTestObject.GetType().GetProperty("ThreeState").SetValue(theTestObject, value, null);
			}
		}

		public bool Checked
		{
			get
			{
				object retVal = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "Checked");
				return (retVal==null ? false:((bool)retVal));
	
			}
			set
			{
				theTestObject.GetType().GetProperty("Checked").SetValue(theTestObject, value, null);
			}
		}

		public CheckState CheckState
		{
			get
			{
				object retVal = PBUtil.GetPowerBuilderPropertyValue(theTestObject, "CheckState");
				return (retVal==null ? CheckState.Unchecked : ((CheckState)retVal));
			}
			set
			{
				theTestObject.GetType().GetProperty("CheckState").SetValue(theTestObject, value, null);
			}
		}

	}
}
