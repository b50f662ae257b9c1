/*
 * A VisualStateManager that performs each state change exactly as the base class does and returns
 * its result, adding a trace when development logging is enabled. Set as the custom visual state
 * manager in a style, it reports for each GoToState call the element, state name, transition flag,
 * result and group name. At the finest trace level it also lists every state group of the template
 * root with its current state in brackets.
 */
using System.Text;
using System.Windows;

namespace FenraNo.Diagnostics
{
  /// <summary>Raisst die VisualStates nach, wenn im DebugMode les mÃ¶glich ist.</summary>
  /// <example>
  /// <![CDATA[
  /// <Style TargetType="dec:SiCRadioButton">
  ///    <Setter Property="Template" Value="{StaticResource TemplateClassic}" />
  ///    <Setter Property="VisualStateManager.CustomVisualStateManager" Value="{StaticResource CustomVisualStateManager}" />
  /// </Style>
  /// <Application.Resources>
  ///    <guic:SiCDebugVisualStateManager x:Key="CustomVisualStateManager" />
  /// </Application.Resources>
  /// ]]>
  /// </example>
  public class SiCDebugVisualStateManager : VisualStateManager
  {
    protected override bool GoToStateCore(FrameworkElement control, FrameworkElement stateGroupsRoot, string stateName, VisualStateGroup group, VisualState state, bool useTransitions)
    {
      // The base call runs first and its result is returned unchanged, so the logging never
      // changes which state is entered.
      bool gotoStateCore = base.GoToStateCore(control, stateGroupsRoot, stateName, group, state, useTransitions);
      if (SiCLogger.IsDevelopmentLoggingEnabled)
      {
        // A trace level above Debug is lowered to Debug before the check below.
        if (SiCDebugHelper.GetTraceLevel(this) > SiEDebugReason.Debug)
          SiCDebugHelper.SetTraceLevel(this, SiEDebugReason.Debug);
        if (SiCDebugHelper.GetTraceLevel(this) <= SiEDebugReason.Debug)
        {
          StringBuilder stringBuilder = new StringBuilder();
          stringBuilder.AppendFormat("{0}: GotoState('{1}', '{2}') = {3} in Group '{4}'", new object[] { SiCDebugHelper.IndentifyObject(control), stateName, useTransitions, gotoStateCore, group.Name });
          if (SiCDebugHelper.GetTraceLevel(this) <= SiEDebugReason.Trace)
          {
            foreach (VisualStateGroup visualStateGroup in GetVisualStateGroups(stateGroupsRoot))
            {
              stringBuilder.AppendLine();
              stringBuilder.Append("  VisualStateGroup ");
              stringBuilder.Append(visualStateGroup.Name);
              stringBuilder.Append(": ");
              string text = "";
              // text is empty before the first state and a comma afterwards, giving lines like
              // VisualStateGroup CommonStates: Normal, [MouseOver], Pressed, where the bracketed
              // name is the group's current state.
              foreach (VisualState visualState in visualStateGroup.States)
              {
                stringBuilder.Append(text);
                text = ", ";
                if (visualState == visualStateGroup.CurrentState)
                {
                  stringBuilder.Append('[');
                  stringBuilder.Append(visualState.Name);
                  stringBuilder.Append(']');
                }
                else
                  stringBuilder.Append(visualState.Name);
              }
            }
          }
          this.Trace("{0}", stringBuilder);
        }
      }
      return gotoStateCore;
    }
  }
}
