using System.Windows.Controls;
using Rational.Test.Ft.Domain.Net;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	///<summary>
	/// This class implements the Net domain pieces for a WPF UserControl class.
	///</summary>
	public class UserControlProxy : ContentControlProxy
	{
		/// <param name="domain">Net test domain where this proxy is used.</param>
		/// <param name="channel">The channel used for talking to the agent.</param>
		/// <param name="theTestObject">The object that this proxy represents.  This generally corresponds
		/// to a control. </param>
		public UserControlProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject)
			: base(domain, channel, theTestObject)
		{
		}

		/// <returns>The string "Net" -- this is the GUI enabler's role in the channel address space.</returns>
		public override string GetRole()
		{
			// The agent addresses this proxy by this exact literal, so it has to match the role
			// string used by the other Net domain proxies; any other spelling would place the
			// control under a different channel role.
			return "Net";
		}
	}
}
