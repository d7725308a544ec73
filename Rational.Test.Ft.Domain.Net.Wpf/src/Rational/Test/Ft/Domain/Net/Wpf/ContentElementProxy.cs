using System.Windows;
using System.Windows.Controls;
using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Script;
using Rational.Test.Ft.Vp;
using Rational.Test.Ft.Vp.Impl;
using Rational.Test.Ft.Util;
using Rational.Test.Ft.Services;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Proxy for WPF ContentElement, exposing its enabled and focus state and focus moves.
	/// </summary>
	[ThreadingModel(ThreadingModel.STA)]
	public class ContentElementProxy : ObjectProxy
	{
		public ContentElementProxy(NetTestDomainImplementation domain, IChannel channel, object theTestObject) : base(domain, channel, theTestObject)
		{
		}
		
		/// <summary>
		/// Provides the staus of the object whether it is enabled or not.
		/// </summary>
		/// <returns>
		/// true if the object is enabled.
		/// false if the object is disabled.
		/// </returns>
		public virtual bool IsEnabled()
		{
			// The cast throws if the wrapped object is not a ContentElement.
			return (((System.Windows.ContentElement)theTestObject).IsEnabled);
		}

		/// <summary>
		/// Provides the staus of the object whether it is focused or not.
		/// </summary>
		/// <returns>
		/// true if the object is focused
		/// false if the object is not focused
		/// </returns>
		public virtual bool IsFocused()
		{
			return (((System.Windows.ContentElement) theTestObject).IsFocused);
		}

		/// <summary>
		/// Attempts to fucus on the object.
		/// </summary>
		/// <returns>
		/// true if successful
		/// false if focus is unsuccessful
		/// </returns>
		public virtual bool Focus()
		{
			return ((System.Windows.ContentElement) theTestObject).Focus();
		}

		/// <summary>
		/// Moves focus in the specified direction
		/// </summary>
		/// <param name="dir">Move focus in the element that has focus</param>
		/// <returns>
		/// true if focus successfully moved
		/// false of focus can't be moved
		/// </returns>
		public virtual bool MoveFocus(FocusNavDirection dir)
		{
			System.Windows.Input.TraversalRequest request = null;
			bool methodResult = false;

			// Only DOWN is supported; any other direction leaves focus unchanged and returns
			// false.
			if(dir.IsDown())
			{
				request = new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Down);
				methodResult = ((System.Windows.ContentElement)theTestObject).MoveFocus(request);
			}

			return methodResult;
		}
	}
}
