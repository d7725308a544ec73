/*
 * Static helpers for the ribbon proxies that search the WPF logical and visual trees. They collect
 * typed logical children, find the nearest typed ancestor in either tree, find the visual root,
 * and test whether a screen point falls on a RibbonToggleButton inside an element.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Media;
using System.Windows.Automation.Peers;

using Rational.Test.Ft.Util;

namespace Rational.Test.Ft.Domain.Net.Wpf
{
    class WpfRibbonUtil
    {
        private static FtDebug debug = new FtDebug("WPFRibbonUtil");

        /// <summary>
        /// Only direct logical children are examined, not deeper descendants; an element with no
        /// matches gives an empty array, not null.
        /// </summary>
        public static T[] GetLogicalChildByType<T>(DependencyObject d) where T : class
        {
            ArrayList array = new ArrayList();            
            System.Collections.IEnumerator children = System.Windows.LogicalTreeHelper.GetChildren(d).GetEnumerator();
            while (children.MoveNext())
            {
                if (children.Current is T)
                {
                    array.Add(children.Current as T);
                }
            }
            T[] objArray = new T[array.Count];
            array.CopyTo(objArray);
            return objArray;
        }
        /**
         * Find the nearest visual ancestor of the given type.
         * @param dependencyObject
         * @return AncestorOfType with generic type <T>
         */
        public static T FindVisualAncestor<T>(DependencyObject dependencyObject) where T : class
        {
            DependencyObject current = dependencyObject;
            // The do-while steps to the parent before testing, so the starting object is never
            // returned even if it is a T; null means no visual ancestor of that type.
            do
            {
                current = VisualTreeHelper.GetParent(current);
                if (FtDebug.DEBUG) debug.verbose("Visual Parent " + ((current != null) ? current.GetType().ToString() : "<NULL>"));
            }
            while(current != null && !(current is T));
            return current as T;
        }
        /**
         * Find the Nearest Logical ancestor of the given type.
         * @param dependencyObject
         * @return AncestorOfType with generic type <T>
         */
        public static T FindLogicalAncestor<T>(DependencyObject dependencyObject) where T : class
        {
            DependencyObject current = dependencyObject;
            do
            {
                // Same walk over the logical tree; it can return a different ancestor than
                // FindVisualAncestor when the two trees differ.
                current = LogicalTreeHelper.GetParent(current);
            }
            while (current != null && !(current is T));
            return current as T;
        }

        /// <summary>
        /// Returns the object itself when it has no visual parent; for a visual chain button,
        /// panel, window it returns the window.
        /// </summary>
        public static DependencyObject GetTopParent(DependencyObject child)
        {
            DependencyObject topParent = child;
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            while (parent != null)
            {
                topParent = parent;
                parent = VisualTreeHelper.GetParent(parent);
            }

            return topParent;
        }

        public static bool IsToggleButtonClicked(System.Windows.FrameworkElement fe, System.Drawing.Point  screenPoint)
        {
            if (FtDebug.DEBUG) debug.verbose("IsToggleButtonClicked called for point " + screenPoint);
            // Get toggle button , if it is there
            bool retValue = false;
            // Uses whichever RibbonToggleButton descendant WpfUtil returns; with none, the answer
            // is false.
            Visual toggleButtonInternal = WpfUtil.GetDescendantByType(fe, typeof(RibbonToggleButton));
            if (toggleButtonInternal != null)
            {
                if (FtDebug.DEBUG) debug.verbose("Found the toggle button in RibbonComboBox");
                // found the toggle button
                RibbonToggleButtonAutomationPeer peer = new RibbonToggleButtonAutomationPeer(toggleButtonInternal as RibbonToggleButton);
                if (peer != null)
                {
                    // The peer's bounding rectangle is in screen coordinates, matching the screen
                    // point passed in.
                    if (peer.GetBoundingRectangle().Contains(screenPoint.X, screenPoint.Y))
                    {
                        retValue = true;
                    }
                }

            }
            if(FtDebug.DEBUG) debug.verbose("IsToggleButtonClicked ? "+ retValue);
            return retValue;
        }
    }
}
