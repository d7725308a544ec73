using System.Windows;
using System.Windows.Controls;

using Rational.Test.Ft;
using Rational.Test.Ft.Domain;

namespace Rational.Test.Ft.Domain.Net.Wpf {
	/// <summary>
	/// Proxy for a StatusBarItem; the item itself is kept out of the test object map.
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class StatusBarItemProxy : ContentControlProxy {

		public StatusBarItemProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject) {
		}

        /// <summary>
        /// Overriding this so that we don't map StatusBarItem proxy objects to
        /// the test object map. It's child i.e. contentcontrol object will be mapped
        /// and that will be better
        /// </summary>
        public override bool ShouldBeMapped() {
			return false;
		}
	}
}
