/*
 * Searches the WPF logical tree below a starting object level by level, yielding descendants but
 * never the start itself. A descendant is yielded when it matches a type and, if a name is given,
 * a FrameworkElement name. Each level comes from LogicalTreeHelper.GetChildren, and only children
 * that are DependencyObjects form the next level. Results are lazy, so the tree is walked only as
 * far as the caller enumerates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace FenraNo
{
    public static class SiCLogicalTreeTools
    {
        public static IEnumerable<object> FindChildren(DependencyObject baseVisual, Type childType)
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");
            if (childType == null)
                throw new ArgumentNullException("childType");
            // This method is not an iterator, so both null checks throw at call time.
            return FindChildrenInternal(new[] { baseVisual }, childType, null);
        }

        /// <summary>
        /// As an iterator, this method checks baseVisual only when enumeration begins, not when it
        /// is called.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(DependencyObject baseVisual)
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");
            // The cast to T succeeds because the filter uses typeof(T).IsInstanceOfType.
            foreach (T current in FindChildrenInternal(new[] { baseVisual }, typeof(T), null))
                yield return current;
        }

        /// <summary>
        /// Returns the first match in level order, or null.
        /// </summary>
        private static object FindChildInternal(DependencyObject parent, Type childType, string name)
        {
            IEnumerator<object> e = FindChildrenInternal(new[] { parent }, childType, name).GetEnumerator();
            return e.MoveNext() ? e.Current : null;
        }

        private static IEnumerable<object> FindChildrenInternal(IEnumerable<DependencyObject> parents, Type childType, string name)
        {
            var children = new List<DependencyObject>();
            foreach (var child in GetChildren(parents))
            {
                if (child != null &&
                    (childType == null || childType.IsInstanceOfType(child)) &&
                    (name == null || ((child is FrameworkElement) && name.Equals(((FrameworkElement)child).Name, StringComparison.InvariantCulture))))
                    yield return child;
                // Children that are not DependencyObjects, such as plain text content, can still
                // be yielded but have no children searched.
                if (child is DependencyObject)
                    children.Add((DependencyObject)child);
            }

            // The recursion ends at the first level that contains no DependencyObject children.
            if (children.Count == 0)
                yield break;
            foreach (var child in FindChildrenInternal(children, childType, name))
                yield return child;
        }

        public static IEnumerable<object> GetChildren(IEnumerable<DependencyObject> parents)
        {
            if (parents == null)
                throw new ArgumentNullException("parents");
            // Flattens the direct children of all parents in order; being an iterator, it throws
            // for null parents only when enumerated.
            foreach (DependencyObject parent in parents)
                foreach (object child in LogicalTreeHelper.GetChildren(parent))
                    yield return child;
        }
    }
}
