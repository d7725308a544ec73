using System;
using System.Windows.Automation;
using System.Threading;
using Rational.Test.Ft;

namespace Rational.Test.Ft.Domain.UIA
{
    /// <summary>
    /// Static helpers that wrap UI Automation control patterns. Actions that change the control
    /// sleep for DelayPeriod afterwards, while queries return at once.
    /// </summary>
    public class AutomationHelper
    {
        private static string ParamIsNull = "The parameter cannot be null/Nothing.";
        /// <summary>
        /// Milliseconds. The default of 1000 adds one second after each Invoke, Expand, Collapse,
        /// Toggle, SetValue and Select.
        /// </summary>
        private static int delayPeriod = 1000;

        /// <summary>
        /// Gets/sets the delay period invoked after each operation.
        /// </summary>
        public static int DelayPeriod
        {
            // Shared by every caller, so any change affects all later operations in the process.
            get
            {
                return AutomationHelper.delayPeriod;
            }
            set
            {
                // The value goes to Thread.Sleep, which throws for negatives other than -1 and
                // blocks forever on -1.
                AutomationHelper.delayPeriod = value;
            }
        }

        internal static bool ImplementsInvoke(System.Windows.Automation.AutomationElement element)
        {
            return ImplementsPattern(element, InvokePattern.Pattern);
        }

        /// <summary>
        /// Invokes the control represented by AutomationElement.
        /// </summary>
        /// <param name="element">The control to be invoked.</param>
        internal static void Invoke(System.Windows.Automation.AutomationElement element)
        {
            // The exception names "window", not "element", so its ParamName does not match this
            // parameter.
            if (null == element)
            {
                throw new ArgumentNullException("window", ParamIsNull);
            }
            // GetControlPattern returns null when the pattern is absent, so the call below then
            // throws NullReferenceException. Check ImplementsInvoke first.
            InvokePattern invokePat = GetControlPattern(element, InvokePattern.Pattern) as InvokePattern;
            invokePat.Invoke();

            // Wait for WPF, UIAutomation to catch up.
            Thread.Sleep(DelayPeriod);
        }

        internal static bool ImplementsExpandCollapse(System.Windows.Automation.AutomationElement element)
        {
            return ImplementsPattern(element, ExpandCollapsePattern.Pattern);
        }

