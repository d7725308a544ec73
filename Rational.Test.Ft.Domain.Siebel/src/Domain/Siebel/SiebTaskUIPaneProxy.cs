/*
 * Represents a Siebel task UI pane as an always-enabled, always-showing "ScrollPane". Its children
 * are task links, one per index up to the TaskCount property, with each name fetched through
 * GetTaskByIndex. When a link matches the active control name, the result shrinks to that single
 * link. Close, GotoInbox and Start send commands through Submit to the wrapper's ODS. The index
 * queries return null or -1 when the wrapper or the result is missing.
 */
using System;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.Siebel
{
	///<summary>
	// proxy for SiebTaskUIPane
	///</summary>
	public class SiebTaskUIPaneProxy : SiebelObjectProxy
	{
		public SiebTaskUIPaneProxy(SiebelTestDomainImplementation domain, IChannel channel, object theObject) : base(domain, channel, theObject) 
			{
				Log("SiebTaskUIPaneProxy created:" + this.GetObjectClassName());
			}

		/// <summary>
		/// Property names reported for the pane, including the TaskCount that GetChildren reads.
		/// </summary>
		private static object[] m_properties = new object[] {
		"ClassName", "RepositoryName", "UIName","StepCount","TaskCount","ActiveTask"		
		};

		public override string GetTestObjectClassName() 
		{
			return SIEBTASKUIPANEOBJECT_CLASSNAME;
		}
		
		public override string GetRole() 
		{
			return "ScrollPane";
		}

		public override bool IsEnabled() 
			{
				return true;
			}


		public override bool IsShowing() 
		{
			return true;
		}
		
		#region Siebel 6.2 Properties/Methods

		public override ProxyTestObject[] GetChildren() 
		{
			int i = 0;
			string SiebTaskLinkName = null;
	
			int taskCount = 0;
			
			try 
			{
				// A failed read or conversion of TaskCount is logged and leaves the count at 0, so
				// an empty array is returned.
				taskCount = System.Convert.ToInt32(GetProperty("TaskCount"));
			} 
			catch(Exception) 
			{
				SiebelObjectProxy.debug.Error("Failure to get task of TaskUIPane",new object[]{});
			}
			ProxyTestObject[] children = new ProxyTestObject[taskCount];
			
			SiebelWrapperObject parentObject = theTestObject as SiebelWrapperObject;
			// Fetched once before the loop and compared with each task link name.
			string activeTaskLinkName = GetActiveControlName();
			for(;i<taskCount;i++) 
			{
				SiebTaskLinkName = GetTaskByIndex( i);
				// A wrapper child is created for every index visited, named by the task link
				// returned for it.
				SiebelWrapperObject childTestObject = SiebelWrapperObject.AppendChild(parentObject, "SiebTaskLink", SiebTaskLinkName);

				// 
				// If this is the active task's link, we should skip this
				// Should be listed as last element if any.
				// 
				if(SiebTaskLinkName != null && SiebTaskLinkName.Equals(activeTaskLinkName)) 
				{
					// here we reset the childrens with size = 1
					// this is kludgy code since we lose first elelment
					// other alternative is to make childre unsync with taskCount.
					
					children = null;
					// Example: TaskCount 3 with links X, Y, Z and Y active gives a one-element
					// array holding only Y; without a match all three are returned.
					children = new ProxyTestObject[1];					
					children[0] = domain.GetProxy(childTestObject);
					break;
				} 
				// Reached only when the link is not active, so indexes stay aligned with task
				// order.
				children[i] = domain.GetProxy(childTestObject);
			}
	
			return children;
		}
		
		/// <summary>
		/// Sends "Close" to the target; nothing happens when the test object is not a wrapper.
		/// </summary>
		public void Close() 
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			
			if( so == null)
			{
				Log("SiebTaskUIPane::Close testObj is null. returning");
				return;
			}
			
			
			// invoke target object
			base.Submit(so.ODS, "Close",null);			
		}
		
		public void GotoInbox() 
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			
			if( so == null)
			{
				Log("SiebTaskUIPane::Close testObj is null. returning");
				return;
			}
			
			
			// invoke target object
			base.Submit(so.ODS, "GotoInbox",null);			
		}

		/// <summary>
		/// Sends both names through Submit in this order; a non-wrapper test object is only logged.
		/// </summary>
		public void Start( string TaskName, string TaskGroup)		
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			
			String origHTMLId = GetHTMLId();
			if( so == null)
			{
				Log("SiebTaskUIPane::Start testObj is null. returning");
				return;
			}
			this.Submit(so.ODS, "Start", TaskName, TaskGroup);
		}

		/// <summary>
		/// Returns -1 when there is no wrapper or the target gives back null; otherwise the result
		/// is unboxed as int.
		/// </summary>
		public int GetClassCount( string ClassName)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebTaskUIPane::GetClassCount testObj is null. returning");
				return -1;
			}
			
			object result = this.Submit(so.ODS, "GetClassCount", ClassName );
			if (result == null)
			{
				return -1;
			}
			return (int)result;
		}
		
		public string GetRepositoryNameByIndex( string ClassName, int Index)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebTaskUIPane::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			
			object result = this.Submit(so.ODS, "GetRepositoryNameByIndex", ClassName, Index );
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}

		/// <summary>
		/// Supplies the link names used by GetChildren; a null result becomes a null name there.
		/// </summary>
		public string GetTaskByIndex( int TaskIndex)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebTaskUIPane::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			
			object result = this.Submit(so.ODS, "GetTaskByIndex", TaskIndex );
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}

		/// <summary>
		/// Same pattern as GetTaskByIndex but sends "GetStepByIndex" to the target.
		/// </summary>
		public string GetStepByIndex( int TaskIndex)
		{
			SiebelWrapperObject so = theTestObject as SiebelWrapperObject;
			if( so == null)
			{
				Log("SiebTaskUIPane::GetRepositoryNameByIndex testObj is null. returning");
				return null;
			}
			
			object result = this.Submit(so.ODS, "GetStepByIndex", TaskIndex );
			if (result == null)
			{
				return null;
			}
			return (string)result;
		}
		
		#endregion  // Siebel 6.2 Properties/Methods endregion
		
		protected override object[] GetPropertyNames() 
		{
			return m_properties;
		}
	}
}
