/*
 * Exposes an SAP GUI text field to the test framework by adding five field properties (max length,
 * numeric flag, caret position, required, highlighted) to those of the base component proxy. Reads
 * go through a switch that casts the wrapped object to GuiTextField, and any other name is passed
 * to the base proxy. Of the five, only the caret position can be set. The field also supplies its
 * test object class, a role and a descriptive name built from its Name property. For data-driven
 * tests it offers a SetText call seeded from the field's current text, but only while the field is
 * changeable.
 */
using System;
using Interop.SAPScripting;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;


namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// .NET proxy for an SAPGui text field
	/// </summary>
	public class SAPGuiTextFieldProxy : SAPGuiVComponentProxy
	{
		/// <summary>
		/// These five names are used as switch cases in GetProperty and SetProperty and as keys in
		/// GetProperties, so each must keep one spelling across all three.
		/// </summary>
		protected const string PROPERTY_MAXLENGTH = "MaxLength";
		protected const string PROPERTY_NUMERICAL = "Numerical";
		protected const string PROPERTY_CARETPOSITION = "CaretPosition";
		protected const string PROPERTY_REQUIRED = "Required";
		protected const string PROPERTY_HIGHLIGHTED = "Highlighted";

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="domain"></param>
		/// <param name="channel"></param>
		/// <param name="theTestObject"></param>
		public SAPGuiTextFieldProxy(SAPTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}


		/// <summary>
		/// Overrides TestObject
		/// </summary>
		/// <returns></returns>
		public override string GetTestObjectClassName()
		{
			return "SAPGuiTextTestObject";
		}


		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		public override string GetRole()
		{
			return PROPERTY_TEXT;
		}


		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		public override string GetDescriptiveName()
		{
			// A null or empty Name falls back to the class name, so an unnamed field is still
			// identified by GetObjectClassName().
			string labelName = (string)GetPropertyInternal(PROPERTY_NAME);
			if ((labelName == null) || (labelName.Length == 0))
			{
				labelName = GetObjectClassName();
			}

			return ProxyUtilities.GetIdentifier(labelName, 128);
		}


		/// <summary>
		/// Overrides TestObject.
		/// </summary>
		public override object GetProperty(string propertyName)
		{
			object propertyValue = null;

			switch (propertyName)
			{
				case PROPERTY_MAXLENGTH:
					// Each case casts the wrapped object to GuiTextField, so a wrapped object of
					// any other type throws InvalidCastException here.
					propertyValue = ((GuiTextField)theTestObject).MaxLength;
					break;
				case PROPERTY_NUMERICAL:
					propertyValue = ((GuiTextField)theTestObject).Numerical;
					break;
				case PROPERTY_CARETPOSITION:
					propertyValue = ((GuiTextField)theTestObject).CaretPosition;
					break;
				case PROPERTY_REQUIRED:
					propertyValue = ((GuiTextField)theTestObject).Required;

					break;
				case PROPERTY_HIGHLIGHTED:
					propertyValue = ((GuiTextField)theTestObject).Highlighted;

					break;

				default:
					propertyValue = base.GetProperty(propertyName);
					break;
			}

			// The field values and the base proxy's value both pass through ConvertProperty before
			// they are returned.
			return ConvertProperty(propertyValue);
		}

		/// <summary>
		/// Overrides TestObject
		/// </summary>
		/// <returns></returns>
		public override System.Collections.Hashtable GetProperties()
		{
			System.Collections.Hashtable table = base.GetProperties();
			// Hashtable.Add throws ArgumentException on a duplicate key, so the base table must
			// not already hold any of these five names.
			table.Add(PROPERTY_MAXLENGTH, GetPropertyInternal(PROPERTY_MAXLENGTH));
			table.Add(PROPERTY_NUMERICAL, GetPropertyInternal(PROPERTY_NUMERICAL));
			table.Add(PROPERTY_CARETPOSITION, GetPropertyInternal(PROPERTY_CARETPOSITION));
			table.Add(PROPERTY_REQUIRED, GetPropertyInternal(PROPERTY_REQUIRED));
			table.Add(PROPERTY_HIGHLIGHTED, GetPropertyInternal(PROPERTY_HIGHLIGHTED));

			return table;
		}


		/// <summary>
		/// Overrides TestObject
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="val"></param>
		public override void SetProperty(string propertyName, object val)
		{
			switch (propertyName)
			{
				// Any value whose ToString() parses as an Int32 is accepted. For example, the
				// string "5" and the int 5 both set the caret to 5. Non-numeric text throws
				// FormatException.
				case PROPERTY_CARETPOSITION:
					((GuiTextField)theTestObject).CaretPosition = Int32.Parse(val.ToString());
					break;
				case PROPERTY_MAXLENGTH:
				case PROPERTY_NUMERICAL:
				case PROPERTY_REQUIRED:
				case PROPERTY_HIGHLIGHTED:
					// The other four field properties are read-only. Setting one throws
					// PropertyAccessException naming the class and property joined by a dot.
					throw new PropertyAccessException(String.Format("{0}.{1}", GetObjectClassName(), propertyName));
				default:
					base.SetProperty(propertyName, val);
					break;
			}
		}

		/// <summary>
		/// Overrides TestObject
		/// </summary>
		/// <returns></returns>
		public override Rational.Test.Ft.Sys.MethodSpecification GetDataDrivableCommand()
		{
			// A field that cannot be changed returns null, so it yields no data-drivable command.
			if (!IsChangeable())
			{
				return null;
			}

			GuiTextField tf = theTestObject as GuiTextField;
			// The command calls this proxy's SetText with a datapool reference whose initial value
			// is the text now in the field.
			return Rational.Test.Ft.Sys.MethodSpecification.ProxyMethod(this, "SetText", Rational.Test.Ft.Sys.MethodSpecification.DatapoolRef(tf.Text));
		}

		/// <summary>
		/// SetCareetPosition
		/// </summary>
		public virtual void SetCaretPosition(int position)
		{
			((GuiTextField)theTestObject).CaretPosition = position;

		}
	}
}
