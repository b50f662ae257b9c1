using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace FenraNo
{
    /// <summary>
    /// https://msdn.microsoft.com/en-us/library/ff461746.aspx
    /// </summary>
    public static class SiCVisualTreeTools
    {
        /// <summary>
        /// Finds a Child of a given item in the visual tree. 
        /// </summary>
        /// <param name="baseVisual">A direct or indirect parent of the queried item.</param>
        /// <returns>The first child item that matches the submitted type parameter. 
        /// If not matching item can be found, a null reference is being returned.</returns>
        public static DependencyObject FindChild(DependencyObject baseVisual, Type childType)
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");
            if (childType == null)
                throw new ArgumentNullException("childType");
            
            return FindChildInternal(baseVisual, childType, null);
        }

        public static DependencyObject FindChild(DependencyObject baseVisual, string name)
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");
            if (name == null)
                throw new ArgumentNullException("name");

            return FindChildInternal(baseVisual, null, name);
        }

        public static T FindChild<T>(DependencyObject baseVisual) 
            where T : DependencyObject
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");

            return (T)FindChildInternal(baseVisual, typeof(T), null);
        }

        public static T FindChild<T>(DependencyObject baseVisual, string name) 
            where T : DependencyObject
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");

            return (T)FindChildInternal(baseVisual, typeof(T), name);
        }

        /// <summary>
        /// Finds all children of a given item in the visual tree. 
        /// </summary>
        /// <param name="baseVisual">
        /// The direct or indirect parent of the queried items.
        /// </param>
        /// <param name="childType">
        /// The type of the queried items.
        /// </param>
        /// <returns>
        /// All children that could be assigned to a variable of a given type.
        /// </returns>
        public static IEnumerable<DependencyObject> FindChildren(DependencyObject baseVisual, Type childType)
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");
            if (childType == null)
                throw new ArgumentNullException("childType");

            return FindChildrenInternal(new[] { baseVisual }, childType, null);
        }

        public static IEnumerable<T> FindChildren<T>(DependencyObject baseVisual) 
            where T : DependencyObject
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");

            foreach (DependencyObject child in FindChildrenInternal(new[] { baseVisual }, typeof(T), null))
                yield return (T)child;
        }

        private static DependencyObject FindChildInternal(DependencyObject parent, Type childType, string name)
        {
            foreach (DependencyObject child in FindChildrenInternal(new[] { parent }, childType, name))
                return child;

            return null;
        }

        internal static IEnumerable<DependencyObject> FindChildrenInternal(IEnumerable<DependencyObject> parents, Type childType, string name)
        {
            List<DependencyObject> nextParents = new List<DependencyObject>();
            foreach (DependencyObject child in GetChildren(parents))
            {
                if (child != null && 
                    (childType == null || childType.IsInstanceOfType(child)) &&
                    (name == null || (child is FrameworkElement && string.Equals(name, ((FrameworkElement)child).Name, StringComparison.InvariantCulture))))
                {
                    yield return child;
                }
                nextParents.Add(child);
            }
            if (nextParents.Count != 0)
                foreach (DependencyObject child in FindChildrenInternal(nextParents, childType, name))
                    yield return child;
        }

        public static IEnumerable<DependencyObject> GetChildren(IEnumerable<DependencyObject> parents)
        {
            if (parents == null)
                throw new ArgumentNullException("parents");
            foreach (DependencyObject parent in parents)
            {
                for (int i = 0, cnt = VisualTreeHelper.GetChildrenCount(parent); i < cnt; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }
            }
        }

        public static IEnumerable<DependencyObject> GetChildrenRecursive(DependencyObject parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            return GetChildrenRecursiveInternal(parent);
        }

        private static IEnumerable<DependencyObject> GetChildrenRecursiveInternal(DependencyObject parent)
        {
            if (parent != null)
            {
                for (int i = 0, cnt = VisualTreeHelper.GetChildrenCount(parent); i < cnt; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    if (child != null)
                    {
                        yield return child;
                        foreach (DependencyObject sub in GetChildrenRecursiveInternal(child))
                        {
                            yield return sub;
                        }
                    }
                }
            }
        }

        public static int EnumChildrenRecursive(DependencyObject parent)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            return EnumChildrenRecursiveInternal<object>(parent, parent, null, null);
        }

        public static int EnumChildrenRecursive<TParam>(DependencyObject parent, SiCEnumElementHandler<TParam> enumHandler, TParam parameter)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            
            return EnumChildrenRecursiveInternal<TParam>(parent, parent, enumHandler, parameter);
        }

        private static int EnumChildrenRecursiveInternal<TParam>(DependencyObject parent, DependencyObject subParent, SiCEnumElementHandler<TParam> enumHandler, TParam parameter)
        {
            int cnt = 0;
            if (subParent != null)
            {
                for (int i = 0, iCnt = VisualTreeHelper.GetChildrenCount(subParent); i < iCnt; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(subParent, i);
                    if (child != null)
                    {
                        bool abort = false;
                        if (enumHandler != null)
                        {
                            enumHandler(parent, child, parameter, ref abort);
                        }
                        cnt++;
                        if (!abort)
                        {
                            cnt += EnumChildrenRecursiveInternal<TParam>(parent, child, enumHandler, parameter);
                        }
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Collects all direct child elements for a parent element.
        /// </summary>
        public static IEnumerable<DependencyObject> GetChildren(DependencyObject parent)
        {
            return GetChildren(parent, null);
        }
        
        internal static IEnumerable<DependencyObject> GetChildren(DependencyObject parent, DependencyObject noThisElement)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");

            for (int i = 0, cnt = VisualTreeHelper.GetChildrenCount(parent); i < cnt; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (noThisElement != child)
                    yield return child;
            }
        }

        /// <summary>
        /// Checks whether or not a visual item is a child of a visual parent element.
        /// </summary>
        /// <param name="parent">
        /// The direct or indirect parent of <paramref name="child"/>.
        /// </param>
        /// <param name="child">
        /// The queried item.
        /// </param>
        /// <returns>
        /// True, if <paramref name="child"/> is a child of the <paramref name="parent"/>; False otherwise.
        /// </returns>
        public static bool IsChildOf(DependencyObject parent, DependencyObject child)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            if (child == null)
                throw new ArgumentNullException("child");

            if (child == parent)
                return false;

            while (child != null)
            {
                if (child == parent)
                    return true;
                child = VisualTreeHelper.GetParent(child);
            }

            return false;
        }

        /// <summary>
        /// Returns a parent element of a given child of the desired element type.
        /// Returns null if no such parent exist.
        /// </summary>
        /// <typeparam name="T">Desired parent element type to find.</typeparam>
        /// <param name="child">A child of the desires parent elment.</param>
        /// <param name="includeChild">When <c>true</c>, then the <paramref name="child"/>
        /// itself will also be checked instead of just it's parents.</param>
        /// <returns>A parent element of the desired type or null if no such parent exist.</returns>
        public static T FindParent<T>(DependencyObject child, bool includeChild = false) where T : DependencyObject
        {
            return (T)FindParent(child, typeof(T), includeChild);
        }

        /// <summary>
        /// Returns a parent element of a given child with the desired type <paramref name="type"/>
        /// Returns null if no matching element exist.
        /// </summary>
        /// <param name="child">A child of the desires parent elment.</param>
        /// <param name="type">Desired type of the parent element to find.</param>
        /// <param name="includeChild">When <c>true</c>, then the <paramref name="child"/>
        /// itself will also be checked instead of just it's parents.</param>
        /// <returns>A parent element of the desired type or null if no such parent exist.</returns>
        public static DependencyObject FindParent(DependencyObject child, Type type, bool includeChild = false)
        {
            if (child == null)
                throw new ArgumentNullException("child");

            if (!includeChild)
                child = VisualTreeHelper.GetParent(child);
            while (child != null)
            {
                if (type.IsInstanceOfType(child))
                    return child;

                child = VisualTreeHelper.GetParent(child);
            }

            return null;
        }

        /// <summary>
        /// Returns a parent element of a given child of the desired element type and name (x:Name).
        /// Returns null if no such parent exist.
        /// </summary>
        /// <typeparam name="T">Desired parent element type to find.</typeparam>
        /// <param name="child">A child of the desires parent elment.</param>
        /// <param name="name">name (x:Name) of the desired parent element to find. If null, only the type will be checked.</param>
        /// <param name="includeChild">When <c>true</c>, then the <paramref name="child"/>
        /// itself will also be checked instead of just it's parents.</param>
        /// <returns>A parent element of the desired type and name or null if no such parent exist.</returns>
        public static T FindParent<T>(DependencyObject child, string name, bool includeChild = false) where T : DependencyObject
        {
            return (T)FindParent(child, typeof(T), name, includeChild);
        }

        /// <summary>
        /// Returns the parent element of a given child of the desired instance name and element type.
        /// Returns null if no such parent exist.
        /// </summary>
        /// <param name="child">A child of the desires parent elment.</param>
        /// <param name="type">Desired type of the parent element to find.</param>
        /// <param name="name">name (x:Name) of the desired parent element to find. If null, only the type will be checked.</param>
        /// <param name="includeChild">When <c>true</c>, then the <paramref name="child"/>
        /// itself will also be checked instead of just it's parents.</param>
        /// <returns>A parent element of the desired type and name or null if no such parent exist.</returns>
        public static DependencyObject FindParent(DependencyObject child, Type type, string name, bool includeChild = false)
        {
            if (child == null)
                throw new ArgumentNullException("child");

            if (!includeChild)
                child = VisualTreeHelper.GetParent(child);
            while (child != null)
            {
                if (type.IsInstanceOfType(child))
                {
                    if (name == null)
                        return child;
                    string server = SiCWpfTools.GetName(child, true);
                    if (server == name)
                        return child;
                }

                child = VisualTreeHelper.GetParent(child);
            }

            return null;
        }

        /// <summary>
        /// Returns the center point of a given element.
        /// </summary>
        public static Point GetCenterPoint(UIElement uie)
        {
            Size size = uie.RenderSize;
            return new Point(size.Width / 2d, size.Height / 2d);
        }

        /// <summary>
        /// Returns the visual tree as a string.
        /// </summary>
        public static string VisualTreeToString(DependencyObject root)
        {
            if (root == null)
                return "VisualTreeToString(): root in <NULL>";

            StringBuilder sb = new StringBuilder();
            VisualTreeToString(sb, root, 0);
            return sb.ToString();
        }

        private static void VisualTreeToString(StringBuilder sb, DependencyObject vis, int level)
        {
            VisualToString(sb, vis, level);

            for (int i = 0, cnt = VisualTreeHelper.GetChildrenCount(vis); i < cnt; i++)
                VisualTreeToString(sb, VisualTreeHelper.GetChild(vis, i), level + 1);
        }

        /// <summary>
        /// Returns the visual tree path as a string.
        /// </summary>
        public static string VisualPathToString(DependencyObject root)
        {
            if (root == null)
                return "VisualPathToString(): root in <NULL>";

            StringBuilder sb = new StringBuilder();
            int level = 0;
            VisualPathToString(sb, root, ref level);
            return sb.ToString();
        }

        private static void VisualPathToString(StringBuilder sb, DependencyObject vis, ref int level)
        {
            if (vis == null)
                return;

            VisualPathToString(sb, VisualTreeHelper.GetParent(vis), ref level);
            VisualToString(sb, vis, level);
            level++;
        }

        /// <summary>
        /// Returns an element as a string.
        /// </summary>
        public static string VisualToString(DependencyObject root)
        {
            if (root == null)
                return "VisualPathToString(): root in <NULL>";

            StringBuilder sb = new StringBuilder();
            VisualToString(sb, root, -1);
            return sb.ToString();
        }

        private static void VisualToString(StringBuilder sb, DependencyObject vis, int level)
        {
            if (level >= 0)
                sb.Append(new String(' ', level * 2));
            sb.Append("-- ");
            sb.Append(vis.GetType().FullName);
            FrameworkElement fe = vis as FrameworkElement;
            if (fe != null)
            {
                sb.Append(" '");
                sb.Append(fe.Name);
                sb.Append('\'');
            }
            if (level >= 0)
                sb.AppendLine();
        }

        /// <summary>
        /// Searches for the visuals that lie in front of a given visual.
        /// The parental hierarchy will be traveled upwards to find them.
        /// </summary>
        public static IEnumerable<DependencyObject> FindVisualsInFrontOf(DependencyObject baseVisual, Type filterType)
        {
            if (baseVisual == null)
                throw new ArgumentNullException("baseVisual");
            if (filterType == null)
                throw new ArgumentNullException("filterType");

            return FindVisualsInFrontOfInternal(baseVisual, null, filterType);
        }
        
        private static IEnumerable<DependencyObject> FindVisualsInFrontOfInternal(DependencyObject parent, DependencyObject startAfter, Type filterType)
        {
            if (parent != null)
            {
                bool found = startAfter == null;
                for (int i = 0, cnt = VisualTreeHelper.GetChildrenCount(parent); i < cnt; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    if (child == null)
                        continue;
                    if (found)
                    {
                        if (filterType == null || filterType.IsAssignableFrom(child.GetType()))
                            yield return child;
                        foreach (DependencyObject child2 in FindChildrenInternal(new[] { child }, filterType, null))
                            yield return child2;
                    }
                    if (child == startAfter)
                        found = true;
                }

                foreach (DependencyObject child in FindVisualsInFrontOfInternal(VisualTreeHelper.GetParent(parent), parent, filterType))
                    yield return child;
            }
        }

        /// <summary>
        /// Determines the visual root-element of a specified element.
        /// </summary>
        public static Visual GetRootVisual(DependencyObject child)
        {
            if (child == null)
                throw new ArgumentNullException("child");

            PresentationSource presentationSource = PresentationSource.FromDependencyObject(child);
            if (presentationSource == null)
                return null;

            return presentationSource.RootVisual;
        }

        /// <summary>
        /// Determines the visual item of an object, whether it is a <see cref="Visual"/>, <see cref="Visual3D"/> or some kind of <see cref="ContentElement"/> or <see cref="FrameworkContentElement"/>.
        /// </summary>
        public static DependencyObject GetVisualOf(object obj)
        {
            if (obj is Visual)
                return (DependencyObject)obj;
            if (obj is Visual3D)
                return (DependencyObject)obj;
            if (obj is FrameworkContentElement)
                return GetVisualOf(((FrameworkContentElement)obj).Parent);
            if (obj is ContentElement)
                return GetVisualOf(ContentOperations.GetParent((ContentElement)obj));

            return null;
        }
    }
}
