using System;
using System.Collections;
using System.Drawing;
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain.UIA;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.UIA
{
	/// <summary>
	///   Represents UIA Label TestObject.
	/// </summary>
	public class TextProxy : AutomationElementProxy, INestedControl
	{
	  public TextProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject) {
	  }

		#region AutomationElementProxy

		  /// <summary>
		  ///   Comparable to ControlType in AE.
		  /// </summary>
		  public override string GetRole() {
			  return "Label";
		  }

 	  /// <summary>
 	  /// Labels are always added to the object map.
 	  /// </summary>
 	  public override bool ShouldBeMapped() {
		  return true;
	  }

		/// <summary>
		/// Actions on a label record no arguments.
		/// </summary>
		protected override ArrayList GetActionArgs(Point point) {
		  return new ArrayList();
		}

		#endregion

		override public Hashtable GetTestDataTypes() {
		  Hashtable testDataTypes = base.GetTestDataTypes();
		  testDataTypes.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
		  return testDataTypes;
	  }

		override public ITestData GetTestData(String testDataType) {
		  ITestData testData = null;
		  if (TESTDATA_TEXT.Equals(testDataType)) {
			  // The text verification uses the element's Name property, not its concatenated text
			  // content.
			  testData = new TestDataText(myTestObject.Current.Name);
		  } else {
		    testData = base.GetTestData(testDataType);
	  	}
		  return testData;
		}


	#region INestedControl Members
		/// <summary>
		/// Returning the DataGrid proxy redirects interaction to the grid; null keeps this label as
		/// the mapped object.
		/// </summary>
		public ProxyTestObject UseNestedProxyForControl() {
			AutomationElement dataGridCell = UIAHelper.IsContainedInDataGridCell(myTestObject);
			if (dataGridCell != null) {
				// if text in DataGrid, use DataGrid proxy for interaction
				AutomationElement dataGrid = UIAHelper.IsContainedInDataGrid(dataGridCell);
				return GetMappableProxy(dataGrid);
			}
			// else return null so proxyobject remains mapped
			return null;
		}
	#endregion
	} //end of CLASS TextProxy

} //end of NAMESPACE Rational.Test.Ft.Domain.UIA
