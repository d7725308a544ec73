using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Media;

using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
	/// <summary>
	/// Contains utility classes for working with the Wpf.
	/// </summary>
	public class WpfUtil
	{
		/// <summary>
		/// Gets or sets the clicked object the user has clicked on     
		/// </summary>
		public static WpfUtil.ClickedObject clickedObject = WpfUtil.ClickedObject.Nothing;

		/// <summary>
		/// Prints out debug statements.
		/// </summary>
		private static FtDebug debug = new FtDebug("WpfUtil");

		public enum ClickedObject
		{
			Nothing,
			Expander
		} /* InnerClass */

		public WpfUtil()
		{

		} // Contructor

        /// <summary>
        /// Gets the bouding rectangle of a given Wpf element relative the screen.
        /// This assumes that the the Visual given is not a top-most Visual (
        /// that is parent == null.).
        /// </summary>
        /// <param name="element">Visual Element</param>
        /// <returns>WPF.Rect</returns>
        public static System.Windows.Rect GetClippedScreenRect(UIElement element)
        {
            // Starts from the element's own size at its origin, then moves up the tree one
            // UIElement at a time.
            System.Windows.Rect parentRect = new System.Windows.Rect(0, 0, element.RenderSize.Width, element.RenderSize.Height);
            DependencyObject parent;
            // Non-UIElement parents are skipped, and the next UIElement ancestor is transformed to
            // directly from the current element.
            for (parent = GetParent(element); parent != null; parent = GetParent(parent))
            {
                if (parent is UIElement)
                {
                    // Each step maps the running rect into the parent's space and intersects it
                    // with the parent's own size, so the result is clipped by every ancestor.
                    GeneralTransform generalTransform = element.TransformToAncestor((UIElement)parent);
                    System.Windows.Rect transformedBounds = generalTransform.TransformBounds(parentRect);
                    System.Windows.Rect parentBounds = new System.Windows.Rect(0, 0, ((UIElement)parent).RenderSize.Width, ((UIElement)parent).RenderSize.Height);
                    // Intersect turns the rect into Rect.Empty when there is no overlap; from then
                    // on it stays empty and its Location becomes infinite.
                    transformedBounds.Intersect(parentBounds);
                    parentRect = transformedBounds;
                    element = (UIElement)parent;
                }
            }
            // element is never null here, since it only ever takes UIElement values, so the last
            // ancestor found always converts the rect to screen space.
            if (element != null)
            {
                //
                // This is the top most Visual ..Get the Screen coordinates
                //
                System.Windows.Point point = element.PointToScreen(parentRect.Location);
                parentRect = new System.Windows.Rect(point.X, point.Y, parentRect.Width, parentRect.Height);
            }
            return parentRect;
        } /* PublicMethod */


		/// <summary>
		/// Gets the client bouding rectangle of a given Wpf element relative to its topmost parent.
		/// This assumes that the the Visual given is not a top-most Visual
		/// that is parent == null). The point returned is the client point relative to the topmost parent (NOT SCREEN).
		/// The rectangle is clipped against every parent up the visual tree.
		/// </summary>
		/// <param name="element">Visual Element</param>
		/// <returns>WPF.Rect</returns>
		public static System.Windows.Rect GetClippedClientRect(UIElement element)
		{
			// Same clipping walk as GetClippedScreenRect, but the rect is left in the coordinates
			// of the topmost UIElement and not in screen space.
			System.Windows.Rect parentRect = new System.Windows.Rect(0, 0, element.RenderSize.Width, element.RenderSize.Height);
			DependencyObject parent;
			for (parent = GetParent(element); parent != null; parent = GetParent(parent))
			{
				if (parent is UIElement)
				{
					GeneralTransform generalTransform = element.TransformToAncestor((UIElement)parent);
					System.Windows.Rect transformedBounds = generalTransform.TransformBounds(parentRect);
					System.Windows.Rect parentBounds = new System.Windows.Rect(0, 0, ((UIElement)parent).RenderSize.Width, ((UIElement)parent).RenderSize.Height);
					transformedBounds.Intersect(parentBounds);
					parentRect = transformedBounds;
					element = (UIElement)parent;
				}
			}
			return parentRect;
		} /* PublicMethod */

		/// <summary>
		/// Depth-first dump that writes one line per visual, prefixed by one dash per level; a deep
		/// tree builds a long string through repeated concatenation.
		/// </summary>
		public static void PrintVisualTree(int indent, ref string str, Visual visual)
		{
			string space = "";
			for (int i = 0; i < indent; i++)
			{
				space += "-";
			}

			str = str + space + visual.GetType().ToString() + Environment.NewLine;

			indent++;
			for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(visual); i++)
			{
				// The cast throws if a child is a Visual3D or another non-Visual.
				PrintVisualTree(indent, ref str, (Visual)System.Windows.Media.VisualTreeHelper.GetChild(visual, i));
			}
		} /* PublicMethod */

		/// <summary>
		/// Walks upward through logical parents and stops at the first object that is not a
		/// FrameworkElement, including null.
		/// </summary>
		public static void PrintParentLogicalTree(int indent, ref string str, object obj)
		{
			if (obj is System.Windows.FrameworkElement)
			{
				FrameworkElement element = (FrameworkElement)obj;
				string space = "";
				for (int i = 0; i < indent; i++)
				{
					space += "-";
				}
				// A new peer is created for each line just to read the name and bounds; it is not
				// attached to the element.
				FrameworkElementAutomationPeer a = new FrameworkElementAutomationPeer(element);
				str = str + space + element.GetType().ToString() + "\t" + a.GetName() + "\t" + a.GetBoundingRectangle().ToString() + Environment.NewLine;

				DependencyObject parent = System.Windows.LogicalTreeHelper.GetParent(element);

				indent++;
				PrintParentLogicalTree(indent, ref str, parent);
			}
		} /* PublicMethod */

		/// <summary>
		/// FrameworkElements print their peer name and bounds, while other Visuals print only their
		/// type; the walk stops at the first non-Visual, including null.
		/// </summary>
		public static void PrintParentVisualTree(int indent, ref string str, object obj)
		{
			if (obj is FrameworkElement)
			{
				FrameworkElement element = (FrameworkElement)obj;
				string space = "";
				for (int i = 0; i < indent; i++)
				{
					space += "-";
				}
				FrameworkElementAutomationPeer a = new FrameworkElementAutomationPeer(element);
				str = str + space + element.GetType().ToString() + "\t" + a.GetName() + "\t" + a.GetBoundingRectangle().ToString() + Environment.NewLine;

				DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(element);

				indent++;
				PrintParentVisualTree(indent, ref str, parent);
			}
			else if (obj is Visual)
			{
				Visual element = (Visual)obj;
				string space = "";
				for (int i = 0; i < indent; i++)
				{
					space += "-";
				}
				str = str + space + element.GetType().ToString() + Environment.NewLine;

				DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(element);

				indent++;
				PrintParentVisualTree(indent, ref str, parent);
			}
		} /* PublicMethod */

		/// <summary>
		/// Failures while reading the properties, such as an element that has gone away, are logged
		/// as a stack trace and not rethrown.
		/// </summary>
		public void PrintAutomationElement(AutomationElement element)
		{

			try
			{
				debug.Debug("ControlType = " + element.Current.ControlType.ProgrammaticName);
				debug.Debug("Name = " + element.Current.Name);
				debug.Debug("ClassName = " + element.Current.ClassName);
				debug.Debug("Id = " + element.Current.AutomationId);
			}
			catch (Exception e)
			{
				debug.Debug(e.StackTrace);
			}
		} /* PublicMethod */

		/// <summary>
		/// Logical children can be plain objects such as strings; these print as a type line
		/// without indentation and are not walked further.
		/// </summary>
		public static void PrintLogicalTree(int indent, ref string str, object obj)
		{
			if (obj is FrameworkElement)
			{
				FrameworkElement element = (FrameworkElement)obj;
				string space = "";
				for (int i = 0; i < indent; i++)
				{
					space += "-";
				}
				FrameworkElementAutomationPeer a = new FrameworkElementAutomationPeer(element);
				str = str + space + element.GetType().ToString() + "\t" + a.GetName() + "\t" + a.GetBoundingRectangle().ToString() + Environment.NewLine;
				System.Collections.IEnumerable children = System.Windows.LogicalTreeHelper.GetChildren(element);
				indent++;
				foreach (object child in children)
				{
					PrintLogicalTree(indent, ref str, child);
				}
			}
			else
			{
				// A null obj throws here.
				str = str + "Logical Type: " + obj.GetType() + Environment.NewLine;
			}
		} /* PublicMethod */

		/// <summary>
		/// Given a Visual element, returns the child descendant element of a certain type. This is
		/// a fairly slow and expensive operation, and only use is really for a last-ditch attempt
		/// to discover what element type a given object really is, or what it could potentially be.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="descendantType"></param>
		/// <returns></returns>
		public static Visual GetDescendantByType(Visual element, Type descendantType)
		{
			if (element == null)
				return null;

			// The type match is exact, so subclasses of descendantType are not found.
			if (element is FrameworkElement && (element as FrameworkElement).GetType() == descendantType)
				return element;

			Visual foundElement = null;
			// Applying the template first makes sure template-generated children exist before they
			// are counted.
			if (element is FrameworkElement)
				(element as FrameworkElement).ApplyTemplate();

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
			{
				Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
				foundElement = GetDescendantByType(visual, descendantType);
				if (foundElement != null)
					break;
			}

			return foundElement;
		} /* PublicMethod */

		/// <summary>
		/// Given a Visual element, returns the child descendant element via Wpf Name from a given object.
		/// </summary>
		/// <param name="element"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static Visual GetDescendantByName(Visual element, string name)
		{
			if (element == null)
				return null;

			// Matches the first element whose Name equals the value, in depth-first order; the
			// check is ordinal and case-sensitive.
			if (element is FrameworkElement && (element as FrameworkElement).Name == name)
				return element;

			Visual foundElement = null;
			if (element is FrameworkElement)
				(element as FrameworkElement).ApplyTemplate();

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
			{
				Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
				foundElement = GetDescendantByName(visual, name);
				if (foundElement != null)
					break;
			}

			return foundElement;
		} /* PublicMethod */

		/// <summary>
		/// This method returns the month in the following format MMM (Jan, Feb, etc.) given a 
		/// Date Time. 
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public static String GetMonth(System.DateTime dt)
		{
			// Uses fixed English abbreviations, not the current culture, so the output always
			// matches what GetMonth(string) parses back.
			int month = dt.Month;
			string monthInLetters = null;
			switch (month)
			{
				case 1: monthInLetters = "Jan";
					break;
				case 2: monthInLetters = "Feb";
					break;
				case 3: monthInLetters = "Mar";
					break;
				case 4: monthInLetters = "Apr";
					break;
				case 5: monthInLetters = "May";
					break;
				case 6: monthInLetters = "Jun";
					break;
				case 7: monthInLetters = "Jul";
					break;
				case 8: monthInLetters = "Aug";
					break;
				case 9: monthInLetters = "Sep";
					break;
				case 10: monthInLetters = "Oct";
					break;
				case 11: monthInLetters = "Nov";
					break;
				case 12: monthInLetters = "Dec";
					break;
				default: monthInLetters = "invalid";
					break;
			}

			return monthInLetters;
		} /* PublicMethod */

		/// <summary>
		/// The inverse of GetMonth(DateTime). Matching is ordinal and case-sensitive, unknown text
		/// gives 0, and a null string throws.
		/// </summary>
		public static int GetMonth(String month)
		{
			if (month.Equals("Jan", StringComparison.Ordinal))
			{
				return 1;
			}
			if (month.Equals("Feb", StringComparison.Ordinal))
			{
				return 2;
			}
			if (month.Equals("Mar", StringComparison.Ordinal))
			{
				return 3;
			}
			if (month.Equals("Apr", StringComparison.Ordinal))
			{
				return 4;
			}
			if (month.Equals("May", StringComparison.Ordinal))
			{
				return 5;
			}
			if (month.Equals("Jun", StringComparison.Ordinal))
			{
				return 6;
			}
			if (month.Equals("Jul", StringComparison.Ordinal))
			{
				return 7;
			}
			if (month.Equals("Aug", StringComparison.Ordinal))
			{
				return 8;
			}
			if (month.Equals("Sep", StringComparison.Ordinal))
			{
				return 9;
			}
			if (month.Equals("Oct", StringComparison.Ordinal))
			{
				return 10;
			}
			if (month.Equals("Nov", StringComparison.Ordinal))
			{
				return 11;
			}
			if (month.Equals("Dec", StringComparison.Ordinal))
			{
				return 12;
			}
			return 0;
		}
		/// <summary>
		/// Given a DependencyObject, this function returns it's topmost
		/// parent. If the given DependencyObject has no parents, it returns null.
		/// </summary>
		/// <param name="child"></param>
		/// <returns></returns>
		public static DependencyObject GetTopParent(DependencyObject child)
		{
			DependencyObject topParent = null;
			// Returns the root of the visual tree, or null when child has no visual parent.
			for (DependencyObject thisParent = GetParent(child); thisParent != null; thisParent = GetParent(thisParent))
			{
				topParent = thisParent;
			}
			return topParent;
		} /* PublicMethod */

		/// <summary>
		/// This methods tries to find a parent of any type
		/// </summary>
		/// <param name="child"></param>
		/// <returns></returns>
		public static DependencyObject GetParent(DependencyObject child)
		{
			// Only the visual parent is used; VisualTreeHelper throws for objects that are neither
			// a Visual nor a Visual3D.
			DependencyObject parent = VisualTreeHelper.GetParent(child);
			return parent;
		} /* InternalAPI */

		/// <summary>
		/// This method returns the first descendant of the given type that is found
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		public static T GetVisualChild<T>(Visual parent) where T : Visual
		{
            T child = default(T);
            // Depth-first, and a direct child's own match is checked before its subtree.
            for (int numVisuals = VisualTreeHelper.GetChildrenCount(parent), i = 0; i < numVisuals; i++)
            {
                // The cast throws if a child is not a Visual.
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
		} /* PublicMethod */

		public static List<T> GetVisualChildCollection<T>(object parent) where T : Visual
		{
            List<T> visualCollection = new List<T>();
            // A parent that is not a DependencyObject becomes null here, which GetChildrenCount
            // rejects.
            GetVisualChildCollection<T>(parent as DependencyObject, visualCollection);
            return visualCollection;
		} 

        /// <summary>
        /// Does not descend into matches, so nested elements of the same type below a match are not
        /// collected.
        /// </summary>
        public static void GetVisualChildCollection<T>(DependencyObject parent, List<T> visualCollection) where T : Visual
        {
            for (int numVisuals = VisualTreeHelper.GetChildrenCount(parent), i = 0; i < numVisuals; i++)
            {
                DependencyObject v = VisualTreeHelper.GetChild(parent, i);
                if (v is T)
                {
                    visualCollection.Add(v as T);
                }
                else if (v != null)
                {
                    GetVisualChildCollection<T>(v, visualCollection);
                }
            }
        } 

		/// <summary>
		/// Helper method for getting the visual children of a given parent.
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		public static ArrayList GetChildren(DependencyObject parent)
		{
            int count = VisualTreeHelper.GetChildrenCount(parent);
			ArrayList childList = new ArrayList(count);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                childList.Add(child);
            }
            debug.Debug("GetChildren returned count = " + childList.Count);
            return childList;

		} /* InternalAPI */

		public static AutomationElement GetAutomationElementAtPoint(Point wpfPoint)
		{
			CacheRequest cr = GetCacheRequest();
			// The cache request is active only inside this block, so FromPoint prefetches the
			// listed properties for the returned element.
			using (cr.Activate())
			{
				AutomationElement el = AutomationElement.FromPoint(wpfPoint);
				return el;
			}
		} /* PublicMethod */

		public static CacheRequest GetCacheRequest()
		{
			CacheRequest cr = new CacheRequest();

			// The control view filter leaves out pure layout elements, and Element scope caches
			// just the hit element, not its children.
			cr.TreeFilter = Automation.ControlViewCondition;
			cr.AutomationElementMode = AutomationElementMode.Full;
			cr.TreeScope = TreeScope.Element;

			cr.Add(AutomationElement.IsInvokePatternAvailableProperty);
			cr.Add(AutomationElement.IsRangeValuePatternAvailableProperty);
			cr.Add(AutomationElement.IsSelectionPatternAvailableProperty);
			cr.Add(AutomationElement.AutomationIdProperty);
			cr.Add(AutomationElement.ClassNameProperty);
			cr.Add(AutomationElement.ControlTypeProperty);
			cr.Add(AutomationElement.NameProperty);
			cr.Add(AutomationElement.FrameworkIdProperty);
			return cr;
		} /* PublicMethod */
	} /* Class - WpfUtil */
} /* Namespace */
