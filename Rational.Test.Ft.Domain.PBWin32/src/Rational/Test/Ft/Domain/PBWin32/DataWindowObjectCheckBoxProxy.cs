using System;
using System.Collections;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Script;
namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// DataWindowObjectCheckBoxProxy - Proxy for the individual GUI elments
	/// Only CheckBox and PushButton are supported out of the box.
	/// </summary>
	public class DataWindowObjectCheckBoxProxy : DataWindowObjectBaseProxy
	{
		/// <summary>
		/// Each subclass keeps its own trace channel under a separate name.
		/// </summary>
		private static FtDebug debug = new FtDebug("DWCheckBoxProxy");
		protected const string TESTDATA_STATE		= "state";
		protected const string PROPERTY_CHECKED	= "checked";

		protected string TESTDATA_STATE_DESCRIPTION = Message.Fmt ("wpf.expander.datavp_state");

		/// <summary>
		/// The Constructor
		/// </summary>
		/// <param name="theDomain"></param>
		/// <param name="theChannel"></param>
		/// <param name="theTestObject"></param>
		/// <param name="dwo"></param>
		public DataWindowObjectCheckBoxProxy (PdfTestDomainImplementation theDomain,
			IChannel theChannel,
			IWinControl theTestObject,
			DataWindowObject dwo)
			: base (theDomain, theChannel, theTestObject, dwo)
		{
			// Role and class index are set on the shared element before the recognition properties
			// that depend on them are added.
			dwo.Role = "CheckBox";
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject (dwo.Handle, dwo.Name);

			// Class name and class index are recognition keys; the index has half the weight of
			// the class.
			AddRecognitionProperty (PropertyNames.PROPERTY_CLASS, "pbdwcheckbox", 100);
			AddRecognitionProperty (PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
		}

		/// <summary>
		/// Implementation of the interface
		/// </summary>
		/// <returns></returns>
		public override string GetObjectClassName ()
		{
			return "pbdwcheckbox";
		}

		/// <summary>
		/// Implementation of the interface
		/// </summary>
		/// <returns></returns>
		public override string GetRole ()
		{
			return "CheckBox";
		}

		/// <summary>
		/// Returns the class name of the test object for this proxy.
		/// </summary>
		/// <returns>Returns the class name of the test object for this proxy.</returns>
		public override string GetTestObjectClassName ()
		{
			return "ToggleGUITestObject";
		}

		/// <summary>
		/// Returns all the properties for this DW CheckBox.
		/// </summary>
		/// <returns>object properties</returns>
		public override Hashtable GetProperties ()
		{
			Hashtable props = base.GetProperties ();

			// This cell read is done again inside GetProperty, and its result here is not used.
			DataWindowData dwd = new DataWindowData (dwo.Handle);
			string val = dwd.GetCellData (dwo.Name, 1);

			// "checked" is added on top of the attribute properties collected by the base.
			props.Add (PROPERTY_CHECKED, GetProperty (PROPERTY_CHECKED));

			return props;
		}

		/// <summary>
		/// Retrieves the value of specified property for the checkbox.
		/// For checkbox  it is "checked"
		/// <para></para>
		/// ICheckBoxTestObject: "checked"
		/// </summary>
		/// <param name="propertyName"> </param>
		/// <returns></returns>
		public override object GetProperty (string propertyName)
		{
			if (propertyName.Equals (PROPERTY_CHECKED))
			{
				// The checkbox's On value is the only value that means checked; any other cell
				// value, including the Off value, gives "false".
				string offVal = PBUtils.Describe (dwo.Handle, dwo.Name + ".CheckBox.Off");
				string onVal = PBUtils.Describe (dwo.Handle, dwo.Name + ".CheckBox.On");
				string dbName = PBUtils.Describe (dwo.Handle, dwo.Name + ".dbname");
				DataWindowData dwd = new DataWindowData (dwo.Handle);
				// The cell is looked up first by its database column name, and by element name
				// only when that gives null and the two names differ.
				string strValue = dwd.GetCellData (dbName, 1);
				if (strValue == null)
				{
					if (!dbName.Equals (dwo.Name))
					{
						if (FtDebug.DEBUG)
							debug.warning ("Could not fetch data with dbName. Now try with name");
						strValue = dwd.GetCellData (dwo.Name, 1);
						if (FtDebug.DEBUG & strValue == null)
						{
							debug.error ("Failed to get the data again");
						}
					}
				}
				// If both lookups return null the result is "false", so GetState never sees null from
				// here and its Indeterminate branch does not come from a failed lookup.
				if (strValue != null && strValue.Equals (onVal))
					return "true";
				else
					return "false";
			}
			else
			{
				return base.GetProperty (propertyName);
			}
		}

		/// <summary>
		/// returns the types of test data supported, which is "State" for the datavps or
		/// "Text" for the calltestdatavPs
		/// <para></para>
		/// ICheckBoxTestObject: "statevp" and "text"
		/// </summary>
		/// <returns></returns>
		public override Hashtable GetTestDataTypes ()
		{
			Hashtable testDataTypes	= base.GetTestDataTypes ();
			testDataTypes.Add (TESTDATA_STATE, TESTDATA_STATE_DESCRIPTION);
			return testDataTypes;
		}

		/// <summary>
		/// returns test data for the given test data type
		/// </summary>
		/// <param name="testDataType">string</param>
		/// <returns>ITestData</returns>
		public override ITestData GetTestData (String testDataType)
		{
			ITestData testData = null;
			switch (testDataType)
			{
				case TESTDATA_STATE:
					testData = new Rational.Test.Ft.Vp.Impl.TestData ();
					testData.SetData (GetState ());
					break;
				// "text" test data is the checkbox label, not its checked state.
				case PROPERTY_TEXT:
					string txt = PBUtils.Describe (dwo.Handle, dwo.Name + ".CheckBox.Text");
					testData = new Rational.Test.Ft.Vp.Impl.TestDataText (txt);
					break;
				default:
					testData = base.GetTestData (testDataType);
					break;
			}
			return testData;
		}

		/// <summary>
		/// Gets the checkbox state.
		/// </summary>
		/// <returns>State</returns>
		public virtual State GetState ()
		{
			// Maps the string from GetProperty to a State: "true" is selected, any other non-null
			// value is not selected, null is indeterminate.
			object val = GetProperty (PROPERTY_CHECKED);
			if (val != null)
			{
				if (val.ToString ().Equals ("true"))
				{
					return State.Selected ();
				}
				else
				{
					return State.NotSelected ();
				}
			}
			else
			{
				return State.Indeterminate ();
			}
		}
	}
}
