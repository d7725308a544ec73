/*
 * Maps a WPF ToggleButton onto the framework's three-valued State. GetState reads IsChecked and
 * SetState writes it back, with Select, Deselect and Indeterminate as shortcuts that all go
 * through SetState. A null IsChecked counts as indeterminate only for three-state buttons. The
 * current state is also published as the state test data type, built from GetState.
 */
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Domain.Net.Wpf;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using System;
using System.Collections;

namespace Rational.Test.Ft.Domain.Net.Wpf
{

/// <summary>
/// <p>Default .NET proxy class for .NET System.Windows.Controls.Primitives.ToggleButton.</p> 
/// </summary>
[ThreadingModelAttribute(ThreadingModel.STA)]
public class ToggleButtonProxy : ButtonBaseProxy,IToggle
{
    public ToggleButtonProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
        : base(domain, channel, theTestObject)
    {

    }

    public override string GetRole()
    {
        return "ToggleButton";
    }

    public override string GetTestObjectClassName()
     {
	    return WPFTOGGLETESTOBJECT_CLASSNAME;
	 }

    public override Hashtable GetTestDataTypes()
    {
        Hashtable types = base.GetTestDataTypes();
        // Adds the state entry to the inherited table; Add throws if the key is already present.
        types.Add(TESTDATA_STATE, TESTDATA_STATE_DESCRIPTION);
        return types;
    }

    public override ITestData GetTestData(string testDataType)
    {
        ITestData data = null;
        // String equality here compares content, so any string equal to TESTDATA_STATE selects the
        // state branch.
        if (testDataType == TESTDATA_STATE)
        {
            data = new TestData();
            data.SetData(GetState());
        }
        else
        {
            data = base.GetTestData(testDataType);
        }
        return data;
    }

    public void Select()
    {
        SetState(State.Selected());
    }

    public void Deselect()
    {
        SetState(State.NotSelected());
    }

    /// <summary>
    /// Succeeds only on a three-state button; on a two-state button SetState throws.
    /// </summary>
    public void Indeterminate()
    {
        SetState(State.Indeterminate());
    }

    public State GetState()
    {
        // This starting value is always replaced by one of the branches below.
        State state = State.Indeterminate();
        if (((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsThreeState)
        {
            // For a three-state button: IsChecked null gives Indeterminate, true gives Selected,
            // false gives NotSelected.
            if (!((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsChecked.HasValue)
            {
                state = State.Indeterminate();
            }
            else
            {
                state = ((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsChecked.Value
                      ? State.Selected() 
                      : State.NotSelected();
            }
        }
        else
        {
            // A two-state button is read as a plain bool, so only Selected or NotSelected can
            // result here.
            bool value = ((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsChecked.Value;
            state = value ? State.Selected() : State.NotSelected();
        }
        return state;
    }

    public void SetState(State state)
    {
        if (((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsThreeState)
        {
            
            // A three-state button accepts all three states; anything neither selected nor not
            // selected is written as null.
            if (state.IsSelected())
            {
                ((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsChecked = true;
            }
            else if (state.IsNotSelected())
            {
                ((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsChecked = false;
            }
            else
            {//indeterminate
                ((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsChecked = null;
            }
        }
        else
        {
            // A two-state button accepts only selected and not selected; any other state raises
            // UnsupportedActionException and leaves IsChecked unchanged.
            if (state.IsSelected())
            {
                ((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsChecked = true;
            }
            else if (state.IsNotSelected())
            {
                ((System.Windows.Controls.Primitives.ToggleButton)theTestObject).IsChecked = false;
            }
            else
            {//indeterminate can not be set when not a three state toggle button
                throw new UnsupportedActionException("Cannot Set Indetermined state as this is not ThreeState ToggleButton"); 
            }
        }
    }
}
}
