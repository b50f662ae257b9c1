/*
 * Templated control that shows a step's state by moving to the visual state named after its
 * SiEStatebarStates value. State defaults to Neutral, and a State of Done moves the template into
 * a visual state named Done.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo.StepMenu
{
    public class SiCStatebar : Control
    {
        private static readonly DependencyProperty StateProperty;

        static SiCStatebar()
        {
            StateProperty = DependencyProperty.Register("State", typeof(SiEStatebarStates), typeof(SiCStatebar), new PropertyMetadata(SiEStatebarStates.Neutral, StatePropertyChanged));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStatebar), new FrameworkPropertyMetadata(typeof(SiCStatebar)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Applies the current state once the template parts exist, without transitions, so the
            // first appearance jumps straight to its state.
            UpdateVisualStates(false);
        }

        public SiEStatebarStates State
        {
            get
            {
                return (SiEStatebarStates)GetValue(StateProperty);
            }
            set
            {
                SetValue(StateProperty, value);
            }
        }

        private static void StatePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var statebar = sender as SiCStatebar;
            if (statebar != null)
            {
                // Later State changes use transitions, unlike the jump made in OnApplyTemplate.
                statebar.UpdateVisualStates(true);
            }
        }

        private void UpdateVisualStates(bool useTransitions)
        {
            // The template needs a visual state for each enum name it should react to; a name
            // without a matching state leaves the look as it is.
            VisualStateManager.GoToState(this, State.ToString(), useTransitions);
        }

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new Automation.SiCStatebarAutomationPeer(this);
        }
    }
}
