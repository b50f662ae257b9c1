/*
 * Links a data object to the FrameworkElement that shows it. When the NotifyToData attached
 * property turns true, the element subscribes to DataContextChanged. From then on, its current and
 * later data contexts that implement SiIChildObjectInternal get that element as their container;
 * turning the property false unsubscribes and removes the link. FindParent walks the Parent chain
 * of SiIChildObject objects upward and returns the first one of the requested type.
 */
using System;
using System.Windows;
using FenraNo.Data;

namespace FenraNo.Base
{
    public class SiCDataContext
    {
        public static readonly DependencyProperty NotifyToDataProperty =
            DependencyProperty.RegisterAttached("NotifyToData", typeof(bool), typeof(SiCDataContext), new FrameworkPropertyMetadata(SiCItemDependencyObject.FalseBox, NotifyToDataPropertyChanged));

        public static bool GetNotifyToData(FrameworkElement obj)
        {
            return (bool)obj.GetValue(NotifyToDataProperty);
        }

        public static void SetNotifyToData(FrameworkElement obj, bool value)
        {
            obj.SetValue(NotifyToDataProperty, value);
        }

        private static void NotifyToDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            FrameworkElement fe = sender as FrameworkElement;
            bool notifyData = (bool)args.NewValue;
            // Acts only when the bool really changes and the sender is a FrameworkElement.
            if (fe!=null && notifyData!=(bool)args.OldValue)
            {
                object dataContext = fe.DataContext;
                if (notifyData)
                {
                    fe.DataContextChanged += fe_DataContextChanged;
                    if (dataContext != null)
                    {
                        // Treated as a change from null, so an existing data context is linked at
                        // once instead of waiting for the next DataContextChanged.
                        UpdateDataContext(fe, null, dataContext);
                    }
                }
                else
                {
                    fe.DataContextChanged -= fe_DataContextChanged;
                    if (dataContext != null)
                    {
                        UpdateDataContext(fe, dataContext, null);
                    }
                }
            }
        }

        private static void UpdateDataContext(FrameworkElement fe, object oldValue, object newValue)
        {
            // Compares references; the same object on both sides leaves all container links
            // untouched.
            if (oldValue != newValue)
            {
                var child = oldValue as SiIChildObjectInternal;
                // The old object's container is cleared only when it points at this element, so an
                // object shown in several elements keeps the link of the element that claimed it.
                if (child != null && child.ContainerInternal == fe)
                {
                    child.ContainerInternal = null;
                }

                child = newValue as SiIChildObjectInternal;
                // The first element wins: an object that already has a container keeps it.
                if (child != null && child.ContainerInternal == null)
                {
                    child.ContainerInternal = fe;
                }
            }
        }

        static void fe_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateDataContext(sender as FrameworkElement, e.OldValue, e.NewValue);
        }

        private static object GetParent(object child)
        {
            var childObject = child as SiIChildObject;
            if (childObject != null)
            {
                return childObject.Parent;
            }

            return null;
        }

        public static T FindParent<T>(object child, bool includeChild = false)
        {
            return (T)FindParent(child, typeof(T), includeChild);
        }

        public static object FindParent(object child, Type type, bool includeChild = false)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            // Without includeChild the search starts at the parent, so the starting object never
            // matches, even when it has the requested type.
            if (!includeChild)
            {
                child = GetParent(child);
            }

            // The walk stops with null at the first object that is not a SiIChildObject or whose
            // Parent is null.
            while (child != null)
            {
                if (type.IsInstanceOfType(child))
                {
                    return child;
                }

                child = GetParent(child);
            }

            return null;
        }
    }
}
