/*
 * Drives a toggle control through the UIA TogglePattern. It reads the current ToggleState as a
 * framework State, sets a requested State by toggling until the value matches, and reports that
 * state as verification data. Every pattern lookup goes through ResetToggleElement first. So when
 * the button sits in a selected data item, the pattern may come from an equivalent child found by
 * control type and bounds rather than from myTestObject.
 */
using System;
using System.Collections;
using System.Windows.Automation;

using Rational.Test.Ft;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Sys;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;

namespace Rational.Test.Ft.Domain.UIA
{
	public class ToggleButtonProxy : ButtonBaseProxy, IToggle
{
	  protected State initState;

		protected const string TESTDATA_STATE = "state";

	  public ToggleButtonProxy(UIATestDomainImplementation domain, object theTestObject) : base(domain, theTestObject) {
	  }
	  
	#region AutomationElementProxy

	  /// <summary>
	  ///   Comparable to ControlType in AE.
	  /// </summary>
	  public override string GetRole() {
		  return "ToggleButton";
	  }

	  /// <summary>
	  ///   Class name, for example "ToggleGUITestObject".
	  /// </summary>
	  public override string GetTestObjectClassName() {
		  return "ToggleGUITestObject";
	  }

	#endregion


	#region IToggle
	  /// <summary>
	  ///    Returns the current toggle state.
	  /// </summary>
	  public State GetState() {
			if (FtDebug.DEBUG) {
				debug.debug("get state.");
			}
		  ToggleState ts = GetTogglePattern().Current.ToggleState;
		  if (FtDebug.DEBUG) {
			  debug.debug("get state : " + ts);
		  }
		  // Only the three named ToggleState values are mapped; anything else ends in
		  // UnableToPerformActionException.
		  switch (ts) {
		    case ToggleState.On:
 		      return State.Selected();
	      case ToggleState.Off:
 		      return State.NotSelected();
 		    case ToggleState.Indeterminate:
					return State.Indeterminate();
	    }
		  throw new UnableToPerformActionException("Unable to get the state.");
	  }

	public void SetState(State state) {
		if (FtDebug.DEBUG) {
			debug.debug("set state : "+ state.ToString());
		}
	 	toggleState(getToggleState(state), null);
	}
	
	protected ToggleState getToggleState(State state) {
		// Selected wins over indeterminate, and any state that is neither maps to Off.
		if (state.IsSelected()) return ToggleState.On;
    if (state.IsIndeterminate()) return ToggleState.Indeterminate;
		return ToggleState.Off;
	}
	
	protected void toggleState(ToggleState newState, MouseModifiers modifiers) {
		TogglePattern tp = GetTogglePattern();
		ToggleState ts = tp.Current.ToggleState;
		if (FtDebug.DEBUG) {
		  debug.debug("toggle : "+ ts + " to " + newState + " click : " + (modifiers!=null));
		}
		// Each step re-reads the pattern and the state, because the toggle element is resolved
		// again each time. Two attempts let a three-state control pass through one intermediate
		// state, and a state that is still wrong after two attempts throws.
		if (ts != newState) {
			// With modifiers, the change comes from a mouse click instead of TogglePattern.Toggle.
			// SetState always passes null, so it uses Toggle.
			if (modifiers != null) {
				Click(modifiers);
			} else {
				tp.Toggle();
			}
			tp = GetTogglePattern();
			ts = tp.Current.ToggleState;
		  if (FtDebug.DEBUG) {
				debug.debug("toggled1 : "+ ts + " to " + newState);
			}
		}
		if (ts != newState) {
			if (modifiers != null) {
				Click(modifiers);
			} else {
				tp.Toggle();
			}
			tp = GetTogglePattern();
			ts = tp.Current.ToggleState;
		  if (FtDebug.DEBUG) {
				debug.debug("toggled2 : "+ ts + " to " + newState);
			}
		}
		if (ts != newState) {
			throw new Exception("Cannot toggle to "+ newState);
		}
	}

