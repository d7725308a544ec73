using Rational.Test.Ft.Util;
using System.Collections;
using Rational.Test.Ft.Domain.Pdf;
namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// DataWindowObjectGenericProxy - Proxy for the individual GUI elments
	/// </summary>
	public class DataWindowObjectGenericProxy : DataWindowObjectBaseProxy
	{
		private static FtDebug debug = new FtDebug("DWGenericProxy");

		/// <summary>
		/// The Constructor
		/// </summary>
		/// <param name="theDomain"></param>
		/// <param name="theChannel"></param>
		/// <param name="theTestObject"></param>
		/// <param name="dwo"></param>
		public DataWindowObjectGenericProxy (PdfTestDomainImplementation theDomain,
			IChannel theChannel,
			IWinControl theTestObject,
			DataWindowObject dwo)
			: base (theDomain, theChannel, theTestObject, dwo)
		{
			// Role and class name come from the element's control type, so one proxy covers any
			// type without a dedicated proxy.
			dwo.Role = dwo.ControlTypeName;
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject (dwo.Handle, dwo.Name);

			AddRecognitionProperty (PropertyNames.PROPERTY_CLASS, "pbdw" + dwo.ControlTypeName, 100);
			AddRecognitionProperty (PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
		}

		/// <summary>
		/// Implementation of the interface
		/// </summary>
		/// <returns></returns>
		public override string GetObjectClassName ()
		{
			return "pbdw" + dwo.ControlTypeName;
		}

		public override string GetRole ()
		{
			return dwo.ControlTypeName;
		}

		/// <summary>
		/// Gets the supported test data types for this datawindow object
		/// </summary>
		/// <returns>data types</returns>
		/// Might need this method when we support a VP.
		public override Hashtable GetTestDataTypes ()
		{
			// Returning null means this element offers no verification data.
			return null;
		}
	}
}
