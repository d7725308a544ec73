using System;
using System.Collections;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

using Rational.Test.Ft.Domain;
using Rational.Test.Ft.Sys.Graphical;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Contains helper methods for dealing with WPF objects.
	/// </summary>
	public class WpfHelper
	{
		/// <summary>
		/// Flag for GetAncestor that retrieves the parent window.
		/// </summary>
		private const uint GA_PARENT = 1;

		/// <summary>
		/// Contains a collection of supported Wpf element types used for determining
		/// which elements should not be trimmed when perform scaled trimming of the logical tree.
		/// </summary>
		private static ArrayList supportedElementTypes;

		/// <summary>
		/// Stores the appropriate TextBlock value given a Button. If a button has
		/// both a TextBlock and a Image, since a peer has a single Name we must determine
		/// which to use.
		/// </summary>
		private static string textBlockValue;

		/// <summary>
		/// The list is built once per process and GetSupportedElements hands out this same
		/// instance, so callers that change it change it for everyone.
		/// </summary>
		static WpfHelper()
		{
			supportedElementTypes = new ArrayList();

			supportedElementTypes.Add(typeof(System.Windows.UIElement));
			supportedElementTypes.Add(typeof(System.Windows.FrameworkElement));
			supportedElementTypes.Add(typeof(System.Windows.Controls.Control));
			supportedElementTypes.Add(typeof(System.Windows.Controls.HeaderedItemsControl));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ItemsControl));
			supportedElementTypes.Add(typeof(System.Windows.Controls.Label));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ListBox));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ListBoxItem));
			supportedElementTypes.Add(typeof(System.Windows.Controls.Button));
			supportedElementTypes.Add(typeof(System.Windows.Controls.TextBox));
			supportedElementTypes.Add(typeof(System.Windows.Controls.TextBlock));
			supportedElementTypes.Add(typeof(System.Windows.Controls.Panel));
			supportedElementTypes.Add(typeof(System.Windows.Controls.TreeView));
			supportedElementTypes.Add(typeof(System.Windows.Controls.TreeViewItem));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ListView));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ListViewItem));
			supportedElementTypes.Add(typeof(System.Windows.Controls.RadioButton));
			supportedElementTypes.Add(typeof(System.Windows.Controls.StackPanel));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ComboBox));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ComboBoxItem));
			supportedElementTypes.Add(typeof(System.Windows.Controls.CheckBox));
			supportedElementTypes.Add(typeof(System.Windows.Window));
			supportedElementTypes.Add(typeof(System.Windows.Navigation.NavigationWindow));
			supportedElementTypes.Add(typeof(System.Windows.Controls.MenuItem));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ToolBar));
			supportedElementTypes.Add(typeof(System.Windows.Controls.ContextMenu));
			supportedElementTypes.Add(typeof(System.Windows.Controls.Menu));
			supportedElementTypes.Add(typeof(System.Windows.Controls.TabControl));
			supportedElementTypes.Add(typeof(System.Windows.Controls.TabItem));
		} /* Static Initializer */

		/// <summary>
		/// Gets or sets the appropriate TextBlock value given a Button that contains
		/// both an Image and a TextBlock
		/// </summary>
		public static string TextBlockValue
		{
			// Backed by a single static field, so all threads and all buttons share one value; the
			// last write wins.
			get
			{
				return WpfHelper.textBlockValue;
			}
			set
			{
				WpfHelper.textBlockValue = value;
			}
		} /* PublicMethod */

		/// <summary>
		/// Given a handle to a window that represents a Wpf UI object, it returns the
		/// object for the handle.
		/// </summary>
		/// <param name="handle">The window handle to check as a Wpf element</param>
		/// <returns></returns>
		public static object WpfObjectFromHandle(IntPtr handle)
		{
			// A zero handle cannot belong to an HwndSource, so it is rejected before the lookup.
			if (handle == IntPtr.Zero)
			{
				return null;
			}

			// FromHwnd yields null for windows not created by WPF in this process, which makes
			// this a test for "is this a WPF window".
			HwndSource source = HwndSource.FromHwnd(handle);
			if (source == null)
			{
				return null;
			}

			return source.RootVisual;
		} /* PublicMethod */

		/// <summary>
		/// Given a window handle, this method returns the Wpf control at the corresponding
		/// screen point of this window.The logic used here is:
		/// First find the top-level parent of the provided window. The window is converted into
		/// an HwndSource and the RootVisual is extracted from it. Using VisualTreeHelper we find 
		/// which objects are at the point. We return the last (i.e top most object as 
		/// determined by Win32) of the objects. 
		/// </summary>
		/// <param name="handle">Window Handle</param>
		/// <returns> Wpf Object or null</returns>
		public static object WpfControlAtThisWindowPoint(IntPtr handle)
		{
			// Zero handles return null without touching the channel or the hit test.
			if (handle == IntPtr.Zero)
			{
				return null;
			}

			object rtn = null;

			//find the top parent window
			IntPtr topHwnd = WpfHelper.GetTopWindow(handle);

			//convert it into HwndSource
			HwndSource source = HwndSource.FromHwnd(topHwnd);

			if (source != null)
			{
				//find the window screen point
				Rational.Test.Ft.Sys.Graphical.Rect rect = new Rational.Test.Ft.Sys.Graphical.Rect();
				// The point is the centre of the given window in screen pixels; for a rect of left
				// 100, right 300, top 50, bottom 150 it is (200, 100), with integer division
				// dropping any half pixel.
				Win32Layer.GetWindowRect(handle, ref rect);
				System.Windows.Point pt = new System.Windows.Point((rect.left + rect.right) / 2, (rect.top + rect.bottom) / 2);

				// The hit test has to run on the thread that owns the WPF visuals, so it is sent
				// through that window's channel and not run here.
				ThreadChannel runner = NetTestDomainImplementation.GetUsableChannel(handle);

				HitTestObjectsRunnable runnable = new HitTestObjectsRunnable(source.RootVisual, pt);
				object potentialHitTestRslts = runner.Send(runnable);

				// The runnable returns null when the point falls outside the root, and an empty
				// list when no element holds it.
				if ((potentialHitTestRslts != null) && (potentialHitTestRslts is ArrayList) && (((ArrayList)potentialHitTestRslts).Count > 0))
				{
					ArrayList objectsAtLoc = (ArrayList)potentialHitTestRslts;
					// The filter records candidates in the order WPF visits them, so the last
					// entry is taken as the topmost one.
					rtn = objectsAtLoc[objectsAtLoc.Count - 1];
				}
			}

			return rtn;
		} /* PublicMethod */

		/// <summary>
		/// Walks up the parent chain of the given window until the desktop window
		/// is reached and returns the last window found before it.
		/// </summary>
		/// <param name="handle">Window Handle</param>
		/// <returns>Handle of the top-level window</returns>
		public static IntPtr GetTopWindow(IntPtr handle)
		{
			// Starts from the given handle, so a handle that is already top-level is returned
			// itself.
			IntPtr parent = Win32Layer.GetAncestor(handle, GA_PARENT);
			IntPtr topWindow = handle;
			// Stops at zero or at the desktop, leaving topWindow on the last window below the
			// desktop.
			for (; parent != IntPtr.Zero && !Win32Layer.IsDesktopWindow(parent); parent = Win32Layer.GetAncestor(parent, GA_PARENT))
			{
				topWindow = parent;
			}
			return topWindow;
		} /* PublicMethod */

		/// <summary>
		/// Returns the collection of supported Wpf element types.
		/// </summary>
		public static ArrayList GetSupportedElements()
		{
			return supportedElementTypes;
		} /* PublicMethod */

		/// <summary>
		/// Determines whether the given object is a Wpf visual.
		/// </summary>
		public static bool IsWpfObject(object obj)
		{
			return obj is Visual;
		} /* PublicMethod */

		/// <summary>
		/// Returns a description of the dispatcher thread that owns the given Wpf object.
		/// </summary>
		public static string GetUsableChannel(object wpfObject)
		{
			// The cast throws for anything that is not a Visual; callers can check with
			// IsWpfObject first.
			Visual visual = (Visual)wpfObject;
			return visual.Dispatcher.Thread.ToString();
		} /* PublicMethod */

		/// <summary>
		/// This runnable is used to determine what Wpf objects are the given screen coordinate.
		/// This should be executed on the main Windows message pump thread.
		/// </summary>
		public class HitTestObjectsRunnable : ChannelRunnable
		{
			// These are the Wpf objects and coordinate that we are evaluating 
			private Visual visual;
			private System.Windows.Point point;

			// These are our return results.
			private ArrayList potentialHitTestRslts = new ArrayList();

			/// <summary>
			/// The point is in screen coordinates; Send converts it into the visual's space.
			/// </summary>
			public HitTestObjectsRunnable(System.Windows.Media.Visual visual, System.Windows.Point point)
			{
				this.visual = visual;
				this.point = point;
			} /* Constructor */

			/// <summary>
			/// This filter callback is invoked by WPF for every potential hit test target, before
			/// its bounds are tested. Each candidate whose bounds hold the point is recorded and the
			/// hit test continues.
			/// </summary>
			private HitTestFilterBehavior GetChildAtPointFilter(DependencyObject potentialHitTestTarget)
			{
				// Continue means every element under the point is visited and added, not just the
				// first hit.
				HitTestFilterBehavior filter = HitTestFilterBehavior.Continue;

				// Collection a list of all possible candidates under pointer.
				UIElement candidate = potentialHitTestTarget as UIElement;
				if ((candidate != null) && new System.Windows.Rect(candidate.RenderSize).Contains(candidate.PointFromScreen(this.point)))
					this.potentialHitTestRslts.Add(potentialHitTestTarget);
				return filter;
			} /* PrivateMethod */

			/// <summary>
			/// This result callback is invoked by WPF for each hit test result.
			/// It always lets the hit test operation continue.
			/// </summary>
			private HitTestResultBehavior GetChildAtPointResult(HitTestResult result)
			{
				// Results are ignored because the candidates are already collected by the filter.
				return HitTestResultBehavior.Continue;
			} /* PrivateMethod */

			/// <summary>
			/// Send method called by external thread. This method does
			/// the object hit test.
			/// </summary>
			/// <returns>Objects at target point.</returns>
			public override object Send()
			{

				// PointFromScreen needs the visual to be attached to a presentation source and
				// must run on its dispatcher thread.
				System.Windows.Point pt = this.visual.PointFromScreen(point);

				// The point is rejected only when both coordinates are negative.
				if ((pt.X >= 0) || (pt.Y >= 0))
				{
					// Determine hit tested objects.
					System.Windows.Media.VisualTreeHelper.HitTest(this.visual,
																  new HitTestFilterCallback(GetChildAtPointFilter),
																  new HitTestResultCallback(GetChildAtPointResult),
																  new PointHitTestParameters(pt));

					// The list is an instance field, so calling Send again on the same runnable
					// appends to the earlier results.
					return this.potentialHitTestRslts;
				}
				else
				{
					return null;
				}
			} /* PublicMethod */

		} /* InnerClass - HitTestObjectsRunnable */
	} /* Class - WpfHelper */
} /* Namespace */
