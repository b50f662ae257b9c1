/*
 * Passes visual state changes of a ContentControl on to its content. The state is applied to the
 * control's own template when a matching VisualState exists, and is then always requested on the
 * content if that content is a Control. The call reports success if either of the two reached the
 * state.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenraNo
{
    /// <summary>
    /// Tunnelt die VisualStates eines ConentControls an dessen Content, falls dieser ein Control ist und der VisualState nicht für das umfassende ContentControl definiert ist.
    /// </summary>
    /// <remarks>
    /// Erbt von <see cref="VisualStateManager"/>
    /// </remarks>
    public class SiCContentControlVisualStateManager : VisualStateManager
    {
        /// <summary>
        /// Überschriebene VisualStateManager.GoToStateCore
        /// </summary>
        protected override bool GoToStateCore(FrameworkElement control, FrameworkElement templateRoot, string stateName, VisualStateGroup group, VisualState state, bool useTransitions)
        {
            // Without a state name nothing is changed on either element.
            if (stateName == null)
                return false;
            // A null state means the outer control has no matching state, so base is not asked to
            // apply it.
            bool result = state != null &&
                base.GoToStateCore(control, templateRoot, stateName, group, state, useTransitions);
            Control targetControl = GetTargetControl(control);
            if (targetControl != null)
            {
                // The content runs through its own VisualStateManager; its success alone is enough
                // to return true.
                if (!VisualStateManager.GoToState(targetControl, stateName, useTransitions))
                    return result;
                return true;
            }
            return result;
        }

        /// <summary>
        /// Returns null for controls that are not ContentControls or whose Content is not a
        /// Control, so only the outer control is handled for them.
        /// </summary>
        private Control GetTargetControl(FrameworkElement control)
        {
            ContentControl contentControl = control as ContentControl;
            if (contentControl == null)
                return null;
            return contentControl.Content as Control;
        }
    }
}
