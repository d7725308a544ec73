/*
 * Exposes a text object inside a PB DataWindow as a test object of class pbdwedit with role Text.
 * Its text is read from row 1 of the DataWindow, and GetProperties and GetTestData both get it
 * through GetProperty, so all three use the same lookup.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using Rational.Test.Ft;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Domain.Pdf;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.PBWin32
{
	public class DataWindowObjectTextProxy:DataWindowObjectBaseProxy
	{
		private static FtDebug debug = new FtDebug("DWTextProxy");
		
		/// <summary>
		/// Sets Role and ClassIndex on the passed dwo itself, so the caller's object changes too.
		/// The class name gets recognition weight 100 and the class index gets 50.
		/// </summary>
		public DataWindowObjectTextProxy(PdfTestDomainImplementation theDomain,
										  IChannel theChannel,
										  IWinControl theTestObject,
										  DataWindowObject dwo):
										base(theDomain,theChannel,theTestObject,dwo)
		{
			dwo.Role = "Text";
			dwo.ClassIndex = PBUtils.GetIndexFortheCurrentObject(dwo.Handle,dwo.Name);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASS, "pbdwedit", 100);
			AddRecognitionProperty(PropertyNames.PROPERTY_CLASSINDEX, dwo.ClassIndex, 50);
		}

		public override string GetObjectClassName()
		{
			return "pbdwedit";
		}

		public override string GetRole()
		{
			return "Text";
		}

		
		public override object GetChildAtPoint(Point pt)
		{
			return null;
		}

		public override object GetProperty(string propertyName)
		{
			if(propertyName.Equals(PROPERTY_TEXT))
			{
				if(FtDebug.DEBUG)
					debug.debug("Fetch text property");

				DataWindowData dwData = new DataWindowData(dwo.Handle);
				string dbName = PBUtils.Describe(dwo.Handle,dwo.Name+".dbname");
				// Only row 1 is read. The object name is tried only when the dbname lookup gives
				// null and the dbname differs from that name, because an equal name would repeat
				// the same query. A null result means both lookups failed.
				string data = dwData.GetCellData(dbName,1);

				if(data == null && !(dbName.Equals(dwo.Name)))
				{
					if(FtDebug.DEBUG)
						debug.warning("Could not fetch data with dbName. Now try with name");
					data = dwData.GetCellData(dwo.Name,1);
					if(FtDebug.DEBUG && data == null)
					{
						debug.error("Failed to get the data again");
					}
				}
				
				return data;
			}

			return base.GetProperty (propertyName);
		}
		
		public override System.Collections.Hashtable GetProperties()
		{
			Hashtable properties = base.GetProperties();

			// Hashtable.Add throws ArgumentException if the base table already holds a text key. A
			// null text is stored as is.
			properties.Add(PROPERTY_TEXT,GetProperty(PROPERTY_TEXT));
			
			return properties;
		}

		public override Hashtable GetTestDataTypes()
		{
			if(FtDebug.DEBUG)
				debug.Debug("GetTestDataTypes");
			
			Hashtable dataTypes = base.GetTestDataTypes();

			return dataTypes;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData testData = null;
			switch(testDataType)
			{
				case PROPERTY_TEXT:
					if(FtDebug.DEBUG)
						debug.Debug("Text DataVp");
					
					object text = GetProperty(PROPERTY_TEXT);
					if(text != null)
					{
						// When no text is available the result stays null rather than becoming an
						// empty TestDataText.
						testData = new TestDataText(text.ToString());
					}
					break;
				default:
					testData = base.GetTestData(testDataType);
					break;
			}
			
			return testData;
		}
	}
}
