/*
 * Gives a WPF BlockUIContainer, a document block that hosts one UI element, a children list made
 * of that single hosted element.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Value;
using Value = Rational.Test.Ft.Value;
using Rational.Test.Ft;
using Rational.Test.Ft.Domain;
using System.Windows.Automation;
using System.Windows.Forms;
using Rational.Test.Ft.Script;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Spy definition for System.Windows.Documents.BlockUIContainer
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class BlockUIContainerProxy : ParagraphProxy
	{
		public BlockUIContainerProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}

		/// <summary>
		/// Replaces the base's children with the hosted Child: a one-element array when it is set,
		/// otherwise null rather than an empty array.
		/// </summary>
		public override ProxyTestObject[] GetChildren()
		{
			ProxyTestObject[] returnChild=null;
			System.Windows.UIElement child=((System.Windows.Documents.BlockUIContainer)theTestObject).Child;
			if (child!=null)
			{
				returnChild=new ProxyTestObject[1];
				returnChild[0]=domain.GetProxy(child,channel);
			}
			return returnChild;
		}
	}
}
