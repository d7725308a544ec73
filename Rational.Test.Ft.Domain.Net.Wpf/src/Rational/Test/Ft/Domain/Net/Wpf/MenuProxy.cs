/*
 * Specializes the menu proxy for the WPF Menu control, keeping a typed reference to it while all
 * behavior comes from MenuBaseProxy.
 */
namespace Rational.Test.Ft.Domain.Net.Wpf
{
    using Rational.Test.Ft.Domain;
    using System.Windows.Controls;
    using Rational.Test.Ft;

    [ThreadingModel(ThreadingModel.STA)]
    public class MenuProxy : MenuBaseProxy
    {
        private Menu myMenuObject;

        public MenuProxy(NetTestDomainImplementation domain, Rational.Test.Ft.Domain.IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject)
        {
            this.myMenuObject = (Menu)theTestObject;
        }
    }

}
