/*
 * Records and replays WPF Expander use as a toggle. A single click is recorded as a setState call
 * with Expand or Collapse only when the click changed the expanded state. The pre-down handler
 * saves the state in preDownItemState and the post-up handler compares against it, so the two must
 * run in that order on the same proxy. The expanded state is also exposed as localized state test
 * data.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Action = Rational.Test.Ft.Script.Action;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	[ThreadingModel(ThreadingModel.STA)]
	public class ExpanderProxy : HeaderedContentControlProxy
	{
		enum ItemState
		{
			EXPAND,
			COLLAPSE,
			NONE
		}
		
		/// <summary>
		/// Holds the state saved at the last pre-down event and is NONE before the first one. The
		/// post-up state is always EXPAND or COLLAPSE, so a post-up with no earlier pre-down always
		/// records a setState.
		/// </summary>
		ItemState preDownItemState = ItemState.NONE;

		public ExpanderProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}
		
		public override String GetRole()
		{
			return "ToggleButton";
		}

		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			// Only single clicks at event states 1 and 4 are handled here. Other click counts at
			// those states leave the method without reaching the base, and every other state goes
			// to the base.
			if (action.GetEventState() == 1)
			{
				if (action.GetClickCount() == 1)
				{
					ProcessPreDownMouseEvent(action);
					return;
				}
			}
			else if (action.GetEventState() == 4)
			{
				if (action.GetClickCount() == 1)
				{
					ProcessPostUpMouseEvent(action);
					return;
				}			
			}
			else
			{
				base.ProcessMouseEvent(action);
			}
		}

		protected override void ProcessPreDownMouseEvent(IMouseActionInfo action)
		{
			preDownItemState =  IsExpanded() ? ItemState.EXPAND : ItemState.COLLAPSE;
			base.ProcessPreDownMouseEvent(action);
		}
		
		protected virtual void ProcessPostUpMouseEvent(IMouseActionInfo action)
		{
			
			preDownState = GetScriptCommandFlags();
			ItemState postDownItemState = IsExpanded() ? ItemState.EXPAND : ItemState.COLLAPSE;
			
			if (postDownItemState != preDownItemState)
			{
				IMouseEventInfo info = action.GetEventInfo(0);
				this.currentMethod = "setState";
		
				ArrayList argsList = new ArrayList();
				// Records the state the click produced: for example, collapsed before and expanded
				// after gives setState(Expand).
				Action arg =  postDownItemState == ItemState.COLLAPSE ? Action.Collapse() : Action.Expand();
				argsList.Add(arg);
				
				preDownState = GetScriptCommandFlags();
				SetMethodSpecification(action, this.currentMethod, argsList, preDownState);			
			}		
		}
		
		public bool IsExpanded()
		{
			return ((System.Windows.Controls.Expander)theTestObject).IsExpanded;		
		}

		public void SetState(Action action)
		{
			bool isExpanded = IsExpanded();
			
			// Flips IsExpanded only when the requested state differs from the current one; any
			// action whose IsExpand is false counts as a collapse.
			if ((action.IsExpand() && !isExpanded) || (!action.IsExpand() && isExpanded))
			{
				((System.Windows.Controls.Expander)theTestObject).IsExpanded = !isExpanded;				
			}
		}
		
		public override Hashtable GetTestDataTypes()
		{
			Hashtable ht = base.GetTestDataTypes();
			ht.Add(TESTDATA_STATE, TESTDATA_STATE_DESCRIPTION);
			return ht;
		}
		
		public override ITestData GetTestData(String testDataType)
		{
			ITestData td = null;

			if (testDataType == TESTDATA_STATE)
			{
				String str = null;
				str = (IsExpanded()) ? Message.Fmt("wpf.expander.state_expanded") : Message.Fmt("wpf.expander.state_collapsed");
				td = new TestDataText(str);
			}
			else
			{
                td = base.GetTestData(testDataType);
			}
			return td;
		}
	}
}
