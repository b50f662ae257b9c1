/*
 * Markup extension that hooks a debugger break onto the dependency property it is applied to. When
 * bound, it builds a SiCDebugBreakOnDependencyChanged for the target object and property, passing
 * CmpValue along. It then returns whatever the base adapter extension produces. With no argument,
 * CmpValue is DependencyProperty.UnsetValue and the break happens on every change; with an
 * argument, the break fires only when the new value equals it.
 */
using System.Windows;
using System.Windows.Markup;
using JetBrains.Annotations;
using FenraNo.Markup;

namespace FenraNo.Diagnostics
{
    public class SiCDebugBreakOnDependencyChangedExtension : SiCAdapterExtension<DependencyObject, object>
    {
        /// <summary>
        ///   Gets or sets the cmp value.
        /// </summary>
        /// <value>The cmp value.</value>
        [PublicAPI]
        [ConstructorArgument("cmpValue")]
        public object CmpValue
        {
            get;
            set;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="SiCDebugBreakOnDependencyChangedExtension"/> class.
        /// </summary>
        public SiCDebugBreakOnDependencyChangedExtension()
        {
            // UnsetValue acts as the "any value" marker checked in
            // SiCDebugBreakOnDependencyChanged, so the parameterless form breaks on every change.
            CmpValue = DependencyProperty.UnsetValue;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="SiCDebugBreakOnDependencyChangedExtension"/> class.
        /// </summary>
        /// <param name = "cmpValue">The CMP value.</param>
        public SiCDebugBreakOnDependencyChangedExtension(object cmpValue)
        {
            // The value is compared with static object.Equals, so passing null breaks when the
            // property becomes null.
            CmpValue = cmpValue;
        }


        /// <summary>
        /// Applies the property path and targetObject to the underlying binding object and returns 
        /// the target property value.
        /// </summary>
        /// <param name="targetObject">The object that the property binding is applied to.</param>
        /// <param name="targetProperty">The target property to bind to. 
        /// If this method returns a binding expression, the value of this argument must be a <see cref="System.Windows.DependencyProperty"/>.</param>
        /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
        /// <returns>
        /// The value to set on the binding target property; or, in the special case where the <see cref="System.Windows.Data.BindingExpression"/> is returned, 
        /// a <see cref="System.Windows.Data.BindingExpressionBase"/> that represents the binding instance on the target property set.
        /// </returns>
        protected override object BindProperty(DependencyObject targetObject, DependencyProperty targetProperty, System.IServiceProvider serviceProvider)
        {
            // The expression is not kept here; its constructor registers a value-changed handler
            // on the target, and that handler is what triggers the break.
            SiCDebugBreakOnDependencyChanged dccExpression = new SiCDebugBreakOnDependencyChanged(targetObject, targetProperty, CmpValue);

            // The base result decides what is assigned to the property; this extension only adds
            // the watch.
            return base.BindProperty(targetObject, targetProperty, serviceProvider);
        }
    }
}
