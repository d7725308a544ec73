/*
 * Proxy for a WPF StatusBar that keeps the ItemsControl behavior of its base class and reports its
 * role as "StatusBar".
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Rational.Test.Ft;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Object.Interfaces;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Value;
using Rational.Test.Ft.Vp;

namespace Rational.Test.Ft.Domain.Net.Wpf {

    [ThreadingModel(ThreadingModel.STA)]
    public class StatusBarProxy : ItemsControlProxy {

        private StatusBar myStatusBarObject;

        public StatusBarProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
            : base(domain, channel, theTestObject) {
            // The cast throws InvalidCastException when the wrapped object is not a StatusBar.
            this.myStatusBarObject = (StatusBar)theTestObject;
        }

        #region Public

        public override String GetRole() {
            return "StatusBar";
        }

        #endregion

    }
}
