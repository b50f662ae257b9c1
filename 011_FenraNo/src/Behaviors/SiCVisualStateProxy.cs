using System.Windows;

namespace FenraNo.Behaviors
{
    /// <summary>
    /// Attached properties that support setting the state of a user control.
    /// </summary>
    public class SiCVisualStateProxy
    {
        #region Dependency properties

        public static readonly DependencyProperty ValueProperty = DependencyProperty.RegisterAttached(
            "Value",
            typeof(object),
            typeof(SiCVisualStateProxy),
            new FrameworkPropertyMetadata(ValuePropertyChanged));

        /// <summary>
        /// Visual state proxy value getter.
        /// </summary>
        /// <param name="obj">The object whose attached property will be retrieved</param>
        /// <returns>The value of the Value property.</returns>
        public static object GetValue(DependencyObject obj)
        {
            return obj.GetValue(ValueProperty);
        }

        /// <summary>
        /// Visual state proxy value setter.
        /// </summary>
        /// <param name="obj">The object whose attached property will be set</param>
        /// <param name="value">Value of the Value to be set</param>
        public static void SetValue(DependencyObject obj, object value)
        {
            obj.SetValue(ValueProperty, value);
        }

        #endregion Dependency properties

        /// <summary>
        /// Private method that will be invoked when the Value property has been changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        static void ValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var state = args.NewValue ?? GetFallbackValue(sender);

            if (state != null)
            {
                var targetElement = GetTargetElement(sender);
                if (targetElement != null)
                {
                    VisualStateManager.GoToState(targetElement, state.ToString(), true);
                }
            }
        }

        #region Dependency properties

        public static readonly DependencyProperty TargetElementProperty =
            DependencyProperty.RegisterAttached(
                "TargetElement",
                typeof(FrameworkElement),
                typeof(SiCVisualStateProxy),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// State Proxy TargetElement getter.
        /// </summary>
        /// <param name="obj">The object whose attached property will be retrieved</param>
        /// <returns>Framework element.</returns>
        public static FrameworkElement GetTargetElement(DependencyObject obj)
        {
            return (FrameworkElement)obj.GetValue(TargetElementProperty);
        }

        /// <summary>
        /// State proxy target element setter.
        /// </summary>
        /// <param name="obj">The object whose attached property will be set</param>
        /// <param name="value">Value of the TargetElement, i.e. the element which will be controlled</param>
        public static void SetTargetElement(DependencyObject obj, FrameworkElement value)
        {
            obj.SetValue(TargetElementProperty, value);
        }

        #endregion Dependency properties

        public static readonly DependencyProperty FallbackValueProperty = DependencyProperty.RegisterAttached(
            "FallbackValue",
            typeof(object),
            typeof(SiCVisualStateProxy),
            new FrameworkPropertyMetadata(null));

        public static object GetFallbackValue(DependencyObject obj)
        {
            return obj.GetValue(FallbackValueProperty);
        }

        public static void SetFallbackValue(DependencyObject obj, object value)
        {
            obj.SetValue(FallbackValueProperty, value);
        }
    }
}
