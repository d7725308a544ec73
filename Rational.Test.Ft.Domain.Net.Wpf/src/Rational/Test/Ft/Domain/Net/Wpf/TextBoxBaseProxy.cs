using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    [ThreadingModel(ThreadingModel.STA)]
    public class TextBoxBaseProxy : ControlProxy
    {
        public TextBoxBaseProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject) { }

        /// <summary>
        /// Gets the role for a 3x TextBoxBase
        /// </summary>
        /// <returns>Returns TEXT_FIELD</returns>
        public override string GetRole()
        {
            return "Text";
        }

        /// <summary>
        /// Checks if the control is an 'Editable' one.
        /// </summary>
        public virtual bool IsEditable()
        {
            return !((TextBoxBase)theTestObject).IsReadOnly;
        }

        /// <summary>
        /// Returns the proxy class name of 3x TextBoxBase
        /// </summary>
        public override string GetTestObjectClassName()
        {
            return WPFTEXTGUISUBITEMTESTOBJECT_CLASSNAME;
        }
    }
}