        /// <summary>
        /// Expands the AutomationElement.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        internal static void Expand(System.Windows.Automation.AutomationElement element)
        {
            if (null == element)
            {
                throw new ArgumentNullException("element", ParamIsNull);
            }
            // This needs ExpandCollapsePattern support; a null pattern fails on the next line.
            ExpandCollapsePattern expandCollapsePat = GetControlPattern(element, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
            expandCollapsePat.Expand();
            
            // Wait for WPF, UIAutomation to catch up.
			Thread.Sleep(DelayPeriod);
        }

        /// <summary>
        /// Collapses the AutomationElement.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        internal static void Collapse(System.Windows.Automation.AutomationElement element)
        {
            if (null == element)
            {
                throw new ArgumentNullException("element", ParamIsNull);
            }

            ExpandCollapsePattern expandCollapsePat = GetControlPattern(element, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
            expandCollapsePat.Collapse();
            
            // Wait for WPF, UIAutomation to catch up.
            Thread.Sleep(DelayPeriod);
        }

        /// <summary>
        /// Gets the ExpandCollapseState of the AutomationElement.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        internal static ExpandCollapseState GetExpandCollapseState(System.Windows.Automation.AutomationElement element)
        {
            if (null == element)
            {
                throw new ArgumentNullException("element", ParamIsNull);
            }

            // This is a read-only query, so no delay follows.
            ExpandCollapsePattern expandCollapsePat = GetControlPattern(element, ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
            return expandCollapsePat.Current.ExpandCollapseState;
        }

        internal static bool ImplementsToggle(System.Windows.Automation.AutomationElement element)
        {
            return ImplementsPattern(element, TogglePattern.Pattern);
        }

        /// <summary>
        /// Toggles the state of the control.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        internal static void Toggle(System.Windows.Automation.AutomationElement element)
        {
            if (null == element)
            {
                throw new ArgumentNullException("element", ParamIsNull);
            }
            TogglePattern togglePat = GetControlPattern(element, TogglePattern.Pattern) as TogglePattern;
            togglePat.Toggle();
            // Wait for WPF, UIAutomation to catch up.
            Thread.Sleep(DelayPeriod);
        }

        /// <summary>
        /// Gets the ToggleState of the control.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        internal static ToggleState GetToggleState(System.Windows.Automation.AutomationElement element)
        {
            if (null == element)
            {
                throw new ArgumentNullException("element", ParamIsNull);
            }

            // Unlike the other accessors, this one turns a missing pattern into
            // UnableToPerformActionException.
            TogglePattern togglePat = GetControlPattern(element, TogglePattern.Pattern) as TogglePattern;
            if (null != togglePat)
                return togglePat.Current.ToggleState;
            else
                throw new UnableToPerformActionException("Cannot get the state.");
        }

        internal static bool ImplementsValue(System.Windows.Automation.AutomationElement element)
        {
            return ImplementsPattern(element, ValuePattern.Pattern);
        }

        internal static bool GetIsReadOnly(System.Windows.Automation.AutomationElement element)
        {
            // There is no null check on the element. A null element or a missing ValuePattern
            // throws here or on the next line.
            ValuePattern valuePat = GetControlPattern(element, ValuePattern.Pattern) as ValuePattern;
            return valuePat.Current.IsReadOnly;
        }

        /// <summary>
        /// Gets the Value of the control.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        internal static String GetValue(System.Windows.Automation.AutomationElement element)
        {
            ValuePattern valuePat = GetControlPattern(element, ValuePattern.Pattern) as ValuePattern;
            return valuePat.Current.Value;
        }

        /// <summary>
        /// Sets the Value of the control.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        /// <param name="value">The value to be set.</param>
        internal static void SetValue(System.Windows.Automation.AutomationElement element, String value)
        {

            // Only ValuePattern sets the value, so focus is not moved to the control first.
            ValuePattern valuePat = GetControlPattern(element, ValuePattern.Pattern) as ValuePattern;
            valuePat.SetValue(value);
            // Wait for WPF, UIAutomation to catch up.
            Thread.Sleep(DelayPeriod);
        }

        internal static bool ImplementsSelectionItem(System.Windows.Automation.AutomationElement element)
        {
            return ImplementsPattern(element, SelectionItemPattern.Pattern);
        }

        /// <summary>
        /// Selects the control.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        internal static void Select(System.Windows.Automation.AutomationElement element)
        {
            if (null == element)
            {
                throw new ArgumentNullException("element", ParamIsNull);
            }
            // This fails with NullReferenceException if the element lacks SelectionItemPattern.
            SelectionItemPattern selItemPat = GetControlPattern(element, SelectionItemPattern.Pattern) as SelectionItemPattern;
            selItemPat.Select();
            // Wait for WPF, UIAutomation to catch up.
            Thread.Sleep(DelayPeriod);
        }

        /// <summary>
        /// Gets the selected state of the control.
        /// </summary>
        /// <param name="element">The control represented by the AutomationElement.</param>
        /// <returns>True if the control is selected, else False.</returns>
        internal static bool GetIsSelectedState(System.Windows.Automation.AutomationElement element)
        {
            if (null == element)
            {
                // As in Invoke, the reported parameter name is "window".
                throw new ArgumentNullException("window", ParamIsNull);
            }
            SelectionItemPattern selItemPat = GetControlPattern(element, SelectionItemPattern.Pattern) as SelectionItemPattern;
            return selItemPat.Current.IsSelected;
        }


#region Public Methods

        /// <summary>
        /// Gets the TableItemPattern of the AutomationElement.
        /// </summary>
        /// <param name="targetControl">The control represented by the AutomationElement.</param>
        /// <returns>TableItemPattern/GridItemPattern of the target control represented by the AutomationElement.</returns>
        public static GridItemPattern GetGridOrTableItemPattern(System.Windows.Automation.AutomationElement targetControl)
        {
            // A null element gives a null result here rather than an exception.
            if (targetControl == null)
                return null;

            GridItemPattern pattern = null;
            // The grid item pattern is tried first. The table item pattern is used only when the
            // grid one is absent, and it is returned as a GridItemPattern.
            pattern = GetGridItemPattern(targetControl);
            if (pattern == null)
            {
                pattern = GetTableItemPattern(targetControl);
            }
            return pattern;
        }

        /// <summary>
        /// Gets the GridItemPattern of the AutomationElement.
        /// </summary>
        /// <param name="targetControl">The control represented by the AutomationElement.</param>
        /// <returns>GridItemPattern of the target control represented by the AutomationElement.</returns>
        public static GridItemPattern GetGridItemPattern(System.Windows.Automation.AutomationElement targetControl)
        {

            GridItemPattern gridItemPattern = null;
            // GetCurrentPattern throws InvalidOperationException for an unsupported pattern, and
            // this maps that to null.
            try
            {
                gridItemPattern = targetControl.GetCurrentPattern(GridItemPattern.Pattern) as GridItemPattern;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            return gridItemPattern;
        }

        /// <summary>
        /// Gets the TableItemPattern of the AutomationElement.
        /// </summary>
        /// <param name="targetControl">The control represented by the AutomationElement.</param>
        /// <returns>TableItemPattern of the target control represented by the AutomationElement.</returns>
        public static TableItemPattern GetTableItemPattern(System.Windows.Automation.AutomationElement targetControl)
        {
            TableItemPattern tableItemPattern = null;
            try
            {
                tableItemPattern = targetControl.GetCurrentPattern(TableItemPattern.Pattern) as TableItemPattern;
            }
            catch (InvalidOperationException)
            {
                return null;
            }

            return tableItemPattern;
        }

		/// <summary>
		/// Gets the ControlPattern object of the element.
		/// </summary>
		/// <param name="autoElement">System.Windows.Automation.AutomationElement</param>
		/// <param name="autoPattern">System.Windows.Automation.AutomationPattern</param>
		/// <returns>System.Object.This object can be converted to specific ControlPattern.</returns>
		public static object GetControlPattern(AutomationElement autoElement, AutomationPattern autoPattern)
		{
			// TryGetCurrentPattern avoids exceptions on the common "not supported" path. The
			// caller gets null on failure and must cast the result itself.
			object pattern = null;
			if (!autoElement.TryGetCurrentPattern(autoPattern, out pattern))
				return null;

			return pattern;
		}


		/// <summary>
		/// A null element throws inside GetControlPattern; it does not return false.
		/// </summary>
		public static bool ImplementsPattern(AutomationElement element, AutomationPattern pattern)
		{
			object tmpPattern = GetControlPattern(element, pattern);
			return (tmpPattern != null);
		}
		#endregion
	}
}
