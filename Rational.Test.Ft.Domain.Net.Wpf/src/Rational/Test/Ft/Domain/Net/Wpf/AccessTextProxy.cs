/*
 * Represents a WPF AccessText element as a mappable test object with the Label role, exposing its
 * text as test data and as its descriptive name. It records nothing of its own: mouse events are
 * handed to the nearest mappable parent, or to the enclosing control when that parent is a combo
 * box.
 */
using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Value = Rational.Test.Ft.Value;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using System.Windows.Automation;
using System.Windows.Forms;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Spy definition for System.Windows.Controls.AccessText
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class AccessTextProxy: FrameworkElementProxy
	{
		private System.Windows.Controls.AccessText myTestObject=null;
		public AccessTextProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
			myTestObject=(System.Windows.Controls.AccessText)theTestObject;
		}
		public override bool ShouldBeMapped()
		{
			return true;
		}
		public override string GetRole()
		{
			return "Label";
		}
		public override void ProcessMouseEvent(IMouseActionInfo action)
		{	
			ProxyTestObject parent=GetMappableParent();
			if (parent is ComboBoxProxy)   //in wpf,the combobox child to test
			{ //Control's accessibility returns combobox when invoking the gerParent
				System.Windows.Controls.Control comboBoxParent=GetParentControl(myTestObject);
				if (comboBoxParent!=null)
				{
					parent=domain.GetProxy(comboBoxParent,channel);
				}	
		}
			if (parent!=null) 
			{
				// The parent records the action itself, so the AccessText never appears as the
				// target of a recorded step; with no parent at all a RecorderException ends
				// recording of this event.
				parent.ProcessMouseEvent(action);		
				return;		
		}			
			throw new RecorderException("No Parent found for Image Control");	
		}

		public override Hashtable GetTestDataTypes()
		{
			Hashtable result=base.GetTestDataTypes();
			// Hashtable.Add throws if the base table already holds the text key.
			result.Add(TESTDATA_TEXT,TESTDATA_TEXT_DESCRIPTION);	
			return result;
		}

		public override ITestData GetTestData(string testDataType)
		{
			ITestData result=null;
			if (testDataType==TESTDATA_TEXT)
			{
				string tmpText=((System.Windows.Controls.AccessText)theTestObject).Text;
				result=new TestDataText( tmpText);
			}
			else
			{
				result=base.GetTestData(testDataType);
			}
			return result;
		}
		public override  string GetDescriptiveName()
		{
			string result=myTestObject.Text;
			// Null or whitespace-only text such as "  " falls back to the base name; any other
			// text goes to ProxyUtilities.GetIdentifier with 128 as its second argument.
			if(result==null || result.Trim().Length==0)
			{
				return base.GetDescriptiveName();
			}
			return ProxyUtilities.GetIdentifier(result,128);
		}	//end override GetDescriptiveName
	}
}
