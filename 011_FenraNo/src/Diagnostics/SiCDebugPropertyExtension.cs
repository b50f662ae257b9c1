/*
 * Markup extension that logs every value of the dependency property it is applied to. On binding
 * it creates the nested Expression, whose base constructor subscribes to value changes of the
 * target property. Each change then reaches OnValueChanged, which writes a debug line with the
 * target's name, the property name and the new value when development logging is enabled. The base
 * extension's result is returned, so the logging does not change the property's own value.
 */
using System.Diagnostics;
using System.Windows;
using JetBrains.Annotations;
using FenraNo.Markup;

namespace FenraNo.Diagnostics
{
    public class SiCDebugPropertyExtension : SiCAdapterExtension<DependencyObject, object>
    {
        #region Other Methods

        ///  <summary>
        ///  Applies the property path and targetObject to the underlying binding object and returns 
        ///  the target property value.
        ///  </summary>
        ///  <param name="targetObject">The object that the property binding is applied to.</param>
        ///  <param name="targetProperty">The target property to bind to. 
        ///  If this method returns a binding expression, the value of this argument must be a <see cref="System.Windows.DependencyProperty"/>.</param>
        ///  <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        /// <returns>
        ///  The value to set on the binding target property; or, in the special case where the <see cref="System.Windows.Data.BindingExpression"/> is returned, 
        ///  a <see cref="System.Windows.Data.BindingExpressionBase"/> that represents the binding instance on the target property set.
        ///  </returns>
        protected override object BindProperty(DependencyObject targetObject, DependencyProperty targetProperty, System.IServiceProvider serviceProvider)
        {
            // The expression is not stored; the value-changed handler registered by its
            // constructor carries the logging from here on.
            var expression = new Expression(targetObject, targetProperty);

            return base.BindProperty(targetObject, targetProperty, serviceProvider);
        }

        #endregion Other Methods
        #region Nested Classes

        private class Expression : SiCValueChangedExpression<DependencyObject, object>
        {
            #region Conctructors/Destructors

            /// <summary>
            /// DebuggerNonUserCode makes the debugger treat this constructor as external code.
            /// </summary>
            [DebuggerNonUserCode]
            internal Expression(DependencyObject targetObject, DependencyProperty targetProperty) : base(targetObject, targetProperty)
            {
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
            [DebuggerStepThrough]
            protected override void OnValueChanged(object newValue)
            {
                // The check comes first, so nothing is formatted when logging is off.
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    // For a property named Width changing to 100, the message ends in ".Width =
                    // 100"; a null value prints as "<null>".
                    SiCDebugHelper.DebugWithSource(new SiCCallSiteInfo(), "SiCDebugPropertyExtension",
                                                   "{0}.{1} = {2}", SiCWpfTools.GetName(TargetObject, true),
                                                   TargetProperty.Name, newValue ?? "<null>");
                }
            }

            [DebuggerStepThrough]
            protected override void OnInit()
            {
                // Logs the value present at that moment through the same path as a change.
                OnValueChanged(CurrentValue);
            }

            #endregion Conctructors/Destructors
        }

        #endregion Nested Classes
    }
}
