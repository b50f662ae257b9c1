/*
 * A visual state manager that applies a state in the control's own template and also forwards the
 * same state name to the Control that TargetName finds through FindName on that control.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
{
    public class SiCRedirectVisualStateManager : VisualStateManager
    {
        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.Register("TargetName", typeof(string), typeof(SiCRedirectVisualStateManager), new PropertyMetadata());

        public string TargetName
        {
            get { return (string) GetValue(TargetNameProperty); }
            set { SetValue(TargetNameProperty, value); }
        }

        protected override bool GoToStateCore(FrameworkElement control, FrameworkElement templateRoot, string stateName,
            VisualStateGroup group, VisualState state, bool useTransitions)
        {
            if (stateName == null) return false;
            // The base call runs only when the template defines the state, but the forwarding
            // still happens without it. The result is true if either the template or the target
            // entered the state.
            bool t = state != null && base.GoToStateCore(control, templateRoot, stateName, group, state, useTransitions);
            Control c = GetTargetControl(control);
            if (c != null)
            {
                if (!VisualStateManager.GoToState(c, stateName, useTransitions))
                    return t;
                return true;
            }
            return t;
        }

        private Control GetTargetControl(FrameworkElement control)
        {
            string targetName = TargetName;
            if (string.IsNullOrEmpty(targetName))
                return null;
            return control.FindName(targetName) as Control;
        }
    }
}