  	/// <summary>
	  ///    Sets the state to not selected.
	  /// </summary>
	  public void Deselect() {
 		  // Deselect, Indeterminate and Select all pass through SetState, so each may toggle up to
 		  // twice and throws if the target is not reached.
 		  SetState(State.NotSelected());
	  }
	  /// <summary>
	  ///    Sets the state to indeterminate.
	  /// </summary>
	  public void Indeterminate() {
		  SetState(State.Indeterminate());
	  }
	  /// <summary>
	  ///    Sets the state to selected.
	  /// </summary>
	  public void Select() {
	    SetState(State.Selected());
	  }
	#endregion

	  //------------------------ IDataProvider
	  override public Hashtable GetTestDataTypes() {
		  Hashtable testDataTypes = base.GetTestDataTypes();
		  testDataTypes.Add(TESTDATA_STATE, Message.Fmt("wpf.expander.datavp_"+TESTDATA_STATE));
		  return testDataTypes;
	  }

		override public ITestData GetTestData(String testDataType) {
		  ITestData testData = null;

		  if (TESTDATA_STATE.Equals(testDataType)) {
			  // The state is stored as the State object returned by GetState, not as text.
			  testData = new TestData();
			  testData.SetData(GetState());
			  return testData;
		  } 
		  testData = base.GetTestData(testDataType);
		  return testData;
		}
		
		// in case of ToggleButton within ListDataItem, press subelement of item
      protected TogglePattern GetTogglePattern() {
      	
      	AutomationElement element = ResetToggleElement();
      	if (element == null) {
      		element = myTestObject;
      	}
      
      	// A missing pattern on the chosen element throws. Once a replacement element has been
      	// found, there is no second try against myTestObject.
      	TogglePattern tp = AutomationHelper.GetControlPattern(element, TogglePattern.Pattern) as TogglePattern;
      	if (tp == null) {
      		throw new UnableToPerformActionException("Unable to set the state. Cannot toggle.");
      	}
      	return tp;
      }
      
      protected AutomationElement ResetToggleElement() {
      	if (FtDebug.DEBUG) {
      		debug.debug("ToggleButtonProxy, ResetToggleElement.");
      	}
      	// Only an element with a DataItem ancestor is considered. The search below uses its direct
      	// parent, and only when that parent supports SelectionItemPattern and is currently
      	// selected.
      	AutomationElement parentElement = UIAHelper.IsContainedInElement(myTestObject, ControlType.DataItem);
      	if (parentElement != null) {
      		AutomationElement dataItemElement = UIAHelper.GetParent(myTestObject);
      		if (dataItemElement != null) {
      			object pattern = AutomationHelper.GetControlPattern(dataItemElement, System.Windows.Automation.SelectionItemPattern.Pattern);
      			if (pattern != null && ((SelectionItemPattern)pattern).Current.IsSelected) {
		      		// Looks among the parent's children for one with this element's control type
		      		// and exact bounding rectangle. The match may be the same element, which the
		      		// debug line reports.
		      		AutomationElement newElement = dataItemElement.FindFirst(TreeScope.Children, 
		      					new AndCondition(new Condition[] {
			      					new PropertyCondition(AutomationElement.ControlTypeProperty, myTestObject.Current.ControlType),
			      					new PropertyCondition(AutomationElement.BoundingRectangleProperty, myTestObject.Current.BoundingRectangle)
			      				}));
		      		if (newElement != null) {
				      	if (FtDebug.DEBUG) {
				      		debug.debug("ToggleButtonProxy, ResetToggleElement, new mytestobject : " + (newElement==myTestObject));
				      	}
		      			return newElement;
		      		}
		      	}
      		}
      	}
      	// Null tells GetTogglePattern to use myTestObject.
      	return null;
      }
	} //end of CLASS ToggleButtonProxy
} //end of NAMESPACE Rational.Test.Ft.Domain.UIA
