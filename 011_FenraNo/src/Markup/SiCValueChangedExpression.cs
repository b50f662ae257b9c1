/*
 * Base for objects that react to changes of one dependency property on one target object. The
 * constructor subscribes through a DependencyPropertyDescriptor. Every change then flows through
 * ValueChangedProc, which reads the new value from the sender and passes it to the subclass's
 * OnValueChanged. CurrentValue reads and writes the property directly on the target, and the
 * subscription stays active until Release removes it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Threading;
using JetBrains.Annotations;

namespace FenraNo.Markup
{
    /// <summary>
    /// Base class for expression that works like a "Value Changed Event Handler". If the DependencyProperty changes 
    /// the remembered object will be informed by method call <see cref="OnValueChanged"/> .
    /// </summary>
    /// <typeparam name="TObject">The type of the target object.</typeparam>
    /// <typeparam name="TValue">The type of the property.</typeparam>
    
    public abstract class SiCValueChangedExpression<TObject, TValue> : SiCAdapterExpression<TObject> where TObject : DependencyObject
    {
        #region Conctructors/Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCValueChangedExpression&lt;TObject, TValue&gt;"/> class.
        /// </summary>
        /// <param name="targetObject">The target object.</param>
        /// <param name="targetProperty">The target property.</param>
        public SiCValueChangedExpression(TObject targetObject, DependencyProperty targetProperty) : base(targetObject, targetProperty)
        {
            // Add the property changed event handler
            descriptor = DependencyPropertyDescriptor.FromProperty(targetProperty, targetObject.GetType());
            // The descriptor is looked up for the target's runtime type; the handler stays
            // registered until Release removes it through the same descriptor.
            descriptor.AddValueChanged(targetObject, ValueChangedProc);
        }

        #endregion Conctructors/Destructors

        #region Event Handlers
        /// <summary>
        /// Handler, will be called when value is changed.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected abstract void OnValueChanged(TValue newValue);
        #endregion Event Handlers

        #region Other Methods

        /// <summary>
        /// Empty hook for subclasses that want to act on the initial value; nothing in this class
        /// calls it.
        /// </summary>
        [UsedImplicitly]
        protected virtual void OnInit()
        {
        }

        #endregion Other Methods

        #region Private Methods
        /// <summary>
        /// Non-null while subscribed; Release sets it to null so later calls do nothing.
        /// </summary>
        private DependencyPropertyDescriptor descriptor;

        [NotNull]
        private void ValueChangedProc([NotNull]object sender, [UsedImplicitly]EventArgs e)
        {
            // The value is read from the sender and cast to TValue, so a value of another type
            // throws InvalidCastException here.
            OnValueChanged((TValue)((DependencyObject)sender).GetValue(TargetProperty));
        }

        #endregion Private Methods

        #region Public Properties/Fields

        /// <summary>
        /// Gets or sets the current value of the Dependency Property.
        /// </summary>
        /// <value>The current value.</value>
        public TValue CurrentValue 
        {
            [NotNull] // JetBrains NotNull on the getter: the value it returns is never null
            get
            {
                var dependencyObject = TargetObject;
                // Always reads the live property value; nothing is cached.
                return (TValue) dependencyObject.GetValue(TargetProperty);
            }

            set
            {
                var dependencyObject = TargetObject;
                // Writing a different value goes through the property system and raises the
                // registered value-changed handler, so OnValueChanged also runs for changes made
                // here.
                dependencyObject.SetValue(TargetProperty, value);
            }
        }

        /// <summary>
        /// Removes the delegate from the property
        /// </summary>
        public void Release()
        {
            // The null check makes Release idempotent: a second call finds no descriptor and
            // returns.
            if (descriptor != null)
            {
                descriptor.RemoveValueChanged(TargetObject, ValueChangedProc);
                descriptor = null;
            }
        }

        #endregion Public Properties/Fields
    }
}
