/*
 * Exposes a UI Automation document element as a text test object that is always mapped. Reading
 * and writing both go through the element's ValuePattern, which is looked up again on each call.
 * GetText feeds the text verification point and the recorded data-driven command, and SetText
 * replays that command. When the pattern is missing or throws InvalidOperationException, the error
 * is logged and an empty or unchanged result is used; nothing is thrown to the caller.
 */
using System;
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
	public class DocumentProxy : AutomationElementProxy, IText 
	{
		
		public DocumentProxy(UIATestDomainImplementation domain, object theTestObject): base(domain, theTestObject)
		{
			this.myTestObject = (AutomationElement)theTestObject;
		}

		public override string GetRole()
		{
			return "Document";
		}
		
		public override string GetTestObjectClassName()
		{
			return "TextGuiSubitemTestObject";
		}
		
		public override bool ShouldBeMapped()
		{
			return true;
		}
		
		/// <summary>
		/// Keeps every type the base class offers and adds plain text.
		/// </summary>
		public override Hashtable GetTestDataTypes() 
		{
			Hashtable table = base.GetTestDataTypes();
			table.Add(TESTDATA_TEXT, TESTDATA_TEXT_DESCRIPTION);
			return table;
		}
		
		public override ITestData GetTestData( string testDataType )
		{
			ITestData data = null;
			
			if (testDataType == TESTDATA_TEXT)
			{
				data = new TestDataText(this.GetText());
			}
			else
				data = base.GetTestData(testDataType);

			return data;
		}
		
		/// <summary>
		/// False when the element has no ValuePattern or the read-only query fails, so such
		/// documents count as not editable.
		/// </summary>
		private bool IsEditable()
		{
			bool bIsEditable = false;
			ValuePattern vpattern = AutomationHelper.GetControlPattern(this.myTestObject, ValuePattern.Pattern) as ValuePattern;
			if (vpattern != null)
			{
				try
				{
					bIsEditable = !vpattern.Current.IsReadOnly;
				}
				catch (InvalidOperationException e)
				{
					debug1.Error(e.Message);
				}
			}

			return bIsEditable;
		}
		
		protected override void AddDataDrivableCommands(ProxyTestObject proxy, ArrayList commands, int includeChildren)
		{
			base.AddDataDrivableCommands(proxy, commands, includeChildren);
		}
			

		/// <summary>
		/// Read-only documents give null, so no SetText command is recorded for them.
		/// </summary>
		public override MethodSpecification GetDataDrivableCommand()
		{
			if (!this.IsEditable())
			{
				return null;
			}
			MethodSpecification methodSpec = MethodSpecification.ProxyMethod(this, "SetText", new object[] { MethodSpecification.DatapoolRef(GetText()) } );
			return methodSpec;
		}

		/// <summary>
		/// Gives String.Empty, not null, when the pattern is missing or the read fails.
		/// </summary>
		public string GetText()
		{
			string text = String.Empty;
			
			ValuePattern vpattern = AutomationHelper.GetControlPattern(this.myTestObject, ValuePattern.Pattern) as ValuePattern;
			if (vpattern != null)
			{
				try
				{
					text = vpattern.Current.Value;
				}
				catch (InvalidOperationException e)
				{
					debug1.Error(e.Message);
				}
			}
			return text;
		}

		/// <summary>
		/// The click comes before the value is set. A missing pattern or a failed set is only
		/// logged, so the caller cannot tell whether the text changed.
		/// </summary>
		public void SetText( string text )
		{
			this.Click();

			ValuePattern vpattern = AutomationHelper.GetControlPattern(this.myTestObject, ValuePattern.Pattern) as ValuePattern;
			if (vpattern != null)
			{
				try
				{
					vpattern.SetValue(text);
				}
				catch (InvalidOperationException e)
				{
					debug1.Error(e.Message);
				}
			}
			else
				debug1.Error("ValuePattern null for Document Control");
		}
		}
}
