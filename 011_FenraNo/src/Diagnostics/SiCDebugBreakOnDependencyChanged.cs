/*
 * Value-changed expression that stops in the debugger when its watched dependency property
 * changes. The base class delivers each new value to OnValueChanged. That method breaks on any
 * change when cmpValue is DependencyProperty.UnsetValue, and otherwise only when the new value
 * equals cmpValue.
 */
using System.Windows;

namespace FenraNo.Diagnostics
{
    public class SiCDebugBreakOnDependencyChanged : Markup.SiCValueChangedExpression<DependencyObject, object>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCDebugBreakOnDependencyChanged"/> class.
        /// </summary>
        /// <param name="targetObject">The target object.</param>
        /// <param name="targetProperty">The target property.</param>
        /// <param name="cmpValue">The CMP value.</param>
        public SiCDebugBreakOnDependencyChanged(DependencyObject targetObject, DependencyProperty targetProperty,
                                                object cmpValue) : base(targetObject, targetProperty)
        {
            this.cmpValue = cmpValue;
        }
        #endregion Constructors

        #region protected override void OnValueChanged(if changed then call this method).
        /// <summary>
        /// Called when [value changed].
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected override void OnValueChanged(object newValue)
        {
            // A reference comparison against UnsetValue selects the break-on-every-change mode;
            // otherwise object.Equals decides, so with cmpValue 5 a new value of 5 breaks while 6
            // does not.
            if (cmpValue == DependencyProperty.UnsetValue ||
                 Equals(cmpValue, newValue))
            {
                System.Diagnostics.Debugger.Break();
            }
        }
        #endregion protected override void OnValueChanged(if changed then call this method).

        #region protected override void OnInit()
        /// <summary>
        /// called once at after init).
        /// </summary>
        protected override void OnInit()
        {
            // Checks the value present at that moment by the same rule, so a start value that
            // already matches breaks too.
            OnValueChanged(CurrentValue);
        }
        #endregion protected override void OnInit()

        #region Private Methods

        /// <summary>
        /// Set in the constructor and never changed afterwards.
        /// </summary>
        private object cmpValue;
        #endregion Private Methods
    }
}
