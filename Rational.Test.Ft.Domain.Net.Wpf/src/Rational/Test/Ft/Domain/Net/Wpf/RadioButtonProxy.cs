/*
 * Proxy for a WPF RadioButton. It records actions with no coordinates and resolves the group
 * object that data-driven recognition uses. The group is normally the templated parent, the
 * logical parent or the parent control, but inside a TabControl the wrapping TabItem is used.
 * Data-driven commands are taken from the mappable parent, so a group of buttons shares one
 * command.
 */
using System.Collections;

using Rational.Test.Ft.Vp.Impl;
using System.Windows.Controls;
using Rational.Test.Ft.Domain;

using System.Windows;
using Rational.Test.Ft.Script;
using System.Windows.Media;
using rs = Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary> Definition class for the tesdata of a WPF control. Please note that
	/// this is an internal class that should not be used outside the .NET Win
	/// library. </summary>
    [ThreadingModel(ThreadingModel.STA)]
    public class RadioButtonProxy : ToggleButtonProxy, IRadioButtonProxy
    {
        public RadioButtonProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
        }

        public override string GetRole()
        {
            return "RadioButton";
        }

        /// <summary>
        /// An empty argument list means actions are recorded without a click point.
        /// </summary>
        protected override ArrayList GetActionArgs(System.Drawing.Point point)
        {
            return new ArrayList();
        }


        /// <summary>
        /// Uses the button's text property to tell group members apart.
        /// </summary>
        public rs::Property[] GetDataDrivenRecognitionProperties(Hashtable radiobuttonGroups)
        {
            return DatapoolUtilities.GetDataDrivenRecognitionProperties(radiobuttonGroups, this, TEXTPROPERTY);
        }

        /// <summary>
        /// Tries the templated parent first, then the logical Parent, then the inherited parent
        /// lookup. The first non-null result becomes the group.
        /// </summary>
        public object GetRadioButtonGroup()
        {
            System.Windows.DependencyObject groupingObject = null;
            System.Windows.FrameworkElement radiobuttonType = (System.Windows.FrameworkElement)theTestObject;
            if (radiobuttonType.TemplatedParent != null)
            {
                groupingObject = radiobuttonType.TemplatedParent;
            }
            else if (radiobuttonType.Parent != null)
            {
                groupingObject = radiobuttonType.Parent;
            }
            else
            {
                groupingObject = GetParentControl(radiobuttonType);
            }

            // For a button placed directly as a TabControl item, the TabItem container generated
            // for it becomes the group. If no container exists, the TabControl is kept.
            if (groupingObject != null && groupingObject is System.Windows.Controls.TabControl && !(radiobuttonType is System.Windows.Controls.TabItem))
            {
                System.Windows.Controls.TabControl tabControlType = (System.Windows.Controls.TabControl)groupingObject;
                System.Windows.DependencyObject dependencyObj = tabControlType.ItemContainerGenerator.ContainerFromItem(radiobuttonType);
                if (dependencyObj is System.Windows.Controls.TabItem)
                    groupingObject = dependencyObj;
            }
            return groupingObject;
        }

        public string GetVariableDataDrivenRecognitionProperty(rs::Property[] properties)
        {
            // Uses only the first property's name; the array must hold at least one element.
            return properties[0].GetPropertyName();
        }

        public bool IsRadioSelected()
        {
            return GetState().IsSelected();
        }

        public override Rational.Test.Ft.Sys.MethodSpecification[] GetDataDrivableCommands(int includeChildren)
        {
            // Under this class's own role, the command comes from the mappable parent, so one
            // command covers a whole group. includeChildren is not read.
            Rational.Test.Ft.Sys.MethodSpecification methodSpecification = GetRole() == "RadioButton" ? GetMappableParent().GetDataDrivableCommand() :
                GetDataDrivableCommand();
            if (methodSpecification != null)
                return new Rational.Test.Ft.Sys.MethodSpecification[] { methodSpecification };
            else
                return null;
        }
    }
}
