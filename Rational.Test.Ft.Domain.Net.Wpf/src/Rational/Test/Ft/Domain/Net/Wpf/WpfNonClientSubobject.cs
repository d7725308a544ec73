using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// This abstract class defines the interface for all the classes that define
	/// non-client sub-objects used internally by the toolkit.
	/// </summary>
	public abstract class WpfNonClientSubobject
	{
        /// <summary>
        /// The window for which this non-managed subobject was created.
        /// This can be null if hwnd is set on construction.
        /// </summary>
        protected Window window;

        /// <summary>
        /// Win32 handle to the window for which this non-managed subobject was created.
        /// </summary>
        protected IntPtr hwnd; 

		/// <summary>
		/// Leaves hwnd as zero; the other constructor leaves window null, so exactly one of the two
		/// is set.
		/// </summary>
		public WpfNonClientSubobject(Window window)
		{
			this.window = window;
		} /* Constructor */

        /// <summary>
        /// Creates a non client sub object based on the win32 Hwnd.
        /// The Hwnd is usually one of the sub-non client objects of 
        /// a larger window.
        /// </summary>
        /// <param name="Hwnd"></param>
        public WpfNonClientSubobject(IntPtr Hwnd)
        {
            // Used for sub-non-client parts of a larger window that have their own Win32 handle
            // but no WPF Window.
            this.hwnd = Hwnd;
        } /* Constructor */

	} /* Class - WpfNonClientSubobject */
} /* Namespace */
