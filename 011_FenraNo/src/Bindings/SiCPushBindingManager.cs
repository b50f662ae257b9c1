/*
 * Provides an attached property that holds an element's push-binding collection. The getter
 * creates the collection for the element on first access.
 */
using System.Windows;

namespace FenraNo.Bindings
{
    public class SiCPushBindingManager
    {
        public static DependencyProperty PushBindingsProperty =
            DependencyProperty.RegisterAttached("PushBindingsInternal", typeof(SiCPushBindingCollection),
                                                typeof(SiCPushBindingManager));

        /// <summary>
        /// XAML adds items to a collection-typed attached property through its getter. Creating the
        /// collection here lets markup add bindings without declaring a collection, and binds the
        /// collection to this element.
        /// </summary>
        public static SiCPushBindingCollection GetPushBindings(FrameworkElement obj)
        {
            if (obj.GetValue(PushBindingsProperty) == null)
            {
                obj.SetValue(PushBindingsProperty, new SiCPushBindingCollection(obj));
            }
            return (SiCPushBindingCollection)obj.GetValue(PushBindingsProperty);
        }

        public static void SetPushBindings(FrameworkElement obj, SiCPushBindingCollection value)
        {
            // A collection set directly keeps the TargetObject it was constructed with.
            obj.SetValue(PushBindingsProperty, value);
        }
    }
}
