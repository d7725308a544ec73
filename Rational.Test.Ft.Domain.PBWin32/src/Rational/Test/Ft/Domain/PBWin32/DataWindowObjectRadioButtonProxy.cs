using System.Collections;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
namespace Rational.Test.Ft.Domain.PBWin32
{
	/// <summary>
	/// DataWindowObjectRadioButtonProxy - Proxy for the individual datawindows.
	/// 
	/// </summary>
	public class DataWindowObjectRadioButtonProxy : DataWindowObjectBaseProxy
	{
		private static FtDebug debug = new FtDebug("DWRadioButtonProxy");

		/// <summary>
		/// The Constructor
		/// </summary>
		/// <param name="theDomain"></param>
		/// <param name="theChannel"></param>
		/// <param name="theTestObject"></param>
		/// <param name="dwo"></param>
		public DataWindowObjectRadioButtonProxy (PdfTestDomainImplementation theDomain,
			IChannel theChannel,
			IWinControl theTestObject,
			DataWindowObject dwo)
			: base (theDomain, theChannel, theTestObject, dwo)
		{
			dwo.Role = "RadioButton";
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject (dwo.Handle, dwo.Name);

			// The class name is plural, unlike the role; recorded scripts match on this exact
			// string.
			AddRecognitionProperty (PropertyNames.PROPERTY_CLASS, "pbdwradiobuttons", 100);
			AddRecognitionProperty (PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
		}

		/// <summary>
		/// Implementation of the interface
		/// </summary>
		/// <returns></returns>
		public override string GetObjectClassName ()
		{
			return "pbdwradiobuttons";
		}

		/// <summary>
		/// Implementation of the interface
		/// </summary>
		/// <returns></returns>
		public override string GetRole ()
		{
			return "RadioButton";
		}

		/// <summary>
		/// Gets the supported test data types for this datawindow object
		/// </summary>
		/// <returns>data types</returns>
		/// Not declaring this because there is no VP support
		/// 
		public override Hashtable GetTestDataTypes ()
		{
			// Returning null means radio button elements offer no verification data.
			return null;
		}
	}
}
