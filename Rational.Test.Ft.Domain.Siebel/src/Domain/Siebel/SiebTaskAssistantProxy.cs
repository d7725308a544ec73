using System;
using Rational.Test.Ft;
using Rational.Test.Ft.Object;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Siebel
{
	/// <summary>
	/// Summary description for SiebTaskAssistantProxy.
	/// </summary>
	public class SiebTaskAssistantProxy : SiebelObjectProxy
	{
		/// <summary>
		/// Property names for verification; the task assistant exposes no data verification types.
		/// </summary>
		private static object[] m_properties = new object[] {"ClassName", "RepositoryName", "UIName", "StepCount", "TaskCount", "ActiveStepNum", "ActiveTaskId", "ActiveTask"};
		
		public SiebTaskAssistantProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject)
			: base(domain, channel, theObject) 
		{
			Log ("SiebTaskAssistantProxy created:" + GetObjectClassName ());
		}

		public override string GetTestObjectClassName () {
			return SIEBTASKASSISTANTOBJECT_CLASSNAME;
		}

		public override string GetRole () {
			return "Document";
		}

		public override bool IsEnabled () {
			return true;	// TaskAssistant objects are always enabled
		}

		public override bool IsShowing () {
			return true;	// TaskAssistant objects are always visible
		}

		//
		//Command Interface
		//

		///<summary> Starts the task assistant.</summary>
		/// siebhelp topic: Start
		public void Start(String TaskIndex)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebTaskAssistant::Start testObj is null. returning");
				return; 
			}
			
			Submit (wrapper.ODS, "Start", new string [] {TaskIndex});
		}

		///<summary>Performs a step in the task assistant from the specifed step number.</summary>
		/// siebhelp topic: Step
		public void Step(String StepNum)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebTaskAssistant::Step testObj is null. returning");
				return; 
			}
			
			Submit(wrapper.ODS, "Step", new string [] {StepNum});
		}

		///<summary>Performs a step's view in the task assistant from the specifed step number.</summary>
		/// siebhelp topic: StepView
		public void StepView(String StepNum)
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebTaskAssistant::StepView testObj is null. returning");
				return; 
			}
			
			Submit(wrapper.ODS, "StepView", new string [] {StepNum});
		}
		
		///<summary> Closes the task assistant.</summary>
		/// siebhelp topic: Close
		public void Close()
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebTaskAssistant::Close testObj is null. returning");
				return; 
			}
			
			// Close, Done and Next send no arguments, so null is submitted instead of an empty
			// array.
			Submit(wrapper.ODS, "Close", null);
		}
		
		///<summary> Specifies the Task Assistant's active task as complete and navigates away from the current
		/// step of the task.</summary>
		/// siebhelp topic: Done
		public void Done()
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebTaskAssistant::Done testObj is null. returning");
				return; 
			}
			
			Submit(wrapper.ODS, "Done", null);
		}
		
		///<summary> Navigates to the next step of the task.</summary>
		/// siebhelp topic: Next
		public void Next()
		{
			SiebelWrapperObject wrapper = theTestObject as SiebelWrapperObject;

			if (wrapper == null)
			{
				Log ("SiebTaskAssistant::Next testObj is null. returning");
				return; 
			}
			
			Submit(wrapper.ODS, "Next", null);
		}

		protected override object[] GetPropertyNames()	{ return m_properties; }
		
	}
}
