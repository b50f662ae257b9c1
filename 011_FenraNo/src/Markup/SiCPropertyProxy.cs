/*
 * Registers four attached properties that any DependencyObject can carry: an object slot, a
 * double, and two boolean flags, each with static Get and Set wrappers around GetValue and
 * SetValue. None of the metadata has change or coerce callbacks, so these values only matter to
 * bindings, styles or triggers that read them.
 */
using System.ComponentModel;
using System.Windows;

namespace FenraNo.Markup
{
    public static class SiCPropertyProxy
    {
        /// <summary>
        /// Defaults to null when the property was never set.
        /// </summary>
        public static readonly DependencyProperty Object1Property = DependencyProperty.RegisterAttached(
            "Object1",
            typeof(object),
            typeof(SiCPropertyProxy),
            new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Defaults to NaN rather than 0, so an unset value can be told from a set zero; test it
        /// with double.IsNaN, because NaN never equals itself.
        /// </summary>
        public static readonly DependencyProperty Double1Property = DependencyProperty.RegisterAttached(
            "Double1",
            typeof(double),
            typeof(SiCPropertyProxy),
            new FrameworkPropertyMetadata(double.NaN));

        /// <summary>
        /// Both flags default to false.
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.RegisterAttached(
            "IsHighlighted",
            typeof(bool),
            typeof(SiCPropertyProxy),
            new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached(
            "IsSelected",
            typeof(bool),
            typeof(SiCPropertyProxy),
            new FrameworkPropertyMetadata(false));

        public static object GetObject1(DependencyObject obj)
        {
            return (object)obj.GetValue(Object1Property);
        }

        public static void SetObject1(DependencyObject obj, object value)
        {
            obj.SetValue(Object1Property, value);
        }

        /// <summary>
        /// Only Double1's getter carries Bindable(true).
        /// </summary>
        [Bindable(true)]
        public static double GetDouble1(DependencyObject obj)
        {
            // Unboxes the stored double; when nothing was set, this is NaN.
            return (double)obj.GetValue(Double1Property);
        }

        public static void SetDouble1(DependencyObject obj, double value)
        {
            obj.SetValue(Double1Property, value);
        }

        public static bool GetIsHighlighted(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsHighlightedProperty);
        }

        public static void SetIsHighlighted(DependencyObject obj, bool value)
        {
            obj.SetValue(IsHighlightedProperty, value);
        }

        public static bool GetIsSelected(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSelectedProperty);
        }

        public static void SetIsSelected(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSelectedProperty, value);
        }
    }
}
