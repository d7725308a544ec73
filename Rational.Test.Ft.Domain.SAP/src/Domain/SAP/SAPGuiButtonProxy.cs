using System;
using Interop.SAPScripting;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;

using Math = System.Math;

namespace Rational.Test.Ft.Domain.SAP
{
	/// <summary>
	/// Implements button class
	/// </summary>
	public class SAPGuiButtonProxy: SAPGuiVComponentProxy
	{
		/*
		 * Constructor
		 */ 
		public SAPGuiButtonProxy(SAPTestDomainImplementation domain, IChannel channel, 
			object theTestObject): base(domain, channel, theTestObject)
		{   
		}   

		public override System.String GetTestObjectClassName()
		{
			// Buttons are exposed to scripts as toggle test objects. The toggle-state methods
			// below therefore exist but always throw.
			return "SAPGuiToggleTestObject";
		}

		public override string GetRole()
		{
			return "Button";
		}

		public override void ProcessMouseEvent(IMouseActionInfo action)
		{
			IMouseEventInfo eventInfo = action.GetEventInfo(0);
			// For the SPOP-OPTION1 button clicked with modifier value 1, a different filter
			// applies. At event state 2 the click is recorded as a Press proxy call instead of a
			// raw mouse action.
			if (GetPropertyInternal(PROPERTY_NAME).Equals("SPOP-OPTION1") && eventInfo.GetModifiers() == 1)
			{
				action.SetMouseEventFilter(4);
				if (action.GetEventState() == 2)
				{
					action.SetActionMethodSpecification(MethodSpecification.ProxyMethod(this, "Press", new object[0]));
				}
			}
			else
			{
				// Every other button, or SPOP-OPTION1 without that modifier, takes the default
				// filter.
				action.SetMouseEventFilter(6);
			}
		}

		/// <summary>
		/// Transformation function for modal dialogs which are buttons in the original table header
		/// </summary>
		public override SAPMethodInfo[] GetProxySAPEventInfo(GuiComponent component, object[] commandArray)
		{
			// Only single-command events are transformed. Each command is expected to be an
			// object[] whose element 1 holds the method name.
			if (commandArray.Length == 1)
			{
				if (GetPropertyInternal(PROPERTY_NAME).Equals("SPOP-OPTION1") &&
					((string)((object[])commandArray[0])[1]).ToLower().Equals("press"))
				{
					// An empty result records nothing. This avoids recording Press twice, because
					// the mouse handler already recorded it.
					return new SAPMethodInfo[]{};
				}
				else
				{
					string toolTipString = (string)GetPropertyInternal(PROPERTY_TOOLTIP);
					// "Configuration" buttons inside a table control record on behalf of the
					// table. An exact, case-sensitive tooltip match is required.
					if (toolTipString != null && toolTipString.CompareTo("Configuration") == 0 && ((GuiComponent)theTestObject).Parent is GuiTableControl)
					{
						String str = ((object[])commandArray[0])[1] as string;
						// str is null if element 1 is not a string, and ToLower would then throw.
						if (str.ToLower().Equals("setfocus") ) 
						{
							// Focus changes on these buttons are dropped from the recording.
							return new SAPMethodInfo[]{};
						}
							
						else if (str.ToLower().Equals("press")) 
						{
							GuiTableControl tableCtrl = ((GuiComponent)theTestObject).Parent as GuiTableControl;
							if (tableCtrl != null) 
							{
								// The table control's proxy produces the recorded event for this
								// press. The cast throws if the map returns another proxy type.
								return ((SAPGuiTableControlProxy)domain.GetProxyMap().GetProxy(domain, channel, tableCtrl)).GetProxySAPEventInfo((GuiComponent)tableCtrl, commandArray);
							}
						}
					}
				}
			}
			// Any case not handled above, including a press when the parent is not a table
			// control, falls back to default recording.
			return base.GetProxySAPEventInfo(component, commandArray);
		}

		/**
		* Sets the button selection state.  
		* @param select true for selected, false for deselected.
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual void SetSelected(bool select)
		{
			// This and the toggle methods below always throw, because a plain SAP button has no
			// selection state.
			throw new UnsupportedMethodException(GetObjectClassName(), "SetSelected");
		}

		/**
		* Sets the button state.  
		* @param select GuiToggle.STATE_ON, GuiToggle.STATE_OFF, GuiToggle.STATE_MIXED.
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual void SetSelected(State select)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "SetSelected");
		}

		/**
		* Clicks the button, using the specified modifiers, and checks the state. 
		* Use this method to verify synchronization points in your test cases.
		* @param modifiers extra keys to hold down during click (e.g., shift)
		* @param state  A Guitoggle SelectionState constant indicating
		* the expected button state.  If unspecified, the current state.
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual void ClickToState(MouseModifiers modifiers, State state)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "ClickToState");
		}

		/**
		* Clicks the button and checks the state. 
		* Use this method to verify synchronization points in your test cases.
		* @param state  A GuiToggle SelectionState constant indicating
		* the expected button state.  If unspecified, the current state.
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual void ClickToState(State state)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "ClickToState");
		}

		/**
		* Drags the mouse from the center of the button to the specified button state, using the specified modifiers. 
		* The mouse moves over any intervening states.  This method synchronizes on the indicated state before returning.
		* @param modifiers extra keys to hold down during drag (e.g., shift).
		* @param state GuiToggle SelectionState constant indicating
		*the expected button state.
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual void DragToState(MouseModifiers modifiers, State state)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "DragToState");
		}

		/**
		* Drags the mouse from the center of the button to the specified button state. 
		* The mouse moves over any intervening states.  This method synchronizes on the indicated state before returning.
		* @param state GuiToggleTestObject SelectionState constant
		* indicating the expected button state.
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual void DragToState(State state)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "DragToState");
		}

		/**
		* Sets the state to State.OFF
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual void Deselect()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Deselect");
		}

		/**
		* Returns the selection state; the possibilities are State.ON, State.OFF, and State.MIXED.  
		* @return the selection state.
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual State GetState() 
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "GetState");
		}

		/*
		* Sets the state to State.MIXED
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 
		public virtual void Indeterminate()
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "Indeterminate");
		}

		/**
		* Sets the state of the button 
		* @param state the state of the toggle button
		* @throws UnsupportedMethodException since GuiButton has no direct equivalent in the SAP GUI C++ API.
		*/ 

		public virtual void SetState(State state)
		{
			throw new UnsupportedMethodException(GetObjectClassName(), "SetState");
		}
	}
} 
