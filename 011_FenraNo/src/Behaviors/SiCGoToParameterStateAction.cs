/*
 * Trigger action that moves a control into a visual state named by the trigger parameter. When the
 * trigger passes DependencyPropertyChangedEventArgs, the string form of NewValue is the state
 * name; otherwise, or when that is empty, DefaultStateName is used. The control is the explicit
 * Target or, when neither TargetName nor TargetObject is given, the nearest stateful control found
 * from the associated object.
 */
using System.Windows;
using System.Windows.Interactivity;
using System;

namespace FenraNo.Behaviors
{
    public class SiCGoToParameterStateAction : TargetedTriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty UseTransitionsProperty = DependencyProperty.Register("UseTransitions", typeof(bool), typeof(SiCGoToParameterStateAction), new PropertyMetadata(true));
        /// <summary>
        /// Registered under the name DefaultStateName; the empty default means no state change when
        /// the parameter gives no name.
        /// </summary>
        public static readonly DependencyProperty StateNameProperty = DependencyProperty.Register("DefaultStateName", typeof(string), typeof(SiCGoToParameterStateAction), new PropertyMetadata(string.Empty));

        public bool UseTransitions
        {
            get { return (bool)GetValue(UseTransitionsProperty); }
            set { SetValue(UseTransitionsProperty, value); }
        }

        public string DefaultStateName
        {
            get { return (string)GetValue(StateNameProperty); }
            set { SetValue(StateNameProperty, value); }
        }
        
        private bool IsTargetObjectSet
        {
            // Only a locally set value, including a binding, counts as an explicit target.
            get { return ReadLocalValue(TargetObjectProperty) != DependencyProperty.UnsetValue; }
        }

        protected FrameworkElement StateTarget { get; private set; }

        protected override void OnTargetChanged(FrameworkElement oldTarget, FrameworkElement newTarget)
        {
            base.OnTargetChanged(oldTarget, newTarget);
            FrameworkElement stateTarget;
            if (string.IsNullOrEmpty(TargetName) && !IsTargetObjectSet)
            {
                // If no stateful control is found, stateTarget stays null and Invoke does nothing;
                // a found control without state groups throws.
                if (!Microsoft.Expression.Interactivity.VisualStateUtilities.TryFindNearestStatefulControl((AssociatedObject as FrameworkElement), out stateTarget))
                {
                    if (stateTarget != null)
                    {
                        throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.CurrentCulture, "GoToStateActionTarget {0} has no StateGroups", stateTarget.Name));
                    }
                }

            }
            else
            {
                stateTarget = Target;
            }
            StateTarget = stateTarget;
        }

        protected override void Invoke(object parameter)
        {
            if (AssociatedObject == null)
            {
                return;
            }

            var stateTarget = StateTarget;
            if (stateTarget == null)
            {
                return;
            }

            string stateName = null;
            if (parameter is DependencyPropertyChangedEventArgs)
            {
                // Convert.ToString gives "3" for the integer 3 and an empty string for null, and
                // an empty name falls back to the default.
                stateName = Convert.ToString(((DependencyPropertyChangedEventArgs)parameter).NewValue);
            }
            if(string.IsNullOrEmpty(stateName))
            {
                stateName = DefaultStateName;
            }

            if (!string.IsNullOrEmpty(stateName))
            {
                Microsoft.Expression.Interactivity.VisualStateUtilities.GoToState(stateTarget, stateName, UseTransitions);
            }
        }
    }
}
