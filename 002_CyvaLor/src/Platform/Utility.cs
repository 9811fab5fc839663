using System.Collections.Generic;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Platform
{
    /// <summary>
    /// A collection of general Utility methods
    /// </summary>
    public static class Utility
    {
        #region Image
        /// <summary>
        /// Converts a scale- e.g. 1.25- and a base string- e.g. .png- into a filename
        /// scale .scale-125.png
        /// </summary>
        /// <param name="scale">The scale to use, i.e. 1.25</param>
        /// <param name="extension">The extension to use, i.e. .png</param>
        /// <returns>The equivilent filename</returns>
        public static string ScaleFactorToFileExtension(double scale, string extension)
        {
            // Truncates, so 1.4 gives ".scale-140.png". Floating error can drop a point, for
            // example 1.15 * 100 may give 114.
            return ".scale-" + ((int)(scale * 100)) + extension;
        }
        #endregion Image

        #region Control
        /// <summary>
        /// Gets the size and position of an element on the page. Backup for
        /// placemment of placements
        /// </summary>
        /// <param name="element">The element to get the sizes of</param>
        /// <returns>The rectangle representing the size and place of the object</returns>
        public static Windows.Foundation.Rect GetElementRect(this FrameworkElement element)
        {
            if (element == null)
            {
                // A null element gets a 1x1 rect at the origin, so callers still have a non-empty
                // anchor for popups.
                return new Windows.Foundation.Rect(0, 0, 1, 1);
            }
            Windows.UI.Xaml.Media.GeneralTransform transform =
            element.TransformToVisual(null);
            Windows.Foundation.Point point = transform.TransformPoint(
                new Windows.Foundation.Point());
            
            return new Windows.Foundation.Rect(point,
                new Windows.Foundation.Size(element.ActualWidth, element.ActualHeight));
        }
        #endregion Control

        #region Visual Tree
        /// <summary>
        ///Finds the first visual child of type childItem
        /// </summary>
        public static childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            // Search each child, then its descendants (depth-first)
            for (int i = 0; i < Windows.UI.Xaml.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = Windows.UI.Xaml.Media.VisualTreeHelper.GetChild(obj, i);

                // Returns on the first match found depth-first; a matching element's own
                // descendants are not searched.
                if (child != null && child is childItem)
                    return (childItem)child;

                else
                {
                    // Recursion depth equals the tree depth.
                    childItem childOfChild = FindVisualChild<childItem>(child);

                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            // Null means no descendant of this type exists.
            return null;
        }

        /// <summary>
        /// Finds a parent of a given object directly on the visual tree
        /// </summary>
        public static parentItem FindVisualParent<parentItem>(this DependencyObject obj)
            where parentItem : DependencyObject
        {
            var parent = obj;
            do
            {
                // The object itself is never tested, only its ancestors. A null from GetParent
                // fails the type test and ends the loop.
                parent = Windows.UI.Xaml.Media.VisualTreeHelper.GetParent(parent);
                if (parent is parentItem)
                {
                    return (parentItem)parent;
                }
            }
            while (parent != null);
            return null;
        }

        /// <summary>
        /// Finds all the visual children of an object
        /// </summary>
        /// <typeparam name="childItem">The type of children to find</typeparam>
        /// <returns>The matching children</returns>
        public static List<childItem> FindAllVisualChildren<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            List<childItem> list = new List<childItem>();

            for (int i = 0; i < Windows.UI.Xaml.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = Windows.UI.Xaml.Media.VisualTreeHelper.GetChild(obj, i);

                // A matching element's subtree is not searched, so matches nested inside a match
                // are left out.
                if (child != null && child is childItem)
                {
                    list.Add((childItem)child);
                }

                else if (child != null)
                {
                    list.AddRange(FindAllVisualChildren<childItem>(child));
                }
            }

            return list;
        }

        /// <summary>
        /// Determines if the object child is child of the parent obj
        /// </summary>
        /// <param name="obj">The parent object</param>
        /// <param name="child">The child, supposedly, of obj</param>
        /// <returns>True if it is, false if it is not</returns>
        public static bool IsChild(FrameworkElement obj, FrameworkElement child)
        {
            // An element is not counted as its own child.
            if (obj == child || obj == null || child == null)
            {
                return false;
            }
            int count = Windows.UI.Xaml.Media.VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < count; i++)
            {
                // Non-FrameworkElement children, and their subtrees, are skipped entirely.
                FrameworkElement c = Windows.UI.Xaml.Media.VisualTreeHelper.GetChild(obj, i)
                as FrameworkElement;
                if (c != null)
                {
                    if (c == child)
                    {
                        return true;
                    }
                    if (IsChild(c, child))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion Visual Tree
    }
}
