/*
 * Declares four attached properties for a dim effect tied to ToolTips: an animation duration,
 * whether the dim is animated, whether dimming is on, and the dim opacity. None of them has a
 * change callback, so setting one only stores the value on the element for whatever code reads it.
 */
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
{
    /// <summary>
    /// Provides attached properties relating to ToolTips.
    /// </summary>
    public static class SiCToolTipService
    {
        /// <summary>
        /// 淡出效果的动画持续时间（ms）
        /// </summary>
        public static readonly DependencyProperty DimAnimationDurationProperty =
                  DependencyProperty.RegisterAttached("DimAnimationDuration",
                  typeof(double), typeof(SiCToolTipService),
                  new FrameworkPropertyMetadata((double)250));

        /// <summary>
        /// Limits designer listing to FrameworkElement targets, matching the getter and setter
        /// signatures. The default of 250 is written as (double)250 because WPF rejects a default
        /// value whose type differs from the registered property type.
        /// </summary>
        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetDimAnimationDuration(FrameworkElement obj)
        {
            return (double)obj.GetValue(DimAnimationDurationProperty);
        }

        public static void SetDimAnimationDuration(FrameworkElement obj, double value)
        {
            obj.SetValue(DimAnimationDurationProperty, value);
        }

        /// <summary>
        /// 是否有淡出动画效果
        /// </summary>
        public static readonly DependencyProperty IsDimAnimatedProperty =
                  DependencyProperty.RegisterAttached("IsDimAnimated",
                  typeof(bool), typeof(SiCToolTipService),
                  new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Animation is off by default, and DimOnToolTip below also defaults to false.
        /// </summary>
        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static bool GetIsDimAnimated(FrameworkElement obj)
        {
            return (bool)obj.GetValue(IsDimAnimatedProperty);
        }

        public static void SetIsDimAnimated(FrameworkElement obj, bool value)
        {
            obj.SetValue(IsDimAnimatedProperty, value);
        }

        /// <summary>
        /// 是否在控件的ToolTip出现时，启用 Dim 效果
        /// </summary>
        public static readonly DependencyProperty DimOnToolTipProperty =
                DependencyProperty.RegisterAttached("DimOnToolTip",
                typeof(bool), typeof(SiCToolTipService),
                new FrameworkPropertyMetadata(false));

        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static bool GetDimOnToolTip(FrameworkElement obj)
        {
            return (bool)obj.GetValue(DimOnToolTipProperty);
        }

        public static void SetDimOnToolTip(FrameworkElement obj, bool value)
        {
            obj.SetValue(DimOnToolTipProperty, value);
        }

        /// <summary>
        /// 淡出效果的前景透明度
        /// </summary>
        public static readonly DependencyProperty DimOpacityProperty =
                  DependencyProperty.RegisterAttached("DimOpacity",
                  typeof(double), typeof(SiCToolTipService),
                  new FrameworkPropertyMetadata((double)0));

        /// <summary>
        /// The default opacity is 0, cast to double for the same type match as the duration.
        /// </summary>
        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static double GetDimOpacity(FrameworkElement obj)
        {
            return (double)obj.GetValue(DimOpacityProperty);
        }

        public static void SetDimOpacity(FrameworkElement obj, double value)
        {
            obj.SetValue(DimOpacityProperty, value);
        }
    }
}
